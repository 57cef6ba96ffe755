<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCustomerComboBox.ascx.cs" Inherits="ctrl_customer_ctrlCustomerComboBox" %>
<asp:Repeater ID="repCustomer" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
