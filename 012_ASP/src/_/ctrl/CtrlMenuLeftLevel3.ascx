<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlMenuLeftLevel3.ascx.cs" Inherits="ctrl_CtrlMenuLeftLevel3" %>
<asp:Repeater ID="repMenu" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
