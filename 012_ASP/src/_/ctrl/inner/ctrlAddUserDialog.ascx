<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAddUserDialog.ascx.cs" Inherits="ctrl_inner_ctrlAddUserDialog" %>
<asp:HiddenField ID="hbUsersToAdd" runat="server" />
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
