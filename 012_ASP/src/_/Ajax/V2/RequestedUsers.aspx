<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax-V2-RequestedUsers.aspx.cs" Inherits="Ajax_V2_RequestedUsers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><div class="requestedUser" data-uid="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></div></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
