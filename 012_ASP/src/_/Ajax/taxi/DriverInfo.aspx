<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DriverInfo.aspx.cs" Inherits="Ajax_taxi_DriverInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Förarinformation</title></head>
<body>
<form id="form1" runat="server">
<% if (UserInfo != null) { %>
<h3><%# HttpUtility.HtmlEncode(UserInfo.FullName) %> <%# HttpUtility.HtmlEncode(UserInfo.TaxiNumber) %></h3>
<table>
    <tr><td>Personalgrupp</td><td><%# HttpUtility.HtmlEncode(GetUserGroup()) %></td></tr>
    <tr><td>Mobil</td><td><%# HttpUtility.HtmlEncode(UserInfoExtended.cellPhone) %></td></tr>
    <tr><td>E-post</td><td><%# HttpUtility.HtmlEncode(UserInfo.Email) %></td></tr>
    <tr><td>Adress</td><td><%# HttpUtility.HtmlEncode(UserInfo.Adress) %>, <%# HttpUtility.HtmlEncode(UserInfo.PostalCode) %> <%# HttpUtility.HtmlEncode(UserInfo.City) %></td></tr>
    <tr><td>Kommentar</td><td><%# GetComments() %></td></tr>
</table>
<%# GetUserMap() %>
<% } else { %>
<p>Ingen förare är bokad.</p>
<% } %>
</form>
</body>
</html>
