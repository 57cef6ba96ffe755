<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="invoiceTimeReport.ascx.cs" Inherits="Ajax_tidrapport_invoiceTimeReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Fakturaunderlag tidrapport</title></head>
<body>
<form id="form1" runat="server">
<div id="basis">
<h3>Fakturaunderlag från tidrapport: <%= HttpUtility.HtmlEncode(companyInfo != null ? companyInfo.customerName : "") %>, <%= HttpUtility.HtmlEncode(startDate) %> – <%= HttpUtility.HtmlEncode(endDate) %></h3>
<p><%= HttpUtility.HtmlEncode(companyName) %></p>
<table class="invoiceBasis">
    <tr><th>Projekt / aktivitet</th><th>Timmar</th><th>Pris/tim</th><th>Summa</th></tr>
<asp:Repeater ID="repProjects" runat="server">
    <ItemTemplate>
    <tr class="project"><td colspan="4"><b><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("projectName"))) %></b> (<%# GetMonthTotalByProjectId((string)Eval("projectId")) %> tim)</td></tr>
    <asp:Repeater ID="repActivities" runat="server" DataSource='<%# GetActivitiesList((string)Eval("projectId")) %>'>
        <ItemTemplate>
    <tr class="activity"><td><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("activityName"))) %></td>
        <td><%# GetMonthTotalByProjectActivityIdAndProjectId((string)Eval("activityId"), (string)Eval("projectId")) %></td>
        <td><%# GetRateByProjectActivityId((string)Eval("activityId"), (string)Eval("projectId")) %></td>
        <td><%# GetSumFromHourAndRate(GetMonthTotalByProjectActivityIdAndProjectId((string)Eval("activityId"), (string)Eval("projectId")), GetRateByProjectActivityId((string)Eval("activityId"), (string)Eval("projectId"))) %></td></tr>
        </ItemTemplate>
    </asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
    <tr class="total"><td colspan="3">Summa exkl. moms</td><td class="sum"><%= GetTotal() %></td></tr>
    <tr class="total"><td colspan="3">Moms 25 %</td><td class="moms"><%= GetMomsPart() %></td></tr>
    <tr class="total"><td colspan="3"><b>Att fakturera inkl. moms</b></td><td class="totalMoms"><b><%= GetMoms() %></b></td></tr>
<asp:Repeater ID="repIdHeaderNormal" runat="server">
    <ItemTemplate><tr class="ob"><td colspan="3">OB <%# HttpUtility.HtmlEncode(GetObName((string)Eval("obName"))) %></td><td><%# GetMonthTotalOb((string)Eval("obName")) %> tim</td></tr></ItemTemplate>
</asp:Repeater>
</table>

<h4>Specifikation</h4>
<table class="invoiceBasisDetail">
    <tr><th>Datum</th><th>Namn</th><th>Aktivitet</th><th>Från</th><th>Till</th><th>Timmar</th><asp:Repeater ID="repObHeaderDetail" runat="server"><ItemTemplate><th><%# HttpUtility.HtmlEncode(GetObName((string)Eval("obName"))) %></th></ItemTemplate></asp:Repeater></tr>
<asp:Repeater ID="repProjects2" runat="server">
    <ItemTemplate>
    <tr class="project"><td colspan="<%# TotalCols() + 1 %>"><b><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("projectName"))) %></b><%# SetCurrentProjectId((string)Eval("projectId")) %></td></tr>
    <asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventInfoList("") %>'>
        <ItemTemplate>
    <tr><td><%# Eval("date") %></td><td><%# HttpUtility.HtmlEncode(Eval("name")) %></td><td><%# HttpUtility.HtmlEncode(Eval("activityName")) %></td>
        <td><%# Eval("startTime") %></td><td><%# Eval("endTime") %></td><td><%# GlobalFunctions.MinutesToHoursNoRound((int)Eval("totalHours")) %></td>
        <asp:Repeater ID="repOb" runat="server" DataSource='<%# ListObNamesFromUnionDeals((string)Eval("eventId")) %>'><ItemTemplate><td><%# GetObValueFromNameAndEventId((string)Eval("eventId"), (string)Eval("obName")) %></td></ItemTemplate></asp:Repeater></tr>
        </ItemTemplate>
    </asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</table>

<h4>Specifikation utan namn</h4>
<table class="invoiceBasisAnonymous">
    <tr><th>Datum</th><th>Aktivitet</th><th>Från</th><th>Till</th><th>Timmar</th><asp:Repeater ID="repObHeaderAnnonymous" runat="server"><ItemTemplate><th><%# HttpUtility.HtmlEncode(GetObName((string)Eval("obName"))) %></th></ItemTemplate></asp:Repeater></tr>
<asp:Repeater ID="repProjects3" runat="server">
    <ItemTemplate>
    <tr class="project"><td colspan="<%# TotalCols() %>"><b><%# HttpUtility.HtmlEncode(GetProjectName((string)Eval("projectName"))) %></b><%# SetCurrentProjectId((string)Eval("projectId")) %></td></tr>
    <asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventInfoList("") %>'>
        <ItemTemplate>
    <tr><td><%# Eval("date") %></td><td><%# HttpUtility.HtmlEncode(Eval("activityName")) %></td>
        <td><%# Eval("startTime") %></td><td><%# Eval("endTime") %></td><td><%# GlobalFunctions.MinutesToHoursNoRound((int)Eval("totalHours")) %></td>
        <asp:Repeater ID="repOb" runat="server" DataSource='<%# ListObNamesFromUnionDeals((string)Eval("eventId")) %>'><ItemTemplate><td><%# GetObValueFromNameAndEventId((string)Eval("eventId"), (string)Eval("obName")) %></td></ItemTemplate></asp:Repeater></tr>
        </ItemTemplate>
    </asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</table>
</div>
</form>
</body>
</html>
