<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlListReportedTimes.ascx.cs" Inherits="ctrl_ctrlListReportedTimes" %>
<asp:Repeater ID="repUserList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
