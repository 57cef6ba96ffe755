<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCustomerComboBox.ascx.cs" Inherits="ctrl_customer_ctrlCustomerComboBox" %>
<asp:Repeater ID="repCustomer" runat="server">
    <HeaderTemplate><select id="<%# ClientID %>_select" name="<%# UniqueID %>$customer" style="width:<%# GetWidth() %>px"><option value=""></option></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(GetCustomerInfo((Ixnerix.DataAccessLayer.tblCustomer)Container.DataItem)) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
