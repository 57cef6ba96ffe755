<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admin_Default.aspx.cs" Inherits="Admin_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Webbadmin</title></head>
<body>
<form id="form1" runat="server">
<h3>Webbadmin</h3>
<ul>
    <li><a href="Dictionary.aspx">Ordlista</a></li>
    <li><a href="FaqAdmin.aspx">Vanliga frågor</a></li>
    <li><a href="ActiveUsers.aspx">Aktiva användare</a></li>
</ul>
</form>
<form method="get" action="../TextEditor.aspx">Text med nyckel <input type="text" name="key" /> <input type="submit" value="Redigera" /></form>
</body>
</html>
