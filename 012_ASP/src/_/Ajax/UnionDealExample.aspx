<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UnionDealExample.aspx.cs" Inherits="Ajax_UnionDealExample" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repObValues" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
