<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlDropDrownUserGroupsAndUsers.ascx.cs" Inherits="ctrl_inner_ctrlDropDrownUserGroupsAndUsers" %>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
