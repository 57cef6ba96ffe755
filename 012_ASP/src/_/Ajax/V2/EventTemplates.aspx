<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventTemplates.aspx.cs" Inherits="Ajax_V2_EventTemplates" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Passmallar</title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><div class="eventTemplate schema-event" style="border-left-color:#<%# Eval("Color") %>" data-id="<%# Eval("pkId") %>"><b><%# HttpUtility.HtmlEncode(Eval("Name")) %></b> <%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %> <button type="button" class="btnAddTemplate" data-id="<%# Eval("pkId") %>">Lägg till</button></div></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
