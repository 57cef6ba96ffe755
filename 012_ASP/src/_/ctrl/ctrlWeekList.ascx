<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlWeekList.ascx.cs" Inherits="ctrl_ctrlWeekList" %>
<asp:Repeater ID="repReportedHours" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
