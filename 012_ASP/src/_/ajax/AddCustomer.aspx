<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_AddCustomer.aspx.cs" Inherits="ajax_AddCustomer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
