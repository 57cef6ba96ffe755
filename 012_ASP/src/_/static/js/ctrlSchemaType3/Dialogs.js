// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: Dialogs. The context menu's Open* functions (on
// CurrentEvent) and the user row's dialogs; a dialog that changed something brings the week up to date.
function DialogChanged() { schemaLoad(); }

function OpenEventEditor() { OpenDialog('/Ajax/V2/EventEditor.aspx?e=' + CurrentEvent.id, 'Redigera pass', 640, 560); }

function OpenSplitEvent() { OpenDialog('/Ajax/V2/SplitEvent.aspx?eid=' + CurrentEvent.id, 'Dela pass', 520, 360); }

function OpenDeleteEvent() { OpenDialog('/Ajax/V2/DeleteEvents.aspx?eventId=' + CurrentEvent.id, 'Ta bort pass', 420, 260); }

function OpenUserInfo() { OpenDialog('/Ajax/UserInfo.aspx?uid=' + CurrentEvent.userId, 'Kontaktuppgifter', 520, 420); }

function OpenSendMessage() { OpenDialog('/Ajax/SendMessage.aspx?sendByAjax=1&usersToSendMailTo=' + CurrentEvent.userId, 'Skicka meddelande', 640, 520); }

function ToggleGhostEvent() {
    schemaCall('GhostProtocolSingleEvent', { eventId: CurrentEvent.id }, function (r) {
        if (r && r.status < 0) schemaStatus(schemaText(r.message));
        else schemaLoad();
    });
}

function OpenUserDialog(select) {
    var userId = select.getAttribute('data-user'), action = select.value;
    select.value = '';
    if (action == 'list') OpenDialog('/Ajax/V2/UserDetailedEventList.aspx?userId=' + userId + '&start=' + schemaMonday + '&days=6', 'Passlista', 520, 480);
    if (action == 'repeat') OpenDialog('/Ajax/V2/EventUserRepeater.aspx?uid=' + userId + '&start=' + schemaMonday, 'Kopiera veckan', 520, 360);
    if (action == 'delete') OpenDialog('/Ajax/V2/DeleteAllEvents.aspx?uid=' + userId + '&start=' + schemaMonday, 'Ta bort pass', 520, 480);
    if (action == 'remove') OpenDialog('/Ajax/V2/RemoveUserFromSchema.aspx?u=' + userId + '&start=' + schemaMonday, 'Ta bort från schemat', 420, 260);
}
