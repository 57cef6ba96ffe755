<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_EventInfo.aspx.cs" Inherits="Ajax_EventInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Passinfo</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<table>
    <tr><td>Passtyp</td><td><span style="border-left:8px solid #<%= HttpUtility.HtmlAttributeEncode(tbColor) %>;padding-left:4px"><%= HttpUtility.HtmlEncode(tbName) %></span></td></tr>
    <tr><td>Tid</td><td><%= startTime %> - <%= endTime %> (<%= timeUnit %> min)</td></tr>
    <tr><td>Rast</td><td><%= breakStart %><%= breakEnd %> (<%= tbBreakInMinutes %> min)</td></tr>
    <tr><td>Kommentar</td><td><%= HttpUtility.HtmlEncode(tbAlias) %></td></tr>
    <tr><td>Skapat</td><td><%= createDate %></td></tr>
    <tr><td>Ändrat</td><td><%= editDate %></td></tr>
</table>
</form>
</body>
</html>
