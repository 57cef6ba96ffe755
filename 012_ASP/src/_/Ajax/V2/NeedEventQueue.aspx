<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_NeedEventQueue.aspx.cs" Inherits="Ajax_V2_NeedEventQueue" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="userQueue" runat="server">
    <HeaderTemplate><table class="list"></HeaderTemplate><ItemTemplate><tr data-uid="<%# Eval("fkUserId") %>"><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><%# Eval("createdDateTime", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# Eval("booked") %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
