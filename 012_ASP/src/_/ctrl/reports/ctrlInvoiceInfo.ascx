<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlInvoiceInfo.ascx.cs" Inherits="ctrl_reports_ctrlInvoiceInfo" %>
<div class="invoiceInfo">
<p>Period: <input type="text" id="invoiceStartDate" value="<%= StartDate %>" /> – <input type="text" id="invoiceEndDate" value="<%= EndDate %>" /></p>
<ul class="tabs">
<asp:PlaceHolder ID="phTabsInvoiceSchemaLi" runat="server"><li><a href="#tabInvoiceSchema">Fakturering schema</a></li></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceTimeReportLi" runat="server"><li><a href="#tabInvoiceTimeReport">Fakturering tidrapport</a></li></asp:PlaceHolder>
</ul>
<asp:PlaceHolder ID="phTabsInvoiceSchema" runat="server"><div id="tabInvoiceSchema">
<h3>Fakturering schema</h3>
<asp:Repeater ID="repCustomers" runat="server">
    <HeaderTemplate><ul class="customers"></HeaderTemplate><ItemTemplate><li><a href="javascript:OpenCustomerInfo('<%# Eval("pkId") %>', 'schema');"><%# HttpUtility.HtmlEncode(Eval("customerName")) %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
</div></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceTimeReport" runat="server"><div id="tabInvoiceTimeReport">
<h3>Fakturering tidrapport</h3>
<asp:Repeater ID="repTRCustomers" runat="server">
    <HeaderTemplate><ul class="customers"></HeaderTemplate><ItemTemplate><li><a href="javascript:OpenCustomerInfo('<%# Eval("pkId") %>', 'tidrapport');"><%# HttpUtility.HtmlEncode(Eval("customerName")) %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
</div></asp:PlaceHolder>
</div>
