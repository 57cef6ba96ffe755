<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTypeFullDayView.ascx.cs" Inherits="ctrl_schema_ctrlSchemaTypeFullDayView" %>
<asp:Repeater ID="repStationUnit" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
