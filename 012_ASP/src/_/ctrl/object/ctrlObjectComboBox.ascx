<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlObjectComboBox.ascx.cs" Inherits="ctrl_object_ctrlObjectComboBox" %>
<asp:Repeater ID="repObjectGroup" runat="server">
    <HeaderTemplate><select id="<%# ClientID %>_select" onchange="if (this.value) location.search = '?sk=' + this.value;"><option value="">-- Välj fordon --</option></HeaderTemplate><ItemTemplate><optgroup label="<%# HttpUtility.HtmlEncode(Eval("Name")) %>"><asp:Repeater ID="repObjects" runat="server" DataSource='<%# GetObjectsByGroupId((string)Eval("pkId")) %>'><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(GetObjectInfoById((string)Eval("pkId"))) %></option></ItemTemplate></asp:Repeater></optgroup></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
