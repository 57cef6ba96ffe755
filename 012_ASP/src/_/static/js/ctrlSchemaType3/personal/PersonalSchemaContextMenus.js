// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: PersonalSchemaContextMenus. A click on a shift opens
// the regular schema's context menu (ctrlContextMenuRegularSchema), one on a need the need's menu and one on a day outside its
// shifts the day's menu (both in ctrlSchemaType3.ascx), with CurrentEvent set to that shift, need or day (its user, no id).
function schemaBindContextMenu() {
    $('#schemaTable .schema-event:not(.schema-need)').contextMenu('#divContextMenu', schemaMenuOn);
    $('#schemaTable .schema-need').contextMenu('#divNeedMenu', schemaMenuOn);
    $('#schemaTable td.schema-day').contextMenu('#divDayMenu', function () {
        var cell = $(this);
        $('#divContextMenu, #divNeedMenu, #divDayMenu').hide();
        CurrentEvent = { id: '', userId: cell.attr('data-user'), date: cell.attr('data-date'), schemaId: schemaId };
        $('#divDayMenu .mark a').text(cell.hasClass('schema-selected') ? 'Avmarkera dag' : 'Markera dag');
    });
}

function schemaMenuOn() {
    if (schemaDragged) { schemaDragged = false; return false; }
    var e = $(this), menu = e.hasClass('schema-need') ? '#divNeedMenu' : '#divContextMenu';
    $('#divContextMenu, #divNeedMenu, #divDayMenu').hide();
    CurrentEvent = { id: e.attr('data-id'), userId: e.attr('data-user'), date: e.attr('data-date'), schemaId: schemaId, eventTypeId: e.attr('data-et') };
    if ($(menu + ' li').filter(function () { return this.style.display != 'none'; }).length == 0) return false;
}
