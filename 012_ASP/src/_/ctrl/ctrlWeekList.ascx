<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlWeekList.ascx.cs" Inherits="ctrl_ctrlWeekList" %>
<div class="weekList" data-monday="<%= dMonday.ToString("yyyy-MM-dd") %>">
<h3>Tidrapport vecka <%= strWeek %></h3>
<p><a href="?d=<%= dMonday.AddDays(-7).ToString("yyyy-MM-dd") %>">&laquo; Föregående vecka</a> | <a href="?d=<%= dMonday.AddDays(7).ToString("yyyy-MM-dd") %>">Nästa vecka &raquo;</a></p>
<p>Ange timmar (t.ex. 7.30) eller tider (08:00 - 16:30) per dag och klicka på Spara.</p>
<table class="weekReport">
<asp:Repeater ID="repReportedHours" runat="server">
    <HeaderTemplate><tr><th>Kund / projekt / aktivitet</th><th>Mån <%# dMonday.ToString("dd/MM") %></th><th>Tis <%# dMonday.AddDays(1).ToString("dd/MM") %></th><th>Ons <%# dMonday.AddDays(2).ToString("dd/MM") %></th><th>Tor <%# dMonday.AddDays(3).ToString("dd/MM") %></th><th>Fre <%# dMonday.AddDays(4).ToString("dd/MM") %></th><th>Lör <%# dMonday.AddDays(5).ToString("dd/MM") %></th><th>Sön <%# dMonday.AddDays(6).ToString("dd/MM") %></th><th></th></tr></HeaderTemplate>
    <ItemTemplate><tr class="weekRow" data-row="<%# addIncrement() %>" data-cpa="<%# Eval("CPAF") %>">
        <td><select class="cpa"><option value="-1">- Välj -</option><%# GetCustomerList() %><%# GetAbsenceList() %></select></td>
        <td><%# GetEventsFromDay(1, (string)Eval("CPAF"), rowid) %></td><td><%# GetEventsFromDay(2, (string)Eval("CPAF"), rowid) %></td><td><%# GetEventsFromDay(3, (string)Eval("CPAF"), rowid) %></td><td><%# GetEventsFromDay(4, (string)Eval("CPAF"), rowid) %></td><td><%# GetEventsFromDay(5, (string)Eval("CPAF"), rowid) %></td><td><%# GetEventsFromDay(6, (string)Eval("CPAF"), rowid) %></td><td><%# GetEventsFromDay(7, (string)Eval("CPAF"), rowid) %></td>
        <td><a href="#" onclick="return WeekRowDelete(this);">Ta bort</a></td></tr></ItemTemplate>
    <FooterTemplate><tr class="weekRow" data-row="<%# addIncrement() %>" data-cpa="-1">
        <td><select class="cpa"><option value="-1">- Välj -</option><%# GetCustomerList() %><%# GetAbsenceList() %></select></td>
        <td><%# GetEventsFromDay(1, "-1", rowid) %></td><td><%# GetEventsFromDay(2, "-1", rowid) %></td><td><%# GetEventsFromDay(3, "-1", rowid) %></td><td><%# GetEventsFromDay(4, "-1", rowid) %></td><td><%# GetEventsFromDay(5, "-1", rowid) %></td><td><%# GetEventsFromDay(6, "-1", rowid) %></td><td><%# GetEventsFromDay(7, "-1", rowid) %></td>
        <td></td></tr></FooterTemplate>
