<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserNotLoggedIn.aspx.cs" Inherits="Ajax_UserNotLoggedIn" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Inte inloggad</title></head>
<body>
<form id="form1" runat="server">
<p>Du är inte inloggad längre. <a href="<%= ResolveUrl("~/") %>" target="_top">Logga in igen</a>.</p>
</form>
</body>
</html>
