<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlListReportedTimes.ascx.cs" Inherits="ctrl_ctrlListReportedTimes" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<asp:Repeater ID="repUserList" runat="server">
    <HeaderTemplate><table class="list reportedTimes"><tr><th></th><th>Datum</th><th>Kund / projekt / aktivitet</th><th>Schema</th><th>Rapporterat</th><th>Stämplat</th><th>Timmar / attesterat</th></tr></HeaderTemplate><ItemTemplate><tr class="user"><td colspan="7"><b><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></b> <%# GetUserMonthTotalByUserId((string)Eval("pkId")) %> (attesterat <%# GetUserAttestedMonthTotalByUserId((string)Eval("pkId")) %>, frånvaro <%# GetUserMonthAbsenceTotalByUserId((string)Eval("pkId")) %>)</td></tr><asp:Repeater ID="repUserEvents" runat="server" DataSource='<%# GetEventsByUserId((string)Eval("pkId")) %>'><ItemTemplate><tr class="<%# GetAttestStatusClass(((CPAEvent)Container.DataItem)) + " " + GetSchemaEqualReportedStatusClass(((CPAEvent)Container.DataItem)) %>" data-cpa="<%# ((CPAEvent)Container.DataItem).CPA %>" data-eventid="<%# ((CPAEvent)Container.DataItem).eventId %>" data-uid="<%# ((CPAEvent)Container.DataItem).uid %>" data-date="<%# GetDate(((CPAEvent)Container.DataItem)) %>" data-start="<%# GetAttestStartTime(((CPAEvent)Container.DataItem)) %>" data-end="<%# GetAttestEndTime(((CPAEvent)Container.DataItem)) %>" data-minutes="<%# ((CPAEvent)Container.DataItem).attestTotalHours ?? ((CPAEvent)Container.DataItem).totalHours %>"><td><input type="checkbox" class="cbAttest" <%# GetChecked(((CPAEvent)Container.DataItem)) %> /></td><td><%# GetDate(((CPAEvent)Container.DataItem)) %></td><td><%# HttpUtility.HtmlEncode(((CPAEvent)Container.DataItem).CPAName) %></td><td><%# GetSchemaStartTime(((CPAEvent)Container.DataItem)) %>-<%# GetSchemaEndTime(((CPAEvent)Container.DataItem)) %></td><td><%# GetStartTime(((CPAEvent)Container.DataItem)) %>-<%# GetEndTime(((CPAEvent)Container.DataItem)) %></td><td><%# GetClockedStartTime(((CPAEvent)Container.DataItem)) %>-<%# GetClockedEndTime(((CPAEvent)Container.DataItem)) %></td><td><%# GetTotalHours(((CPAEvent)Container.DataItem)) %> / <%# GetAttTotal(((CPAEvent)Container.DataItem)) %></td></tr></ItemTemplate></asp:Repeater></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<a href="#" class="btn btn-primary" onclick="return AttestReportedTimes();">Attestera markerade</a>
<asp:Repeater ID="repProjects" runat="server" DataSource='<%# projectlist %>' OnItemDataBound="repCustomerUserList_ItemDataBound">
    <ItemTemplate><asp:Repeater ID="repCustomerUserList" runat="server"><ItemTemplate><div class="project"><%# HttpUtility.HtmlEncode(Eval("tblProject.projectName")) %></div></ItemTemplate></asp:Repeater></ItemTemplate>
</asp:Repeater>
<script type="text/javascript">
    // Attests the checked rows that are not attested yet (~/ajax/UpdateDB.aspx/AttestTimes), then shows the list anew.
    function AttestReportedTimes() {
        var calls = [];
        $('table.reportedTimes tr.notAttested').has('input.cbAttest:checked').each(function () {
            var tr = $(this), d = function (k) { return tr.attr('data-' + k) || ''; };
            calls.push(PageMethod('/ajax/UpdateDB.aspx/AttestTimes', { CPA: d('cpa'), eventId: d('eventid'), userId: d('uid'), startTime: d('start'), endTime: d('end'), eventDate: d('date'), totalHours: d('minutes') }));
        });
        $.when.apply($, calls).always(function () { location.reload(); });
        return false;
    }
</script>
