<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTimeOverview.ascx.cs" Inherits="ctrl_tidrapport_ctrlTimeOverview" %>
<asp:PlaceHolder ID="phControls" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEmployeeGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStaffList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
