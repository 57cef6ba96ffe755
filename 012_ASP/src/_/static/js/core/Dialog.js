// The one dialog opener: OpenDialog(url, title, width, height) shows a page (an Ajax/* page) in a jQuery UI dialog, in an
// iframe, so that its own form posts back in place and its script calls its page methods. The page closes the dialog
// with parent.CloseDialog(changed); when it changed something, the screen behind it is brought up to date: by its
// DialogChanged() where it has one (the schedule reloads its week), else by loading the page anew.
function OpenDialog(url, title, width, height) {
    var div = $('<div class="dialog"><iframe frameborder="0"></iframe></div>');
    div.find('iframe').attr('src', url);
    div.dialog({ title: title || '', modal: true, width: width || 640, height: height || 480, close: function () { div.remove(); } });
    OpenDialog.open.push(div);
    return div;
}
OpenDialog.open = [];

function CloseDialog(changed) {
    var div = OpenDialog.open.pop();
    if (div) div.dialog('close');
    if (changed) {
        if (window.DialogChanged) DialogChanged();
        else location.reload();
    }
}

// Messages, support and the IFrame dialog (helper msgs).
// The send-message dialog (~/Ajax/SendMessage.aspx) with the user as its recipient; the taxi schedule's context menu
// passes its shift's schema and id too, which the dialog does not need.
function OpenSendMsgDialog(schemaId, userId, eventId) {
    openSendMsg(userId);
}

function openSendMsg(userId) {
    OpenDialog('/Ajax/SendMessage.aspx?sendByAjax=1&usersToSendMailTo=' + encodeURIComponent(userId), 'Skicka meddelande', 640, 600);
}

// The close link of a dialog page's frame (ctrl/templates/CtrlDialogFrame, whose code-behind writes Dialog.close(this)).
var Dialog = {
    close: function (link) {
        parent.CloseDialog();
    }
};

// ===== Invoice basis and taxi (helper "taxi") =====

// Fakturaunderlag (ctrl/reports/ctrlInvoiceInfo): the customer and its basis for the period of the screen's date inputs,
// from reported time (basis "tidrapport") or from the schedule ("schema").
function OpenCustomerInfo(customerId, basis) {
    OpenDialog('/Ajax/invoiceInfo/customerInfo.aspx?c=' + encodeURIComponent(customerId) + '&sd=' + encodeURIComponent($('#invoiceStartDate').val()) +
        '&ed=' + encodeURIComponent($('#invoiceEndDate').val()) + '&b=' + (basis || 'tidrapport'), 'Fakturaunderlag', 900, 600);
}

// The taxi schedule's context menu (ctrl/ContextMenu/ctrlContextMenuBookableItemSchema): opened on a shift or an empty day
// of the selector, it sets CurrentEvent (the shift, its booked driver, the day, the vehicle) and shows the items that fit:
// on an empty day only "add shift", on a shift the booking items (book or, when booked, remove/switch/driver info).
function TaxiContextMenu(selector) {
    $(selector).contextMenu('#divContextMenu', function () {
        var pass = $(this), menu = $('#divContextMenu');
        CurrentEvent = { id: String(pass.data('eventid') || ''), userId: String(pass.data('userid') || ''), date: pass.closest('td').data('date') || pass.data('date'),
            schemaId: '', objectId: pass.closest('tr').data('objectid') || pass.data('objectid') };
        menu.find('li').hide();
        if (!CurrentEvent.id) { menu.find('li[id$=liCreateEvent]').show(); return; }
        menu.find('li').not('[id$=liCreateEvent]').show();
        menu.find(CurrentEvent.userId ? '[id$=liBookDriver],[id$=liBookSelf]' : '[id$=liRemoveDriver],[id$=liSwitchDriver],[id$=liInfoDriver],[id$=liDriverEvents],[id$=liSendMsg]').hide();
        $('#txtEditDescription1').val(pass.data('description'));
        $('#txtEditDescription2').val(pass.data('count'));
    });
    // the menu's own inputs do not close it
    $(document).on('click', '#divContextMenu input, #divContextMenu select', function (e) { e.stopPropagation(); });
    // "Skicka meddelande" goes to the shift's driver (the menu's link, written without a shift, has no arguments)
    $(document).on('click', '#divContextMenu li[id$=liSendMsg] a', function (e) {
        e.preventDefault();
        OpenSendMsgDialog(CurrentEvent.schemaId, CurrentEvent.userId, CurrentEvent.id);
    });
}

