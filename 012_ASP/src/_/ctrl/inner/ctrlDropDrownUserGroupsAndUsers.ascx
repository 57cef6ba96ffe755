<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlDropDrownUserGroupsAndUsers.ascx.cs" Inherits="ctrl_inner_ctrlDropDrownUserGroupsAndUsers" %>
<asp:Repeater ID="repGroups" runat="server">
    <HeaderTemplate><select id="<%# ClientID %>_users"></HeaderTemplate><ItemTemplate><optgroup label="<%# HttpUtility.HtmlEncode(GetTitle((string)Eval("pkId"), (string)Eval("name"))) %>"><asp:Repeater ID="repUsersInGroup" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></option></ItemTemplate></asp:Repeater></optgroup></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
