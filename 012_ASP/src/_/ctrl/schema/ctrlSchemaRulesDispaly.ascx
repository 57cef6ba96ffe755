<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaRulesDispaly.aspx.cs" Inherits="ctrl_schema_ctrlSchemaRulesDispaly" %>
<asp:Repeater ID="repRules" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
