// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: EventShared (add, move).
function schemaUseTemplate(template) {
    schemaEl('schemaShiftName').value = template.getAttribute('data-name');
    schemaEl('schemaShiftStart').value = template.getAttribute('data-start');
    schemaEl('schemaShiftEnd').value = template.getAttribute('data-end');
    schemaEl('schemaShiftColor').value = template.getAttribute('data-color') || '3366cc';
}

function schemaAdd() {
    var eventInfo = {
        userId: schemaEl('schemaUser').value, date: schemaEl('schemaShiftDate').value, eventId: '',
        timeStart: schemaEl('schemaShiftStart').value, timeEnd: schemaEl('schemaShiftEnd').value, text: schemaEl('schemaShiftName').value,
        comment: '', color: '#' + schemaEl('schemaShiftColor').value, breakInMin: 0, breakStart: '', bgImage: '', saveAsTemplate: '',
        saveTemplateOnAllSchema: '', hfAccountable: '', eventTypeClassficationId: 0, CompetenceIds: ''
    };
    if (!eventInfo.userId || !eventInfo.date || !eventInfo.timeStart || !eventInfo.timeEnd) { schemaStatus('Välj användare, datum och tider.'); return; }
    schemaStatus('Sparar...');
    schemaCall('CreateOrUpdateEvent', { eventInfo: eventInfo }, function (r) {
        if (r && r.indexOf('ok') == 0) schemaLoad();
        else schemaStatus(schemaText(r || 'Passet kunde inte sparas.'));
    });
}

function schemaMove(eventId, userId, date) {
    schemaStatus('Flyttar...');
    schemaCall('MoveEvent', { date: date, eventId: eventId, userId: userId, isStaffNeeds: false, isWorkRequest: false, doubleBookCheck: true }, function (r) {
        if (r == 'ok') schemaLoad();
        else schemaStatus(schemaText(r == 'nok' ? 'Passet kunde inte flyttas.' : r));
    });
}

function schemaAddFromTemplate(eventTypeId, userId, date) {
    schemaStatus('Sparar...');
    schemaCall('AddEvents', { date: date, eventTypeId: eventTypeId, orgEventId: null, userId: userId, row: 0 }, function (r) {
        if (r && r.indexOf('ok') == 0) schemaLoad();
        else schemaStatus(schemaText(r || 'Passet kunde inte sparas.'));
    });
}

function schemaAddToSchema() {
    schemaCall('SetUsersOnSchema', { newUsers: [schemaEl('schemaAddUser').value] }, function () { location.reload(); });
}

// Days marked for a new action (NewActionDialog): the day menu's "Markera dag" marks or unmarks the day it was opened on.
var schemaSelected = {};

function schemaToggleDay() {
    var key = CurrentEvent.userId + '|' + CurrentEvent.date;
    if (schemaSelected[key]) delete schemaSelected[key];
    else schemaSelected[key] = true;
    $('#schemaTable td.schema-day[data-user="' + CurrentEvent.userId + '"][data-date="' + CurrentEvent.date + '"]').toggleClass('schema-selected', !!schemaSelected[key]);
}

// The marked days as the new action's page methods take them: one row per shift (ei its id, et its type), or one per empty day.
function schemaSelection() {
    var rows = [];
    $('#schemaTable td.schema-selected').each(function () {
        var cell = $(this), ui = cell.attr('data-user'), date = cell.attr('data-date'), events = cell.find('.schema-event');
        if (events.length == 0) rows.push({ ei: '', et: '', ui: ui, date: date });
        events.each(function () { rows.push({ ei: $(this).attr('data-id'), et: $(this).attr('data-et'), ui: ui, date: date }); });
    });
    return rows;
}
