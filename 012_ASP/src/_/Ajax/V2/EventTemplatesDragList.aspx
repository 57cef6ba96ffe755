<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventTemplatesDragList.aspx.cs" Inherits="Ajax_V2_EventTemplatesDragList" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Passmallar</title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repEventType" runat="server">
    <ItemTemplate><span <%# GetHotKeyForEventType((tblEventType)Container.DataItem) %> class="eventTemplate schema-event<%# HotkeyClass %>" style="display:inline-block;border-left-color:#<%# Eval("Color") %>" data-id="<%# Eval("pkId") %>" data-name="<%# HttpUtility.HtmlEncode(Eval("Name")) %>" data-start="<%# Eval("TimeStart", "{0:hh\\:mm}") %>" data-end="<%# Eval("TimeEnd", "{0:hh\\:mm}") %>" data-color="<%# Eval("Color") %>"><%# HttpUtility.HtmlEncode(Eval("Name")) %> <%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %></span></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
