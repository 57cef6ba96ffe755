// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: Draggable. A shift dragged to another user's day is
// moved there; a template dragged onto a day becomes a shift of that user.
var schemaDragged = false;

function schemaBindDraggable() {
    $('#schemaTable .schema-event').draggable({ revert: 'invalid', start: function () { schemaDragged = true; } });
    $('#schemaTable .schema-day').droppable({
        accept: '.schema-event, .eventTemplate', hoverClass: 'schema-drop',
        drop: function (e, ui) {
            var cell = $(this), item = ui.draggable;
            if (item.hasClass('eventTemplate')) schemaAddFromTemplate(item.attr('data-id'), cell.attr('data-user'), cell.attr('data-date'));
            else schemaMove(item.attr('data-id'), cell.attr('data-user'), cell.attr('data-date'));
        }
    });
}

function schemaBindTemplates() {
    $('#schemaTemplates .eventTemplate').draggable({ helper: 'clone', revert: 'invalid' }).click(function () { schemaUseTemplate(this); });
}
