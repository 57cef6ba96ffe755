<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_invoiceInfo_customerInfo.aspx.cs" Inherits="Ajax_invoiceInfo_customerInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