// A context-menu action on the taxi shift (updateDB.aspx's page methods): its answer "ok" brings the screen up to date,
// any other answer is shown.
function TaxiUpdate(method, dataObj, extra) {
    var args = $.extend({ dataObj: $.extend({ eventId: CurrentEvent.id, currentDate: CurrentEvent.date, objectId: CurrentEvent.objectId }, dataObj) }, extra);
    PageMethod('/Ajax/taxicontextmenu/updateDB.aspx/' + method, args, function (answer) {
        if (answer != 'ok') alert(answer);
        if (window.DialogChanged) DialogChanged(); else location.reload();
    });
}

function OpenBookDialog(eventId) {
    OpenDialog('/Ajax/taxi/BookStaff.aspx?eventId=' + (eventId || CurrentEvent.id) + '&d=' + CurrentEvent.date, 'Boka förare', 500, 400);
}

function OpenBookAsSelfDialog(eventId) {
    if (confirm('Boka dig själv på passet?')) TaxiUpdate('bookSelfToItem', { eventId: eventId || CurrentEvent.id });
}

function OpenRemoveBookingDialog(eventId) {
    if (confirm('Ta bort föraren från passet?')) TaxiUpdate('RemoveStaffFromEvent', { eventId: eventId || CurrentEvent.id, userId: CurrentEvent.userId });
}

function OpenUserInfoDialog(userId) {
    OpenDialog('/Ajax/taxi/DriverInfo.aspx?userId=' + (userId || CurrentEvent.userId), 'Förarinfo', 500, 450);
}

function OpenUserEventDialog(userId) {
    OpenDialog('/Ajax/taxi/StatisticsStaffById.aspx?userId=' + (userId || CurrentEvent.userId), 'Förarens pass', 800, 550);
}

function OpenDelEvent(eventId) {
    if (confirm('Ta bort passet?')) TaxiUpdate('delEvent', { eventId: eventId || CurrentEvent.id });
}

// "Lägg till pass": a shift of the template on the day and vehicle the menu was opened on.
function StartCreateEvent(eventTypeId, description) {
    TaxiUpdate('addEventFromEventType', { eventTypeId: eventTypeId, eventId: '' });
}

// "Redigera pass": the description and number of seats typed in the menu.
function UpdateEventDescription(eventId) {
    TaxiUpdate('UpdateEventDescription', { eventId: eventId || CurrentEvent.id }, { description: $('#txtEditDescription1').val(), count: +$('#txtEditDescription2').val() });
}

// Needs and requests (helper "needs"): the links that the code writes into the messages of a request, with its code.
// A given shift accepted: the shift the code names moved to the one it was given to, the giver told.
function acceptEventFromUser(code) {
    PageMethod('/Ajax/AcceptGivenEvent.aspx/AcceptGivenEvent', { rCode: code }, function (d) {
        if (!d) { alert('Förfrågan finns inte längre.'); return; }
        if (!confirm('Vill du ta emot passet den ' + d[0].date + '?')) return;
        PageMethod('/MethodProxy/Schema2.aspx/MoveEvent', { date: d[0].date, eventId: d[0].eventId, userId: d[0].userId, isStaffNeeds: false, isWorkRequest: false, doubleBookCheck: true }, function (r) {
            if (r != 'ok') { alert(r); return; }
            PageMethod('/Ajax/V2/GiveEvent.aspx/MailAndLogGiveEventAccepted', { eventGiverId: d[1].parentUserId, eventId: d[1].eventId }, function () { alert('Passet är nu ditt.'); });
        });
    });
    return false;
}
// A swap or a cancel request granted or denied by the schema's owner (Ajax/ManageTimeOffRequest.aspx).
function allowSwapEventByUser(code) { OpenDialog('/Ajax/ManageTimeOffRequest.aspx?sw=1&a=0&rCode=' + code, 'Förfrågan om passbyte', 420, 240); return false; }
function denySwapEventByUser(code) { OpenDialog('/Ajax/ManageTimeOffRequest.aspx?sw=1&a=1&rCode=' + code, 'Förfrågan om passbyte', 420, 240); return false; }
function allowTimeOff(code) { OpenDialog('/Ajax/ManageTimeOffRequest.aspx?a=0&rCode=' + code, 'Begäran om ledighet', 420, 240); return false; }
function denyTimeOff(code) { OpenDialog('/Ajax/ManageTimeOffRequest.aspx?a=1&rCode=' + code, 'Begäran om ledighet', 420, 240); return false; }
