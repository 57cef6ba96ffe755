<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlMenuHorizontal.ascx.cs" Inherits="ctrl_menu_ctrlMenuHorizontal" %>
<asp:Repeater ID="repMenu" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repMenuMini" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repSelectMenu" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
