<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_NewActionDialog.aspx.cs" Inherits="Ajax_V2_NewActionDialog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ny händelse</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p id="actionDays"></p>
<asp:Repeater ID="repActionTypes" runat="server">
    <HeaderTemplate><select id="selActionType" onchange="ActionTypeChanged(this.value)"></HeaderTemplate><ItemTemplate><option value="<%# Eval("Id") %>"><%# Eval("Name") %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<div id="action_eventClass" class="action" style="display:none">
    <table class="list" id="eventClassRows"><tr><th>Timklass</th><th>Från</th><th>Till</th><th>Faktor</th><th>Exportera trots frånvaro</th></tr></table>
    <button type="button" onclick="AddEventClassRow()">Lägg till rad</button>
    <p>Beskrivning<br /><textarea id="tbDescription" rows="3" cols="50"></textarea></p>
    <button type="button" onclick="SaveEventClasses()">Spara</button>
</div>
<div id="action_moveEvents" class="action" style="display:none">
    <p>Flytta passen till <select id="selMoveToUser"></select> <button type="button" onclick="MoveEvents()">Flytta</button></p>
</div>
<div id="action_ghostEvents" class="action" style="display:none">
    <p><button type="button" onclick="GhostEvents()">Spökpass på/av</button></p>
</div>
<div id="actionStatus"></div>
<p><button type="button" onclick="parent.CloseDialog()">Avbryt</button></p>
<script type="text/javascript">
    // An action for the days marked in the schedule (parent.schemaSelection(): one row per shift, or per empty day, with
    // ei = shift, et = its type, ui = user, date). "Lägg till pass" goes on to the schema's templates.
    var rows = parent.schemaSelection ? parent.schemaSelection() : [];
    $('#actionDays').text(rows.length ? rows.length + ' markerade dagar/pass.' : 'Inga dagar är markerade i schemat: klicka i en dag för att markera den.');
    $.each(parent.schemaRows || [], function (i, u) { $('#selMoveToUser').append($('<option/>').val(u.id).text(u.name)); });

    function ActionTypeChanged(action) {
        if (action == 'event') { location.href = 'ctrlSchemaType3templates.aspx'; return; }
        $('.action').hide();
        $('#action_' + action).show();
        if (action == 'eventClass' && $('.eventClassRow').length == 0) AddEventClassRow();
    }

    function AddEventClassRow() {
        $.get('/ctrl/Components/EventClassComponent.aspx', function (html) { $('#eventClassRows').append($('<div/>').html(html).find('tr.eventClassRow')); });
    }

    function Status(html) { $('#actionStatus').html(html); }

    function Done(r) {
        if (r == 'ok') parent.CloseDialog(true);
        else Status('<span class="error">' + (r || 'Något gick fel.') + '</span>');
    }

    function SaveEventClasses() {
        var classes = [];
        $('.eventClassRow').each(function () {
            var r = $(this), type = r.find('.selEventClass').val();
            if (type && type != '-1')
                classes.push({ fkEventClassType: type, startTime: r.find('.tpEventClassStart').val(), endTime: r.find('.tpEventClassEnd').val(), factor: r.find('.tbFactor').val() || '1', exportClassDespiteAbsence: r.find('.cbExport').is(':checked') ? 'true' : 'false' });
        });
        Status('Sparar...');
        PageMethod('/MethodProxy/Schema2.aspx/AddEventClassFromWeb', { eventClasses: { rows: classes }, events: { rows: rows }, description: $('#tbDescription').val() }, Done);
    }

    function MoveEvents() {
        Status('Flyttar...');
        PageMethod('/MethodProxy/Schema2.aspx/MoveEventToUser', { toUserId: $('#selMoveToUser').val(), events: { rows: rows } }, function (r) {
            if (r.status != 'ok') { Status('<span class="error">' + r.status + '</span>'); return; }
            var failed = [];
            var lists = { DoubleBooked: 'Dubbelbokning', Overtime: 'Passet har övertid', Absence: 'Passet har frånvaro', Competence: 'Kompetens saknas' };
            $.each(lists, function (list, text) { $.each(r[list] || [], function (j, e) { failed.push(text + ': ' + e.date + ' ' + e.user + ' ' + e.desc); }); });
            if (failed.length == 0) parent.CloseDialog(true);
            else Status('<span class="error">' + failed.join('<br/>') + '</span><br/><button type="button" onclick="parent.CloseDialog(true)">Stäng</button>');
        });
    }

    function GhostEvents() {
        Status('Sparar...');
        PageMethod('/MethodProxy/Schema2.aspx/GhostProtocolMultiEvents', { events: { rows: rows } }, function (r) {
            // GhostProtocol answers a Tuple (Item1 < 0 on failure, Item2 the message); its catch { status, message }.
            if (r && (r.Item1 < 0 || r.status < 0)) Status('<span class="error">' + (r.Item2 || r.message) + '</span>');
            else parent.CloseDialog(true);
        });
    }
</script>
</form>
</body>
</html>
