<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_inner_ctrlSchemaPicker.ascx.cs" Inherits="ctrl_inner_ctrlSchemaPicker" %>
<asp:Repeater ID="repStations" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
