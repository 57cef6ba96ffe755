<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventLog.aspx.cs" Inherits="Ajax_V2_EventLog" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="Ixnerix.BusinessLogic" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Logg</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<h3>Händelselogg</h3>
<table class="list">
<% foreach (var log in EventLogManager.Instance.GetLog().Where(l => l.Body == "ID: " + Request.QueryString["e"])) { %>
    <tr><td><%= log.CreateDate %></td><td><%= HttpUtility.HtmlEncode(log.Subject) %></td></tr>
<% } %>
</table>
</form>
</body>
</html>