</asp:Repeater>
</table>
<a href="#" class="btn btn-primary" onclick="return WeekSave();">Spara</a>
<a href="#" class="btn btn-default" onclick="return WeekDays();">Visa dag för dag</a>
<div id="weekDays"></div>
<h4>Lägg till kund, projekt eller aktivitet</h4>
<p><a href="#" onclick="OpenDialog('/ajax/AddCustomer.aspx', 'Ny kund', 420, 460); return false;">Ny kund</a></p>
<p>Nytt projekt för kund <select id="qaCustomer"></select> <input type="text" id="qaProjectName" /> <a href="#" onclick="return QuickAdd('AddProjectSimple', { fkCustomerId: $('#qaCustomer').val(), projectName: $('#qaProjectName').val() });">Lägg till</a></p>
<p>Ny aktivitet i projekt <select id="qaProject"></select> <input type="text" id="qaActivityName" /> <a href="#" onclick="return QuickAdd('AddProjectActivitySimple', { fkProjectId: $('#qaProject').val(), activityName: $('#qaActivityName').val() });">Lägg till</a></p>
</div>
<script type="text/javascript">
    // The week's cells go to ~/ajax/UpdateDB.aspx: each changed cell is saved (AddWeekReportEvent) or, emptied, deleted.
    $(function () {
        $('.weekRow').each(function () { $(this).find('select.cpa').val($(this).attr('data-cpa')); });
        $('.weekRow input').change(function () { $(this).closest('td').attr('data-changed', '1'); });
        $('.weekRow select.cpa').change(function () { $(this).closest('tr').find('td').attr('data-changed', '1'); });
        $('#qaCustomer').load('/Ajax/invoiceInfo/customerSelectBox.aspx #customerSelectBox option');
        $('.weekRow:last select.cpa option[value^="P_"]').each(function () { $('#qaProject').append($('<option>').val(this.value.substring(2)).text($(this).text())); });
    });
    function WeekDate(day) {
        var d = new Date($('.weekList').attr('data-monday') + 'T12:00:00');
        d.setDate(d.getDate() + day - 1);
        return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + ('0' + d.getDate()).slice(-2);
    }
    function WeekSave() {
        var calls = [], errors = [];
        $('.weekRow').each(function () {
            var tr = $(this), row = tr.attr('data-row'), cpa = tr.find('select.cpa').val();
            for (var day = 1; day <= 7; day++) {
                var td = tr.find('td').eq(day), id = row + '_' + day, hours = td.find('[name="day' + id + '"]');
                if (!td.attr('data-changed') || hours.prop('disabled')) continue;
                var pkId = $('#pkId' + id).val(), start = $('#day' + id + 'start').val(), end = $('#day' + id + 'end').val();
                var done = function (r) { if (r.status != 'ok') errors.push(r.status || r); };
                if (!hours.val() && !start && !end) {
                    if (pkId) calls.push(PageMethod('/ajax/UpdateDB.aspx/DeleteWeekReportEvent', { eventId: pkId, date: WeekDate(day), startTime: '', endTime: '', CPA: cpa }, done));
                }
                else calls.push(PageMethod('/ajax/UpdateDB.aspx/AddWeekReportEvent', { eventId: pkId, date: WeekDate(day), startTime: start, endTime: end, totalTime: hours.val(), CPA: cpa }, done));
            }
        });
        $.when.apply($, calls).always(function () { if (errors.length) alert(errors.join('\n')); location.reload(); });
        return false;
    }
    function WeekRowDelete(a) {
        var tr = $(a).closest('tr'), row = tr.attr('data-row'), ids = [];
        for (var day = 1; day <= 7; day++) ids.push($('#pkId' + row + '_' + day).val());
        PageMethod('/ajax/UpdateDB.aspx/DelWeekRow', { obj: ids }, function () { location.reload(); });
        return false;
    }
    // The week's reports day by day (~/Ajax/tidrapport/ProjectTimeReportWeekList.aspx), each saved by itself.
    function WeekDays() {
        $('#weekDays').load('/Ajax/tidrapport/ProjectTimeReportWeekList.aspx #projectTimeReportWeekList', { startDate: $('.weekList').attr('data-monday') }, function () {
            $('#weekDays tr[data-cpa]').each(function () { $(this).find('select.cpa').val($(this).attr('data-cpa')); });
        });
        return false;
    }
    function WeekDaySave(a) {
        var tr = $(a).closest('tr');
        PageMethod('/ajax/UpdateDB.aspx/AddWeekReportEvent', { eventId: tr.attr('data-id'), date: tr.attr('data-date'), startTime: tr.find('.start').val(), endTime: tr.find('.end').val(), totalTime: tr.find('.hours').val(), CPA: tr.find('select.cpa').val() }, function (r) {
            if (r.status != 'ok') alert(r.status || r); else WeekDays();
        });
        return false;
    }
    function QuickAdd(method, args) {
        PageMethod('/ajax/UpdateDB.aspx/' + method, args, function () { location.reload(); });
        return false;
    }
</script>
