<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajaxSupport.aspx.cs" Inherits="Ajax_support_ajaxSupport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Support</title></head>
<body>
<form id="form1" runat="server">
<h3>Support</h3>
<p>Har du frågor? Kontakta supporten.</p>
</form>
</body>
</html>
