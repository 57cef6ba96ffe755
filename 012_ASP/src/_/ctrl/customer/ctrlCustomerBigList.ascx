<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCustomerBigList.ascx.cs" Inherits="ctrl_customer_ctrlCustomerBigList" %>
<asp:Repeater ID="repCustomerList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
