<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CompanyCache.aspx.cs" Inherits="CompanyCache" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
