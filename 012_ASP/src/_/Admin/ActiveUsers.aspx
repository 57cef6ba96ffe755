<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ActiveUsers.aspx.cs" Inherits="Admin_ActiveUsers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
