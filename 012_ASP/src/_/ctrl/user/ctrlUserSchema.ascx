<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserSchema.ascx.cs" Inherits="ctrl_user_ctrlUserSchema" %>
<asp:Repeater ID="repEvents" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<div id="divLblNoData" runat="server"></div>
