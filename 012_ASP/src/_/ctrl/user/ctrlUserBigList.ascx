<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserBigList.ascx.cs" Inherits="ctrl_user_ctrlUserBigList" %>
<asp:Repeater ID="repUserList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
