<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserListRollByOne.aspx.cs" Inherits="Ajax_UserListRollByOne" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Rulla en person</title></head>
<body>
<form id="form1" runat="server">
<h3>Rulla schemat en person</h3>
</form>
</body>
</html>
