<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCustomerBigList.ascx.cs" Inherits="ctrl_customer_ctrlCustomerBigList" %>
<asp:Repeater ID="repCustomerList" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Kundnr</th><th>Namn</th><th>Adress</th><th>Postnr</th><th>Ort</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("customerNr")) %></td><td><%# HttpUtility.HtmlEncode(Eval("customerName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("address")) %></td><td><%# GetZipCode((Ixnerix.DataAccessLayer.tblCustomer)Container.DataItem) %></td><td><%# HttpUtility.HtmlEncode(Eval("city")) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
