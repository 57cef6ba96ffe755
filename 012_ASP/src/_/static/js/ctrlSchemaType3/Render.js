// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: Render. One row per user, one cell per day; each shift
// carries its id, type, user and day for the context menu, the drag and drop and the marked days; a need (the needs user's
// shift) has the need's menu. A day message shows under its day; its owner opens it to change it.
function schemaRender() {
    var html = '<tr><th>Användare</th>';
    for (var d = 0; d < 7; d++) {
        var date = schemaAddDays(schemaMonday, d);
        html += '<th>' + schemaDays[d] + '<br/>' + date;
        schemaMessages.forEach(function (m) {
            if (m.d == date) html += '<div class="schema-message"' + (schemaOwner ? ' onclick="CurrentEvent.date = \'' + date + '\'; OpenEventMessage(' + m.id + ')"' : '') + '>' + schemaText(m.message) + '</div>';
        });
        html += '</th>';
    }
    html += '</tr>';
    schemaRows.forEach(function (row) {
        html += '<tr><td>' + schemaText(row.name) + '<br/><select class="schema-user-menu" data-user="' + row.id + '" onchange="OpenUserDialog(this)">'
            + '<option value="">- Välj -</option><option value="list">Passlista</option><option value="repeat">Kopiera veckan</option>'
            + '<option value="delete">Ta bort pass</option><option value="remove">Ta bort från schemat</option></select></td>';
        for (var d = 0; d < 7; d++) {
            var day = schemaAddDays(schemaMonday, d);
            html += '<td class="schema-day' + (schemaSelected[row.id + '|' + day] ? ' schema-selected' : '') + '" data-user="' + row.id + '" data-date="' + day + '">';
            row.events.forEach(function (e) {
                if (schemaIso(new Date(parseInt(e.startdate.substr(6)))) != day) return;
                html += '<div class="schema-event' + (row.id == schemaNeedsUser ? ' schema-need' : '') + '" style="border-left-color:' + schemaText(e.color) + '" data-id="' + e.id + '" data-et="' + e.eventTypeId + '" data-user="' + row.id
                    + '" data-date="' + day + '">' + e.startdate2 + '-' + e.enddate2 + ' ' + schemaText(e.name) + '</div>';
            });
            html += '</td>';
        }
        html += '</tr>';
    });
    schemaEl('schemaTable').innerHTML = html;
    schemaBindDraggable();
    schemaStatus('');
}
