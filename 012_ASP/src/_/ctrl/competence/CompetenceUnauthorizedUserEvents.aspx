<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_CompetenceUnauthorizedUserEvents.cs" Inherits="ctrl_competence_CompetenceUnauthorizedUserEvents" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Pass som kräver kompetensen</title>
<meta charset="utf-8" />
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p><%: UserName %> har <%= TotalAffectedEvents %> framtida pass som kräver kompetensen. Hantera passen innan kompetensen tas bort.</p>
<asp:Repeater ID="repCompEvents" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Datum</th><th>Pass</th><th>Personal</th></tr></HeaderTemplate>
    <ItemTemplate><tr><td><%# Eval("Date") %></td><td><%# HttpUtility.HtmlEncode(Eval("Desc")) %></td><td><%# HttpUtility.HtmlEncode(Eval("User")) %></td></tr></ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
