<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEmployeeGroupComboBox.ascx.cs" Inherits="ctrl_user_ctrlUserComboBox" %>
<asp:Repeater ID="repEmployeeGroup" runat="server">
    <HeaderTemplate><select id="<%# ClientID %>_select" style="width:<%# GetWidth() %>px"></HeaderTemplate><ItemTemplate><optgroup label="<%# HttpUtility.HtmlEncode(Eval("Name")) %>"><asp:Repeater ID="repUsersInGroup" runat="server" DataSource='<%# GetUsersByGroupId((string)Eval("pkId")) %>'><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(GetUserInfoById((string)Eval("pkId"))) %></option></ItemTemplate></asp:Repeater></optgroup></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
