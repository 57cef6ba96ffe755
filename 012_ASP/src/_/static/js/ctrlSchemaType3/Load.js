// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: Load. The week's users, then each one's shifts.
// Shifts are stored at 00:00 of their day and the data layer takes dates after the start, so the week is asked for from the
// day before its Monday. The needs (the shifts of the company's dynamic needs user) get a row "Behov" for those who may see
// needs, the open job requests one "Förfrågan"; the day messages of the schema go to their days.
var schemaNeedsUser = '', schemaMessages = [];

function schemaLoad() {
    schemaStatus('Hämtar schemat...');
    schemaCall('GetEventsFromDate', { startdate: schemaEl('schemaDate').value, days: 7, skipRollOut: '', imageLinkStyle: '' }, function (r) {
        if (!r) { schemaStatus('Kunde inte hämta schemat.'); return; }
        schemaMonday = r.eventDate;
        schemaEl('schemaDate').value = schemaMonday;
        schemaEl('schemaWeekNo').innerHTML = 'Vecka ' + schemaWeekNo(schemaMonday);
        schemaNeedsUser = r.staffNeedUserDynamic.id;
        schemaMessages = r.messages;
        schemaRows = schemaUsers.slice(0);
        var known = {}, names = {};
        names[schemaNeedsUser] = 'Behov';
        names[r.jobRequestUser.id] = 'Förfrågan';
        for (var i = 0; i < schemaRows.length; i++) known[schemaRows[i].id] = true;
        for (var j = 0; j < r.users.length; j++)
            if (!known[r.users[j].id]) {
                known[r.users[j].id] = true;
                schemaRows.push({ id: r.users[j].id, name: names[r.users[j].id] || ((r.users[j].firstName || '') + ' ' + (r.users[j].lastName || '')).trim() });
            }
        if (schemaShowNeeds && !known[schemaNeedsUser]) schemaRows.push({ id: schemaNeedsUser, name: 'Behov' });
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
