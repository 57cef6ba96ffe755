<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlSmsLog.ascx.cs" Inherits="ctrl_Log_CtrlSmsLog" %>
<asp:Repeater ID="repLog" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
