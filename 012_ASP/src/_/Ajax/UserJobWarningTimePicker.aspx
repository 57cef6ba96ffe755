<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserJobWarningTimePicker.aspx.cs" Inherits="Ajax_UserJobWarningTimePicker" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Varna vid schemaläggning</title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hfCurrentUserId" runat="server" />
<table class="list">
<asp:Repeater ID="repJobWarnings" runat="server" OnItemCommand="repJobWarnings_ItemCommand">
    <HeaderTemplate><tr><th>Dag</th><th>Från</th><th>Till</th><th></th></tr></HeaderTemplate>
    <ItemTemplate><tr>
        <td><%# GetDayName(((tblUserJobWarnings)Container.DataItem).dayOfWeek) %></td>
        <td><%# FormatTime(((tblUserJobWarnings)Container.DataItem).startTime) %></td>
        <td><%# FormatTime(((tblUserJobWarnings)Container.DataItem).endTime) %></td>
        <td><a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "delete:" + ((tblUserJobWarnings)Container.DataItem).pkId) %>">Ta bort</a></td>
    </tr></ItemTemplate>
</asp:Repeater>
</table>
<select name="sDay">
    <option value="1">Måndag</option><option value="2">Tisdag</option><option value="3">Onsdag</option><option value="4">Torsdag</option>
    <option value="5">Fredag</option><option value="6">Lördag</option><option value="0">Söndag</option>
</select>
<uc:ctrl_inner_ctrlTimePicker ID="startTimePickerCtrl" runat="server" Value="08:00" />
<uc:ctrl_inner_ctrlTimePicker ID="endTimePickerCtrl" runat="server" Value="17:00" />
<asp:Button ID="btnAdd" runat="server" Text="Lägg till" OnClick="btnAdd_Click" />
</form>
</body>
</html>
