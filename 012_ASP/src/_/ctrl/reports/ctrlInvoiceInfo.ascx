<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlInvoiceInfo.ascx.cs" Inherits="ctrl_reports_ctrlInvoiceInfo" %>
<asp:PlaceHolder ID="phTabsInvoiceSchema" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceSchemaLi" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceTimeReport" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsInvoiceTimeReportLi" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repCustomers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repTRCustomers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
