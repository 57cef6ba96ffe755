<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_ComponentWindow.aspx.cs" Inherits="Ajax_V2_ComponentWindow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Komponent</title></head>
<body>
<form id="form1" runat="server">
<div class="componentWindow"></div>
</form>
</body>
</html>
