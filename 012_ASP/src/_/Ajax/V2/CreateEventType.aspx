<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_CreateEventType.aspx.cs" Inherits="Ajax_V2_CreateEventType" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ny passtyp</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p id="createEventTypeDays"></p>
<table>
    <tr><td>Passtyp</td><td><input type="text" id="tbName" /></td></tr>
    <tr><td>Kommentar</td><td><input type="text" id="tbAlias" /></td></tr>
    <tr><td>Färg</td><td><input type="color" id="tbColor" value="#3366cc" /></td></tr>
    <tr><td>Start</td><td><input type="text" id="timePickerCreateEventTypeStart" runat="server" placeholder="08:00" /></td></tr>
    <tr><td>Slut</td><td><input type="text" id="timePickerCreateEventTypeEnd" runat="server" placeholder="17:00" /></td></tr>
    <tr><td>Rast (min)</td><td><input type="number" id="tbBreakInMinutes" value="0" min="0" /> från <input type="text" id="tpCreateEventTypeBrakeStartTime" runat="server" placeholder="12:00" /></td></tr>
<asp:PlaceHolder ID="phAccountable" runat="server">
    <tr><td>Kund/projekt</td><td><select id="hfAccountable"><option value="">- Ingen -</option><asp:PlaceHolder ID="phOptionRemove" runat="server"></asp:PlaceHolder><%= GetCustomerList() %></select></td></tr>
</asp:PlaceHolder>
    <tr><td></td><td><label><input type="checkbox" id="cbSaveAsTemplate" <%= SaveAsTemplate == "on" ? "checked=\"checked\"" : "" %> /> Spara som passmall</label>
        <label><input type="checkbox" id="cbSaveTemplateOnAllSchema" /> Mallen gäller alla scheman</label></td></tr>
</table>
<p>Timklasser</p>
<table class="list" id="eventClassRows">
<tr><th>Timklass</th><th>Från</th><th>Till</th><th>Faktor</th><th>Exportera trots frånvaro</th></tr>
<asp:Repeater ID="repEventClass" runat="server">
    <ItemTemplate><tr class="eventClassRow"><td><%# GetEventClassSelect(Convert.ToString(DataBinder.Eval(Container.DataItem, "fkEventClassTypeId"))) %></td><td><input type="text" class="tb tpEventClassStart" size="5" value="<%# Eval("StartTime") %>" /></td><td><input type="text" class="tb tpEventClassEnd" size="5" value="<%# Eval("EndTime") %>" /></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<button type="button" onclick="AddEventClassRow()">Lägg till timklass</button>
<p>Tillägg</p>
<table class="list" id="eventAddonRows"></table>
<button type="button" onclick="AddEventAddonRow()">Lägg till tillägg</button>
<div id="createEventTypeStatus"></div>
<p>
    <button type="button" onclick="SaveEventType()">Spara</button>
    <button type="button" onclick="parent.CloseDialog()">Avbryt</button>
</p>
<script type="text/javascript">
    // Opened with ?save=1 from the schedule's template list: a template is saved (CreateEventTypeFromWeb). Opened from the
    // templates of a new action: the shift is put on every day marked in the schedule (CreateOrUpdateEvents).
    var templateOnly = location.search.indexOf('save=') >= 0, rows = parent.schemaSelection ? parent.schemaSelection() : [];
    if (!templateOnly) $('#createEventTypeDays').text(rows.length ? 'Passet läggs på ' + rows.length + ' markerade dagar.' : 'Inga dagar är markerade i schemat.');

    function AddEventClassRow() {
        $.get('/ctrl/Components/EventClassComponent.aspx', function (html) { $('#eventClassRows').append($('<div/>').html(html).find('tr.eventClassRow')); });
    }

    function AddEventAddonRow() {
        $.get('/ctrl/Components/EventAddonComponent.aspx?e=-1', function (html) { $('#eventAddonRows').append($('<div/>').html(html).find('tr.eventAddonRow')); });
    }

    function SaveEventType() {
        var classes = [], addons = [];
        $('.eventClassRow').each(function () {
            var r = $(this), type = r.find('.selEventClass').val();
            if (type && type != '-1')
                classes.push({ fkEventClassType: type, startTime: r.find('.tpEventClassStart').val(), endTime: r.find('.tpEventClassEnd').val(), factor: r.find('.tbFactor').val() || '1', exportClassDespiteAbsence: r.find('.cbExport').is(':checked') ? 'true' : 'false' });
        });
        $('.eventAddonRow').each(function () {
            var r = $(this), type = r.find('.selEventAddon').val();
            if (type && type != '-1') addons.push({ fkEventAddonType: type, addonValue: r.find('.tbAddonValue').val() || '0' });
        });
        var breakInMin = parseInt($('#tbBreakInMinutes').val(), 10) || 0;
        var eventInfo = {
            userId: '', date: '', eventId: '', text: $('#tbName').val(), comment: $('#tbAlias').val(), color: $('#tbColor').val(),
            timeStart: $('#timePickerCreateEventTypeStart').val(), timeEnd: $('#timePickerCreateEventTypeEnd').val(), breakInMin: breakInMin,
            breakStart: breakInMin > 0 ? $('#tpCreateEventTypeBrakeStartTime').val() : '', bgImage: 'bgE0.png',
            saveAsTemplate: $('#cbSaveAsTemplate').is(':checked') ? 'on' : '', saveTemplateOnAllSchema: $('#cbSaveTemplateOnAllSchema').is(':checked') ? 'on' : '',
            hfAccountable: $('#hfAccountable').val() || '', eventClass: { rows: classes }, eventAddon: { rows: addons }, eventTypeClassficationId: 0, CompetenceIds: ''
        };
        $('#createEventTypeStatus').text('Sparar...');
        if (templateOnly)
            PageMethod('/MethodProxy/Schema2.aspx/CreateEventTypeFromWeb', { eventInfo: eventInfo }, Saved);
        else
            PageMethod('/MethodProxy/Schema2.aspx/CreateOrUpdateEvents', { eventInfo: eventInfo, eventObject: rows }, Saved);
    }

    function Saved(r) {
        if (r && r.indexOf('ok') == 0) parent.CloseDialog(true);
        else $('#createEventTypeStatus').html('<span class="error">' + (r || 'Passtypen kunde inte sparas.') + '</span>');
    }
</script>
</form>
</body>
</html>
