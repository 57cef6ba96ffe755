// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: StaffNeeds.
// The dialogs of needs and requests for the shift whose context menu is open (CurrentEvent, core/core.js): absence,
// leave against overtime, giving it away, a change or swap request, part of it made a need.

function OpenEventAbsence() {
    OpenDialog('Ajax/V2/EventAbsence.aspx?eid=' + CurrentEvent.id + '&d=' + CurrentEvent.date + '&uid=' + CurrentEvent.userId, 'Frånvaro', 480, 420);
}

function OpenEventAbsenceOvertime() {
    OpenDialog('Ajax/V2/eventAbsenceOvertime.aspx?eid=' + CurrentEvent.id + '&d=' + CurrentEvent.date + '&uid=' + CurrentEvent.userId, 'Ledigt mot övertid', 480, 400);
}

function OpenGiveEvent() {
    OpenDialog('Ajax/V2/GiveEvent.aspx?eid=' + CurrentEvent.id, 'Ge bort pass', 480, 360);
}

// A cancel request of the shift, or a swap with it: a shift kept by "Byt pass" (OpenUserChangeRequest.swapEventId)
// and then another one chosen gives the swap request of the two.
function OpenUserChangeRequest() {
    if (OpenUserChangeRequest.swapEventId && OpenUserChangeRequest.swapEventId != CurrentEvent.id)
        OpenDialog('Ajax/userChangeRequestDialog.aspx?s=1&eid=' + CurrentEvent.id, 'Byt pass', 480, 320);
    else
        OpenDialog('Ajax/userChangeRequestDialog_v2.aspx?eid=' + CurrentEvent.id, 'Begär avbokning av pass', 480, 320);
}

function OpenStaffNeedsPartOfEvent() {
    OpenDialog('Ajax/V2/StaffNeedsPartOfEvent.aspx?eid=' + CurrentEvent.id, 'Gör om till behov', 480, 360);
}

// The needs and requests of a day, for the schedule's menus on a day or on a need: absence or a day off on a day
// without a shift, a message on the day, a job request, copying shifts to needs, the queue of a need (its type in
// CurrentEvent.eventTypeId), and an employee's interest in a need.

function OpenEventAbsenceOnEmpty() {
    OpenDialog('Ajax/V2/EventAbsenceOnEmpty.aspx?d=' + CurrentEvent.date + '&uid=' + CurrentEvent.userId, 'Frånvaro', 480, 420);
}

function OpenEventFreeDay() {
    OpenDialog('Ajax/V2/EventFreeDay.aspx?d=' + CurrentEvent.date + '&uid=' + CurrentEvent.userId, 'Ledig dag', 420, 300);
}

function OpenEventMessage(messageId) {
    OpenDialog('Ajax/V2/EventMessage.aspx?date=' + CurrentEvent.date + '&mId=' + (messageId || ''), 'Meddelande', 480, 360);
}

function OpenJobRequest() {
    OpenDialog('Ajax/V2/JobbRequest.aspx?d=' + CurrentEvent.date + '&eid=' + CurrentEvent.id, 'Skicka förfrågan', 560, 560);
}

function OpenCopyEventsToStaffNeeds() {
    OpenDialog('Ajax/V2/CopyEventsToStaffNeeds.aspx', 'Kopiera pass till behov', 560, 560);
}

function OpenNeedEventQueue() {
    OpenDialog('Ajax/V2/NeedEventQueue.aspx?d=' + CurrentEvent.date + '&eid=' + CurrentEvent.id + '&etid=' + CurrentEvent.eventTypeId + '&dc=0', 'Kö till behov', 480, 360);
}

function StaffNeedsQueueUser() {
    PageMethod('MethodProxy/Schema2.aspx/StaffNeedsQueueUser', { currentUser: '', eventId: CurrentEvent.id }, function (d) { alert(d.reason); });
}
