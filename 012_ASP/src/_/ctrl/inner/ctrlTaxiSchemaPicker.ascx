<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTaxiSchemaPicker.ascx.cs" Inherits="ctrl_inner_ctrlTaxiSchemaPicker" %>
<asp:Repeater ID="repStations" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:HiddenField ID="ddlSchemaSelectedValue" runat="server" />
