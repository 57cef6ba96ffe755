<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserTimeBankHistory.ajax.aspx.cs" Inherits="Ajax_timebank_UserTimeBankHistory" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Tidbank: historik</title><link rel="stylesheet" href="/static/css/css.aspx" /></head>
<body>
<form id="form1" runat="server">
<table class="list">
<tr><th>Ändrad</th><th>Av</th><th>Från</th><th>Till</th><th>Ändring</th></tr>
<asp:Repeater ID="repTimeBankSummary" runat="server">
    <ItemTemplate><tr><td><%# GetDateCreated((tblUsersTimebankHistory)Container.DataItem) %></td><td><%# HttpUtility.HtmlEncode(GetModifiedByName((tblUsersTimebankHistory)Container.DataItem)) %></td><td><%# GetOldAmount((tblUsersTimebankHistory)Container.DataItem) %> (<%# GetOldDate((tblUsersTimebankHistory)Container.DataItem) %>)</td><td><%# GetNewAmount((tblUsersTimebankHistory)Container.DataItem) %> (<%# GetNewDate((tblUsersTimebankHistory)Container.DataItem) %>)</td><td><%# GetDiff((tblUsersTimebankHistory)Container.DataItem) %></td></tr></ItemTemplate>
</asp:Repeater>
</table>
</form>
</body>
</html>
