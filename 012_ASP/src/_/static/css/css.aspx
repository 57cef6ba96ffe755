<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="css.aspx.cs" Inherits="static_css_css" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
