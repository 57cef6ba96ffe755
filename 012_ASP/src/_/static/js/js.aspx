<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="static_js_js.cs" Inherits="static_js_js" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">

</form>
</body>
</html>
