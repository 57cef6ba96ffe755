// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: CommonSchemaFunctions (dates, texts, page method calls).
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
    PageMethod(schemaProxy + method, args, done, function (x) {
        schemaStatus('Något gick fel (' + method + ': ' + x.status + '). Ladda om sidan och prova igen.');
    });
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
