<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UnionDealExample.aspx.cs" Inherits="Ajax_UnionDealExample" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repObValues" runat="server">
    <HeaderTemplate><p>Vecka <%# GetWeekNumber() %>: <%# GetStartDate() %> - <%# GetEndDate() %></p><table class="list"></HeaderTemplate><ItemTemplate><tr class="<%# GetRowCSS((tblOBValues)Container.DataItem) %> <%# GetAlternatingRowCSS((tblOBValues)Container.DataItem) %> <%# GetRedDayCSS((tblOBValues)Container.DataItem) %>"><td><%# GetRenderWeekDay((string)Eval("dayStart")) %> <%# GetDateForDay((DateTime?)Eval("startDate")) %></td><td><%# GetTimeFromDate((DateTime?)Eval("startDate")) %>-<%# GetTimeFromDate((DateTime?)Eval("endDate")) %></td><td><%# Eval("compValue") %><%# GetCompensationAppendix((bool?)Eval("isPercent")) %></td><td><%# HttpUtility.HtmlEncode(GetDescription((tblOBValues)Container.DataItem)) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
