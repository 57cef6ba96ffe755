<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventEditor.aspx.cs" Inherits="Ajax_V2_EventEditor" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<%@ Register TagPrefix="uc" TagName="ctrl_competence_ctrlCompetenceList" Src="~/ctrl/competence/ctrlCompetenceList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_competence_ctrlCompetenceList ID="ctrlCompetenceList" runat="server" />
<asp:PlaceHolder ID="phAccountable" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phCompetenceTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEditEventAdvanced" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phExistingEvent" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoExistingEvent" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phOptionRemove" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phRepeatingEventOptions" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="plcCustommerComments" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEventClass" runat="server">
    <HeaderTemplate><table class="list"></HeaderTemplate><ItemTemplate><tr class="eventClassRow" data-id="<%# Eval("pkId") %>"><td><%# GetEventClassSelect(((tblEventClass)Container.DataItem).fkEventClassTypeId) %></td><td><input type="text" class="tb tpEventClassStart" value="<%# Eval("StartTime") %>" /></td><td><input type="text" class="tb tpEventClassEnd" value="<%# Eval("EndTime") %>" /></td><td><input type="text" class="tb tbFactor" value="<%# Eval("factor") %>" /></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpBrakeStartTime" runat="server" />
</form>
</body>
</html>
