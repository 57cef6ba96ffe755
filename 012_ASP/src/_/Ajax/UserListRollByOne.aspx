<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserListRollByOne.aspx.cs" Inherits="Ajax_UserListRollByOne" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
