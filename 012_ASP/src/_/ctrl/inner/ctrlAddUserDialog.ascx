<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAddUserDialog.ascx.cs" Inherits="ctrl_inner_ctrlAddUserDialog" %>
<asp:HiddenField ID="hbUsersToAdd" runat="server" />
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><div class="addUser" data-uid="<%# Eval("pkId") %>" style="display:<%# IsUserSelected((string)Eval("pkId"), false) %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></div></ItemTemplate>
</asp:Repeater>
