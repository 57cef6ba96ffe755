<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserInfoBetweenUsers.aspx.cs" Inherits="Ajax_UserInfoBetweenUsers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
