<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserInfoBetweenUsers.aspx.cs" Inherits="Ajax_UserInfoBetweenUsers" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<% if (UserInfo != null) { %>
<table>
    <tr><th>Namn</th><td><%# HttpUtility.HtmlEncode(UserInfo.FullName) %></td></tr>
    <tr><th>Mobil</th><td><%# HttpUtility.HtmlEncode(UserInfoExtended.cellPhone) %></td></tr>
    <tr><th>E-post</th><td><%# HttpUtility.HtmlEncode(UserInfo.Email) %></td></tr>
</table>
<% } %>
</form>
</body>
</html>
