<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlObjectSelectList.ascx.cs" Inherits="ctrl_object_ctrlObjectSelectList" %>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
