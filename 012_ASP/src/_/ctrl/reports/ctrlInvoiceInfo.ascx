<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlInvoiceInfo.ascx.cs" Inherits="ctrl_reports_ctrlInvoiceInfo" %>
<asp:PlaceHolder ID="phTabsInvoiceSchema" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceSchemaLi" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceTimeReport" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceTimeReportLi" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repCustomers" runat="server">
    <HeaderTemplate><ul class="customers"></HeaderTemplate><ItemTemplate><li><a href="javascript:OpenCustomerInfo('<%# Eval("pkId") %>');"><%# HttpUtility.HtmlEncode(Eval("customerName")) %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repTRCustomers" runat="server">
    <HeaderTemplate><ul class="customers"></HeaderTemplate><ItemTemplate><li><a href="javascript:OpenCustomerInfo('<%# Eval("pkId") %>');"><%# HttpUtility.HtmlEncode(Eval("customerName")) %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
