<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_tooltip.aspx.cs" Inherits="Ajax_tooltip" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
