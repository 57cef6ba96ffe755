// Schemavyn (~/ctrl/schema/ctrlSchemaType3.ascx): veckans pass per användare och dag, och formulär som lägger till,
// flyttar och tar bort pass, genom sidmetoderna i ~/MethodProxy/Schema2.aspx. Sidan sätter schemaProxy, schemaStart och schemaUsers.
var schemaDays = ['Måndag', 'Tisdag', 'Onsdag', 'Torsdag', 'Fredag', 'Lördag', 'Söndag'];
var schemaMonday = '', schemaRows = [];

function schemaEl(id) { return document.getElementById(id); }

function schemaIso(d) {
    return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + ('0' + d.getDate()).slice(-2);
}

function schemaAddDays(iso, days) {
    var p = iso.split('-'), d = new Date(p[0], p[1] - 1, p[2]);
    d.setDate(d.getDate() + days);
    return schemaIso(d);
}

function schemaText(s) {
    var d = document.createElement('div');
    d.appendChild(document.createTextNode(s == null ? '' : s));
    return d.innerHTML;
}

function schemaStatus(msg) { schemaEl('schemaStatus').innerHTML = msg.replace(/&lt;br\/?&gt;/g, '<br/>'); }

function schemaCall(method, args, done) {
    var x = new XMLHttpRequest();
    x.open('POST', schemaProxy + method, true);
    x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    x.onload = function () {
        if (x.status >= 400) { schemaStatus('Något gick fel (' + method + ': ' + x.status + '). Ladda om sidan och prova igen.'); return; }
        done(JSON.parse(x.responseText).d);
    };
    x.send(JSON.stringify(args));
}

function schemaPick(schemaId) {
    document.cookie = 'SelectedSchema=' + schemaId + '; path=/';
    location.reload();
}

function schemaWeek(days) {
    schemaEl('schemaDate').value = schemaAddDays(schemaEl('schemaDate').value, days);
    schemaLoad();
}

function schemaWeekNo(iso) {
    var p = iso.split('-'), d = new Date(Date.UTC(p[0], p[1] - 1, p[2]));
    d.setUTCDate(d.getUTCDate() + 4 - (d.getUTCDay() || 7));
    return Math.ceil(((d - Date.UTC(d.getUTCFullYear(), 0, 1)) / 86400000 + 1) / 7);
}

function schemaUserOptions(select) {
    var chosen = select.value;
    select.innerHTML = '';
    for (var i = 0; i < schemaRows.length; i++)
        select.options.add(new Option(schemaRows[i].name, schemaRows[i].id));
    if (chosen) select.value = chosen;
}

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
        schemaUserOptions(schemaEl('schemaMoveUser'));
        var left = schemaRows.length;
        if (left == 0) schemaRender();
        schemaRows.forEach(function (row) {
            row.events = [];
            schemaCall('GetEventsForUserAndDates', { userId: row.id, startdate: schemaMonday, enddate: schemaAddDays(schemaMonday, 7) }, function (u) {
                if (u) {
                    row.events = u.events;
                    if (!row.name) row.name = u.info.name;
                }
                if (--left == 0) schemaRender();
            });
        });
    });
}

function schemaRender() {
    var html = '<tr><th>Användare</th>';
    for (var d = 0; d < 7; d++) html += '<th>' + schemaDays[d] + '<br/>' + schemaAddDays(schemaMonday, d) + '</th>';
    html += '</tr>';
    schemaRows.forEach(function (row) {
        html += '<tr><td>' + schemaText(row.name) + '</td>';
        for (var d = 0; d < 7; d++) {
            var day = schemaAddDays(schemaMonday, d);
            html += '<td>';
            row.events.forEach(function (e) {
                if (schemaIso(new Date(parseInt(e.startdate.substr(6)))) != day) return;
                html += '<div style="border-left:4px solid ' + schemaText(e.color) + ';padding-left:3px;margin-bottom:3px">'
                    + e.startdate2 + '-' + e.enddate2 + ' ' + schemaText(e.name) + '<br/>'
                    + '<button type="button" onclick="schemaMoveOpen(\'' + e.id + '\', \'' + row.id + '\', \'' + day + '\', this)">Flytta</button> '
                    + '<button type="button" onclick="schemaDelete(\'' + e.id + '\')">Ta bort</button></div>';
            });
            html += '</td>';
        }
        html += '</tr>';
    });
    schemaEl('schemaTable').innerHTML = html;
    schemaStatus('');
}

function schemaUseTemplate(select) {
    var o = select.options[select.selectedIndex];
    if (select.selectedIndex == 0) return;
    schemaEl('schemaShiftName').value = o.value;
    schemaEl('schemaShiftStart').value = o.getAttribute('data-start');
    schemaEl('schemaShiftEnd').value = o.getAttribute('data-end');
    schemaEl('schemaShiftColor').value = o.getAttribute('data-color') || '3366cc';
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

function schemaMoveOpen(eventId, userId, day, button) {
    schemaEl('schemaMoveId').value = eventId;
    schemaEl('schemaMoveUser').value = userId;
    schemaEl('schemaMoveDate').value = day;
    schemaEl('schemaMoveInfo').innerHTML = schemaText(button.parentNode.firstChild.nodeValue);
    schemaEl('schemaMoveForm').style.display = '';
}

function schemaMove() {
    schemaStatus('Flyttar...');
    schemaCall('MoveEvent', { date: schemaEl('schemaMoveDate').value, eventId: schemaEl('schemaMoveId').value, userId: schemaEl('schemaMoveUser').value,
        isStaffNeeds: false, isWorkRequest: false, doubleBookCheck: true }, function (r) {
        if (r == 'ok') { schemaEl('schemaMoveForm').style.display = 'none'; schemaLoad(); }
        else schemaStatus(schemaText(r == 'nok' ? 'Passet kunde inte flyttas.' : r));
    });
}

function schemaDelete(eventId) {
    if (!confirm('Vill du ta bort passet?')) return;
    schemaStatus('Tar bort...');
    schemaCall('DeleteEvent', { pkid: eventId }, function (r) {
        if (r) schemaLoad();
        else schemaStatus('Passet kunde inte tas bort.');
    });
}

function schemaInit() {
    schemaEl('schemaDate').value = schemaStart;
    schemaEl('schemaShiftDate').value = schemaStart;
    schemaLoad();
}
