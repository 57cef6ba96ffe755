// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: Load. The week's users, then each one's shifts.
// Shifts are stored at 00:00 of their day and the data layer takes dates after the start, so the week is asked for from the
// day before its Monday.
function schemaLoad() {
    schemaStatus('Hämtar schemat...');
    schemaCall('GetEventsFromDate', { startdate: schemaEl('schemaDate').value, days: 7, skipRollOut: '', imageLinkStyle: '' }, function (r) {
        if (!r) { schemaStatus('Kunde inte hämta schemat.'); return; }
        schemaMonday = r.eventDate;
        schemaEl('schemaDate').value = schemaMonday;
        schemaEl('schemaWeekNo').innerHTML = 'Vecka ' + schemaWeekNo(schemaMonday);
        schemaRows = schemaUsers.slice(0);
        var known = {};
        for (var i = 0; i < schemaRows.length; i++) known[schemaRows[i].id] = true;
        for (var j = 0; j < r.users.length; j++)
            if (!known[r.users[j].id]) {
                known[r.users[j].id] = true;
                schemaRows.push({ id: r.users[j].id, name: ((r.users[j].firstName || '') + ' ' + (r.users[j].lastName || '')).trim() });
            }
        schemaUserOptions(schemaEl('schemaUser'));
        var left = schemaRows.length;
        if (left == 0) schemaRender();
        schemaRows.forEach(function (row) {
            row.events = [];
            schemaCall('GetEventsForUserAndDates', { userId: row.id, startdate: schemaAddDays(schemaMonday, -1), enddate: schemaAddDays(schemaMonday, 7) }, function (u) {
                if (u) {
                    row.events = u.events;
                    if (!row.name) row.name = u.info.name;
                }
                if (--left == 0) schemaRender();
            });
        });
    });
}
