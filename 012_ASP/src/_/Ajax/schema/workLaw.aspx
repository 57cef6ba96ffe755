<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_schema_workLaw.aspx.cs" Inherits="Ajax_schema_workLaw" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repResult" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Anställd</th><th>Mindre än 11 timmars vila</th><th>Med vila</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(((Ajax_schema_workLaw.UserEvents)Container.DataItem).user.FirstName + " " + ((Ajax_schema_workLaw.UserEvents)Container.DataItem).user.LastName) %></td><td><%# GetLabelForWorkStatus(((Ajax_schema_workLaw.UserEvents)Container.DataItem).warnings) %><asp:Repeater ID="repWarnings" runat="server" DataSource='<%# ((Ajax_schema_workLaw.UserEvents)Container.DataItem).warnings %>'><ItemTemplate><div class="warning"><%# Eval("DateString") %></div></ItemTemplate></asp:Repeater></td><td><%# GetLabelForWorkStatus(((Ajax_schema_workLaw.UserEvents)Container.DataItem).confirmed) %></td></tr></ItemTemplate><FooterTemplate></table><script type="text/javascript">var warnedEvents = <%= warnedEventsString %>;</script></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
