<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inner_EventClass.aspx.cs" Inherits="Ajax_V2_EventClass" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlFactorPicker" Src="~/ctrl/inner/ctrlFactorPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlExportDespiteAbsencePicker" Src="~/ctrl/inner/ctrlExportDespiteAbsencePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Timklasser</title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hfEventId" runat="server" />
<% if (IsPostBack) { %><script type="text/javascript">parent.CloseDialog(true);</script><% } %>
<table class="list">
<tr><th>Timklass</th><th>Från</th><th>Till</th><th>Faktor</th><th>Exportera trots frånvaro</th></tr>
<asp:Repeater ID="repEventClass" runat="server">
    <ItemTemplate><tr><td><asp:DropDownList ID="ddlEventClassTypeSavedRows" runat="server" DataSource='<%# EventClassTypesForRepeater %>' DataTextField="name" DataValueField="id" SelectedValue='<%# Eval("EventClass.fkEventClassTypeId") %>' /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeStart" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Value='<%# Eval("EventClass.StartTime", "{0:hh\\:mm}") %>' /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeEnd" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Value='<%# Eval("EventClass.EndTime", "{0:hh\\:mm}") %>' /></td><td><uc:ctrl_inner_ctrlFactorPicker ID="tbFactor" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Value='<%# Factor((double)Eval("EventClass.factor")) %>' /></td><td><uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExport" runat="server" NameAppend='<%# Container.ItemIndex.ToString() %>' Checked='<%# (bool)Eval("EventClass.exportDespiteAbsence") %>' /></td></tr></ItemTemplate>
</asp:Repeater>
<tr><td><asp:DropDownList ID="ddlEventClassTypeExtraRow1" runat="server" /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeStartExtraRow1" runat="server" /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeEndExtraRow1" runat="server" /></td><td><uc:ctrl_inner_ctrlFactorPicker ID="tbFactorExtraRow1" runat="server" /></td><td><uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExportExtraRow1" runat="server" /></td></tr>
<tr><td><asp:DropDownList ID="ddlEventClassTypeExtraRow2" runat="server" /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeStartExtraRow2" runat="server" /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeEndExtraRow2" runat="server" /></td><td><uc:ctrl_inner_ctrlFactorPicker ID="tbFactorExtraRow2" runat="server" /></td><td><uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExportExtraRow2" runat="server" /></td></tr>
<tr><td><asp:DropDownList ID="ddlEventClassTypeExtraRow3" runat="server" /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeStartExtraRow3" runat="server" /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tbTimeEndExtraRow3" runat="server" /></td><td><uc:ctrl_inner_ctrlFactorPicker ID="tbFactorExtraRow3" runat="server" /></td><td><uc:ctrl_inner_ctrlExportDespiteAbsencePicker ID="cbExportExtraRow3" runat="server" /></td></tr>
</table>
<p>
    <asp:Button ID="saveBtn" runat="server" Text="Spara" OnClick="saveBtn_OnClick" />
    <button type="button" onclick="parent.CloseDialog()">Avbryt</button>
</p>
</form>
</body>
</html>
