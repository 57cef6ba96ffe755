<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventTemplates.aspx.cs" Inherits="Ajax_V2_EventTemplates" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><div class="eventTemplate" data-id="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %></div></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
