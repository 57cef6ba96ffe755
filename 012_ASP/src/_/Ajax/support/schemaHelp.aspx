<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="schemaHelp.aspx.cs" Inherits="Ajax_support_schemaHelp" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
