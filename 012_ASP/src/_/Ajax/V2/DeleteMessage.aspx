<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_DeleteMessage.aspx.cs" Inherits="Ajax_V2_DeleteMessage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
