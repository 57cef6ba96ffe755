<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_reporttimes_ctrlReportTimesMain.ascx.cs" Inherits="ctrl_reporttimes_ctrlReportTimesMain" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<div class="reportTimes">
    Visa 31 dagar till och med <asp:TextBox ID="tbDateEnd" runat="server" CssClass="tb" />
    <a href="javascript:__doPostBack('<%= UniqueID %>','setDate:x')">Visa</a>
    <table class="reportTimesList">
        <tr><th>Vecka</th><th>Datum</th><th>Schema</th><th>Pass</th><th>Rast</th><th>Stämplat</th><th>In</th><th>Ut</th><th>Rast (min)</th><th>Kommentar</th><th>Flex</th><th></th></tr>
        <asp:Repeater ID="repDates" runat="server">
            <ItemTemplate>
                <asp:Repeater runat="server" DataSource='<%# GetEventsFromDate((DateTime)Container.DataItem) %>'>
                    <ItemTemplate>
                        <tr class="row<%# GetEventRowClass((tblEvent)Container.DataItem) %>" data-eventid="<%# GetEventId((tblEvent)Container.DataItem) %>" data-stafftimerid="<%# GetStaffTimerId((tblEvent)Container.DataItem) %>" data-schemaid="<%# GetSchemaId((tblEvent)Container.DataItem) %>" data-date="<%# ((tblEvent)Container.DataItem).dateStart.ToString("yyyy-MM-dd") %>"><%# SetCurrentDate(((tblEvent)Container.DataItem).dateStart.Date) %>
                            <td class="week"><%# GetWeekNumber() %></td>
                            <td <%# GetHolidayNameFromCurrentDate() %>><%# CurrentDateString %> <%# CurrentDateString != "" ? GetCurrentDay() : "" %></td>
                            <td class="schema"><%# GetStationAndSchema((tblEvent)Container.DataItem) %></td>
                            <td class="schemaTime"><%# GetEventDescription((tblEvent)Container.DataItem) %> <%# GetSchemaStartTime((tblEvent)Container.DataItem) %>-<%# GetSchemaEndTime((tblEvent)Container.DataItem) %></td>
                            <td class="schemaBreak"><%# GetSchemaBreakInMinutes((tblEvent)Container.DataItem) %></td>
                            <td class="stamped"><%# GetLoggedStartTime((tblEvent)Container.DataItem) %>-<%# GetLoggedEndTime((tblEvent)Container.DataItem) %></td>
                            <td><input type="text" class="timeIn tb" value="<%# GetUserReportedStartTime((tblEvent)Container.DataItem) %>" /></td>
                            <td><input type="text" class="timeOut tb" value="<%# GetUserReportedEndTime((tblEvent)Container.DataItem) %>" /></td>
                            <td><input type="text" class="timeBreak tb" value="<%# GetUserReportedBreakInMinutes((tblEvent)Container.DataItem) %>" /></td>
                            <td><input type="text" class="commentIn tb" value="<%# HttpUtility.HtmlAttributeEncode(GetCommentIn((tblEvent)Container.DataItem)) %>" /><input type="hidden" class="commentOut" value="<%# HttpUtility.HtmlAttributeEncode(GetCommentOut((tblEvent)Container.DataItem)) %>" /></td>
                            <td class="flex"><%# GetEventFlexTime(GetEventId((tblEvent)Container.DataItem)) %></td>
                            <td><a href="#" class="<%# GetCommentIcon((tblEvent)Container.DataItem) %>" onclick="return reportTime(this);">Spara</a></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</div>
<script type="text/javascript">
    // Saves one row through the page method ~/Ajax/reporttime/ReportUserTimes.aspx/SaveUserReportedTime.
    function reportTime(a) {
        var tr = a.parentNode.parentNode, v = function (c) { var e = tr.querySelector('.' + c); return e ? e.value : ''; };
        var sel = tr.querySelector('select.selSchemaSelector');
        var x = new XMLHttpRequest();
        x.open('POST', '<%= ResolveUrl("~/Ajax/reporttime/ReportUserTimes.aspx") %>/SaveUserReportedTime', true);
        x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        x.onload = function () {
            var r = JSON.parse(x.responseText).d;
            if (r.status == 'ok') { tr.setAttribute('data-stafftimerid', r.staffTimerId); tr.className += ' ownTimes'; } else alert(r.status);
        };
        x.send(JSON.stringify({ staffTimerId: tr.getAttribute('data-stafftimerid'), eventId: tr.getAttribute('data-eventid'), date: tr.getAttribute('data-date'),
            timeIn: v('timeIn'), timeOut: v('timeOut'), schemaId: sel ? sel.value : tr.getAttribute('data-schemaid'), commentIn: v('commentIn'), commentOut: v('commentOut'), timebreakinmin: v('timeBreak') }));
        return false;
    }
</script>
