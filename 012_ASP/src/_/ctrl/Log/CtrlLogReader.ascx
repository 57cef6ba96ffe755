<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlLogReader.ascx.cs" Inherits="ctrl_Log_CtrlLogReader" %>
<asp:Repeater ID="repLog" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
