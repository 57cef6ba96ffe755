<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="projectActivitySummary.aspx.cs" Inherits="Ajax_invoiceInfo_projectActivitySummary" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
