<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_tidrapport_timeReportStatistics.aspx.cs" Inherits="Ajax_tidrapport_timeReportStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repProjects" runat="server">
    <HeaderTemplate><table class="list"></HeaderTemplate><ItemTemplate><tr class="project"><td colspan="3"><%# SetCurrentProjectId((string)Eval("projectId")) %><b><%# HttpUtility.HtmlEncode(Eval("projectName")) %></b> <%# GetMonthTotalByProjectId((string)Eval("projectId")) %></td></tr><asp:Repeater ID="repActivities" runat="server" DataSource='<%# GetActivitiesList((string)Eval("projectId")) %>'><ItemTemplate><tr class="activity"><td></td><td colspan="2"><%# HttpUtility.HtmlEncode(Eval("activityName")) %> <%# GetMonthTotalByProjectActivityId((string)Eval("activityId")) %></td></tr><asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventInfoList((string)Eval("activityId")) %>'><ItemTemplate><tr><td><%# Eval("dateStart") %></td><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %> <%# HttpUtility.HtmlEncode(Eval("customerName")) %></td><td><%# Eval("totalHours") %></td></tr></ItemTemplate></asp:Repeater></ItemTemplate></asp:Repeater></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
