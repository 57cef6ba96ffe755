<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectTimeReportWeekList.aspx.cs" Inherits="Ajax_tidrapport_ProjectTimeReportWeekList" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<table id="projectTimeReportWeekList" class="reportTimesList">
    <tr><th>Vecka</th><th>Datum</th><th>Kund / projekt / aktivitet</th><th>Start</th><th>Slut</th><th>Timmar</th><th></th></tr>
<asp:Repeater ID="repDates" runat="server">
    <ItemTemplate>
        <asp:Repeater runat="server" DataSource='<%# GetReportsFromDate((DateTime)Container.DataItem) %>'>
            <ItemTemplate>
                <tr class="row<%# GetEventRowClass((tblTimeReportEvent)Container.DataItem) %>" data-id="<%# GetReportId((tblTimeReportEvent)Container.DataItem) %>" data-date="<%# ((tblTimeReportEvent)Container.DataItem).date.Value.ToString("yyyy-MM-dd") %>" data-cpa="<%# ((tblTimeReportEvent)Container.DataItem).AccountableId %>"><%# SetCurrentDate(((tblTimeReportEvent)Container.DataItem).date.Value) %>
                    <td class="week"><%# GetWeekNumber() %></td>
                    <td <%# GetHolidayNameFromCurrentDate() %>><%# CurrentDateString %> <%# CurrentDateString != "" ? GetCurrentDay() : "" %></td>
                    <td><select class="cpa"><option value="-1">- Välj -</option><%# GetCustomerList(GetReportId((tblTimeReportEvent)Container.DataItem)) %></select></td>
                    <td><input type="text" class="start tb" size="5" value="<%# GetUserReportedStartTime((tblTimeReportEvent)Container.DataItem) %>" /></td>
                    <td><input type="text" class="end tb" size="5" value="<%# GetUserReportedEndTime((tblTimeReportEvent)Container.DataItem) %>" /></td>
                    <td><input type="text" class="hours tb" size="5" value="<%# GetUserReportedTime((tblTimeReportEvent)Container.DataItem) %>" /></td>
                    <td><a href="#" onclick="return WeekDaySave(this);">Spara</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</table>
</form>
</body>
</html>
