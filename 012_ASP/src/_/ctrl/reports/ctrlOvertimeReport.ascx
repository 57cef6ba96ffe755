<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlOvertimeReport.ascx.cs" Inherits="ctrl_reports_ctrlOvertimeReport" %>
<asp:HiddenField ID="hfLoadUser" runat="server" />
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDate" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repCurrentUserList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
