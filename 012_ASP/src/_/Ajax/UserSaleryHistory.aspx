<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserSaleryHistory.aspx.cs" Inherits="Ajax_UserSaleryHistory" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repSalary" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
