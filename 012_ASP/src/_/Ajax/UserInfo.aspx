<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserInfo.aspx.cs" Inherits="Ajax_UserInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Kontaktuppgifter</title>
<meta charset="utf-8" />
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<table class="userInfo">
    <tr><th>Namn</th><td><%# HttpUtility.HtmlEncode(UserInfo.FirstName + " " + UserInfo.LastName) %></td></tr>
    <tr><th>Mobil</th><td><%# HttpUtility.HtmlEncode(UserInfoExtended.cellPhone) %></td></tr>
    <tr><th>E-post</th><td><%# HttpUtility.HtmlEncode(UserInfo.Email) %></td></tr>
    <tr><th>Personalgrupp</th><td><%# HttpUtility.HtmlEncode(GetUserGroup()) %></td></tr>
    <tr><th>Behörighet</th><td><%# GetUserAccess(UserInfo.UserLevel ?? 0) %></td></tr>
</table>
</form>
</body>
</html>
