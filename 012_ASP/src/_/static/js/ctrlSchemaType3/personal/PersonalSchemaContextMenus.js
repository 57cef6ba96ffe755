// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: PersonalSchemaContextMenus. A click on a shift opens
// the regular schema's context menu (ctrlContextMenuRegularSchema) with CurrentEvent set to that shift.
function schemaBindContextMenu() {
    $('#schemaTable .schema-event').contextMenu('#divContextMenu', function () {
        if (schemaDragged) { schemaDragged = false; return false; }
        var e = $(this);
        CurrentEvent = { id: e.attr('data-id'), userId: e.attr('data-user'), date: e.attr('data-date'), schemaId: schemaId };
    });
}
