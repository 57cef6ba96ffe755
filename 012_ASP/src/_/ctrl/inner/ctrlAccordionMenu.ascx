<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAccordionMenu.ascx.cs" Inherits="ctrl_inner_ctrlAccordionMenu" %>
<asp:Repeater ID="repMenu" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repMenuMini" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repSelectMenu" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
