<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_reporttimes_ctrlReportTimesMain.ascx.cs" Inherits="ctrl_reporttimes_ctrlReportTimesMain" %>
<asp:Repeater ID="repDates" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDateEnd" runat="server" />
