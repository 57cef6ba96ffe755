<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_lostPass.aspx.cs" Inherits="Ajax_lostPass" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Glömt lösenord</title></head>
<body>
<form id="form1" runat="server">
<p>Ange användarnamn eller mobilnummer så skickas dina inloggningsuppgifter till dig.</p>
<input type="text" name="tbUsernameOrTele" />
</form>
</body>
</html>
