<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_CreateEventType.aspx.cs" Inherits="Ajax_V2_CreateEventType" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<input type="text" id="timePickerCreateEventTypeStart" runat="server" />
<input type="text" id="timePickerCreateEventTypeEnd" runat="server" />
<input type="text" id="tpCreateEventTypeBrakeStartTime" runat="server" />
<asp:Repeater ID="repEventClass" runat="server">
    <HeaderTemplate><table class="list"></HeaderTemplate><ItemTemplate><tr class="eventClassRow"><td><%# GetEventClassSelect(Convert.ToString(DataBinder.Eval(Container.DataItem, "fkEventClassTypeId"))) %></td><td><input type="text" class="tb tpEventClassStart" value="<%# Eval("StartTime") %>" /></td><td><input type="text" class="tb tpEventClassEnd" value="<%# Eval("EndTime") %>" /></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phOptionRemove" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAccountable" runat="server"></asp:PlaceHolder>
</form>
</body>
</html>
