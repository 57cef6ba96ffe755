<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClearEventCache.aspx.cs" Inherits="ClearEventCache" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
