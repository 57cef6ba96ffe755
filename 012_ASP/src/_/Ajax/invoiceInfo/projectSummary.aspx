<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="projectSummary.aspx.cs" Inherits="Ajax_invoiceInfo_projectSummary" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<h4>Underlag <%= companyInfo == null ? "" : HttpUtility.HtmlEncode(companyInfo.customerName) %> <%= DateTime.Parse(startDate).ToString("yyyy-MM-dd") %> - <%= DateTime.Parse(endDate).ToString("yyyy-MM-dd") %></h4>
<table class="list projectSummary">
    <tr><th>Projekt / aktivitet</th><th>Timmar</th><th>Pris</th><th>Summa</th></tr>
    <asp:Repeater ID="repProjects" runat="server"><ItemTemplate>
        <tr class="project"><td><b><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("projectName"))) %></b></td><td><%# GetMonthTotalByProjectId((string)Eval("projectId")) %></td><td></td><td></td></tr>
        <asp:Repeater runat="server" DataSource='<%# GetActivitiesList((string)Eval("projectId")) %>'><ItemTemplate>
            <tr class="activity"><td><%# HttpUtility.HtmlEncode(GetActivityName((string)Eval("activityName"))) %></td><td><%# GetMonthTotalByProjectActivityIdAndProjectId((string)Eval("activityId"), (string)Eval("projectId")) %></td><td><%# GetRateByProjectActivityId((string)Eval("activityId"), (string)Eval("projectId")) %></td><td><%# GetSumFromHourAndRate(GetMonthTotalByProjectActivityIdAndProjectId((string)Eval("activityId"), (string)Eval("projectId")), GetRateByProjectActivityId((string)Eval("activityId"), (string)Eval("projectId"))) %></td></tr>
        </ItemTemplate></asp:Repeater>
    </ItemTemplate></asp:Repeater>
    <tr class="total"><td colspan="3">Summa</td><td><%= GetTotal() %></td></tr>
    <tr><td colspan="3">Moms 25 %</td><td><%= GetMomsPart() %></td></tr>
    <tr><td colspan="3">Att betala</td><td><%= GetMoms() %></td></tr>
    <asp:Repeater ID="repIdHeaderNormal" runat="server"><ItemTemplate><tr class="ob"><td colspan="3">OB <%# HttpUtility.HtmlEncode(GetObName((string)Eval("obName"))) %></td><td><%# GetMonthTotalOb((string)Eval("obName")) %></td></tr></ItemTemplate></asp:Repeater>
</table>
<h4>Detaljer</h4>
<table class="list projectSummaryDetail">
    <tr><th>Datum</th><th>Tid</th><th>Minuter</th><th>Aktivitet</th><th>Personal</th><asp:Repeater ID="repObHeaderDetail" runat="server"><ItemTemplate><th><%# HttpUtility.HtmlEncode(GetObName((string)Eval("obName"))) %></th></ItemTemplate></asp:Repeater></tr>
    <asp:Repeater ID="repProjects2" runat="server"><ItemTemplate>
        <tr class="project"><td colspan="<%# TotalCols() %>"><b><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("projectName"))) %></b><%# SetCurrentProjectId((string)Eval("projectId")) %></td></tr>
        <asp:Repeater runat="server" DataSource='<%# GetEventInfoList("") %>'><ItemTemplate>
            <tr><td><%# Eval("dateStart") %></td><td><%# Eval("hourStart") %>-<%# Eval("hourEnd") %></td><td><%# Eval("timeUnit") %></td><td><%# HttpUtility.HtmlEncode(Eval("activityName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("employeeName")) %></td>
                <asp:Repeater runat="server" DataSource='<%# ListObNamesFromUnionDeals((string)Eval("eventId")) %>'><ItemTemplate><td><%# GetObValueFromNameAndEventId((string)Eval("eventId"), (string)Eval("obName")) %></td></ItemTemplate></asp:Repeater></tr>
        </ItemTemplate></asp:Repeater>
    </ItemTemplate></asp:Repeater>
</table>
<h4>Detaljer utan namn</h4>
<table class="list projectSummaryAnonymous">
    <tr><th>Datum</th><th>Tid</th><th>Minuter</th><th>Aktivitet</th><asp:Repeater ID="repObHeaderAnnonymous" runat="server"><ItemTemplate><th><%# HttpUtility.HtmlEncode(GetObName((string)Eval("obName"))) %></th></ItemTemplate></asp:Repeater></tr>
    <asp:Repeater ID="repProjects3" runat="server"><ItemTemplate>
        <tr class="project"><td colspan="<%# TotalCols(-1) %>"><b><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("projectName"))) %></b><%# SetCurrentProjectId((string)Eval("projectId")) %></td></tr>
        <asp:Repeater runat="server" DataSource='<%# GetEventInfoList("") %>'><ItemTemplate>
            <tr><td><%# Eval("dateStart") %></td><td><%# Eval("hourStart") %>-<%# Eval("hourEnd") %></td><td><%# Eval("timeUnit") %></td><td><%# HttpUtility.HtmlEncode(Eval("activityName")) %></td>
                <asp:Repeater runat="server" DataSource='<%# ListObNamesFromUnionDeals((string)Eval("eventId")) %>'><ItemTemplate><td><%# GetObValueFromNameAndEventId((string)Eval("eventId"), (string)Eval("obName")) %></td></ItemTemplate></asp:Repeater></tr>
        </ItemTemplate></asp:Repeater>
    </ItemTemplate></asp:Repeater>
</table>
</form>
</body>
</html>
