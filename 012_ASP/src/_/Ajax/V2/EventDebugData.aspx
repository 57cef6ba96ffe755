<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventDebugData.aspx.cs" Inherits="Ajax_V2_EventDebugData" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repProperties" runat="server">
    <HeaderTemplate><table class="list"></HeaderTemplate><ItemTemplate><tr><td><%# Eval("Key") %></td><td><%# HttpUtility.HtmlEncode(Eval("Value")) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
