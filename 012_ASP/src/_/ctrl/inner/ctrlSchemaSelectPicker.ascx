<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_inner_ctrlSchemaSelectPicker.ascx.cs" Inherits="ctrl_inner_ctrlSchemaSelectPicker" %>
<asp:PlaceHolder ID="phShowNoneOption" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repStations" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
