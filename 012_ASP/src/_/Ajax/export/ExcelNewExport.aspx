<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExcelNewExport.aspx.cs" Inherits="Ajax_export_ExcelNewExport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
