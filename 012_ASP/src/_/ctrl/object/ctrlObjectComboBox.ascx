<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlObjectComboBox.ascx.cs" Inherits="ctrl_object_ctrlObjectComboBox" %>
<asp:Repeater ID="repObjectGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
