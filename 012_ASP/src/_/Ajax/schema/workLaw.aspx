<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_schema_workLaw.aspx.cs" Inherits="Ajax_schema_workLaw" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repResult" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
