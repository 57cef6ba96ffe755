// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: Init. The week of users by days, whose shifts are
// added, moved and deleted through the page methods of ~/MethodProxy/Schema2.aspx. The page sets schemaProxy, schemaStart and schemaUsers.
var schemaDays = ['Måndag', 'Tisdag', 'Onsdag', 'Torsdag', 'Fredag', 'Lördag', 'Söndag'];
var schemaMonday = '', schemaRows = [];

function schemaInit() {
    schemaEl('schemaDate').value = schemaStart;
    schemaEl('schemaShiftDate').value = schemaStart;
    schemaBindContextMenu();
    schemaBindTemplates();
    schemaLoad();
}
