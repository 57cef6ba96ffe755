<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajaxSupport.aspx.cs" Inherits="Ajax_support_ajaxSupport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
