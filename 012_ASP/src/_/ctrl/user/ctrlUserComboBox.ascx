<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEmployeeGroupComboBox.ascx.cs" Inherits="ctrl_user_ctrlUserComboBox" %>
<asp:Repeater ID="repEmployeeGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
