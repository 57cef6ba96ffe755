<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="invoiceTimeReport.ascx.cs" Inherits="Ajax_tidrapport_invoiceTimeReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repIdHeaderNormal" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repProjects" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repObHeaderDetail" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repProjects2" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repObHeaderAnnonymous" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repProjects3" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>

</form>
</body>
</html>
