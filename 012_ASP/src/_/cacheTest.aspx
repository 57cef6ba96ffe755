<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="cacheTest.aspx.cs" Inherits="cacheTest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
