<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_UserDetailedEventList.aspx.cs" Inherits="Ajax_V2_UserDetailedEventList" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Passlista</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repDates" runat="server">
    <HeaderTemplate><p><b><%# HttpUtility.HtmlEncode(UserName) %></b></p><table class="list"></HeaderTemplate><ItemTemplate><tr class="<%# GetRedDayCss((DateTime)Container.DataItem) %>"><td><%# SetCurrentDate((DateTime)Container.DataItem) %><b><%# GetWeekNumber() %></b></td><td><%# ((DateTime)Container.DataItem).ToString("ddd yyyy-MM-dd") %></td><td><asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventsFromDate((DateTime)Container.DataItem) %>'><ItemTemplate><div class="<%# GetEventRowClass(((tblEvent)Container.DataItem)) %>"><%# GetSchemaStartTime(((tblEvent)Container.DataItem)) %>-<%# GetSchemaEndTime(((tblEvent)Container.DataItem)) %> <%# HttpUtility.HtmlEncode(GetEventName(((tblEvent)Container.DataItem))) %> <%# GetEventBreak(((tblEvent)Container.DataItem)) %> <%# HttpUtility.HtmlEncode(GetStationAndSchema(((tblEvent)Container.DataItem))) %></div></ItemTemplate></asp:Repeater></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
