<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_CompetenceUnauthorizedUsersByEventType.cs" Inherits="ctrl_competence_CompetenceUnauthorizedUsersByEventType" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Personal som saknar kompetensen</title>
<meta charset="utf-8" />
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p>Följande personal har framtida pass av passmallen men saknar kompetensen:</p>
<asp:Repeater ID="repCompEvents" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Personal</th><th>Antal pass</th></tr></HeaderTemplate>
    <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("UserName")) %></td><td><%# Eval("Count") %></td></tr></ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
