<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTimeBank.ascx.cs" Inherits="ctrl_reports_ctrlTimeBank" %>
<asp:Repeater ID="repTimeBankSummary" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repTimeBankSummaryAllStaff" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
