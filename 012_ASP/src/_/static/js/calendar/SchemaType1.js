// The wish and needs calendar (ctrl/schema/ctrlSchemaType1).

// One of the control's hidden fields (hbCurrentUserId, hbCurrentUserDate, hbCurrentEventId, hbCurrentRow).
function ctrlSchemaType1Field(name, value) {
    var field = $('.schemaType1 [id$=_' + name + ']');
    if (value !== undefined) field.val(value);
    return field.val();
}

// A postback "command:value" to the control (its RaisePostBackEvent), with the form fields a dialog hands on.
function ctrlSchemaType1Post(arg, fields) {
    var form = document.forms[0];
    $.each(fields || {}, function (name, value) { $('<input type="hidden" />').attr('name', name).val(value).appendTo(form); });
    __doPostBack($('.schemaType1').data('postback'), arg);
    return false;
}

// A cell or a shift of the grid clicked: its user, day, shift and row into the hidden fields, and its menu shown
// there (the menu of a cell or a shift when the code names none). The code writes the calls, with these arguments.
function openContextMenu(el, userId, date, eventId, menuId) {
    ctrlSchemaType1Field('hbCurrentUserId', userId);
    ctrlSchemaType1Field('hbCurrentUserDate', date);
    ctrlSchemaType1Field('hbCurrentEventId', eventId);
    ctrlSchemaType1Field('hbCurrentRow', $(el).data('row'));
    var menu = $('#' + (menuId || 'divContextMenuStaffNeedCreate'));
    menu.find('.withEvent').toggle(eventId != '');
    menu.find('.withoutEvent').toggle(eventId == '');
    return ctrlSchemaType1Menu(el, menu);
}
function openContextMenuCalendar(el, userId, date, eventId, menuId) { return openContextMenu(el, userId, date, eventId, menuId); }
function openContextMenuMain(el, userId, date, eventId, menuId) { return openContextMenu(el, userId, date, eventId, menuId); }

// A user's name clicked: the menu of the row (its user, row and shift ids kept for the chosen item).
function openUserMenu(el, userId, row, eventIds) {
    ctrlSchemaType1Field('hbCurrentUserId', userId);
    ctrlSchemaType1Field('hbCurrentRow', row);
    $('#divContextMenuUser').data('eventIds', eventIds);
    return ctrlSchemaType1Menu(el, $('#divContextMenuUser'));
}

function ctrlSchemaType1Menu(el, menu) {
    if (window.event) window.event.stopPropagation();
    $('.schemaType1 .contextMenu').hide();
    var at = $(el).offset();
    menu.css({ position: 'absolute', left: at.left, top: at.top + $(el).outerHeight(), zIndex: 1000 }).show();
    return false;
}
$(document).on('click', function () { $('.schemaType1 .contextMenu').hide(); });

// The items of a row's menu: contact details, the user's page, another user on the row's shifts (4) or on all his
// coming shifts (5), the row or all coming shifts removed.
function ctrlSchemaType1User(item) {
    var userId = ctrlSchemaType1Field('hbCurrentUserId'), row = ctrlSchemaType1Field('hbCurrentRow'), eventIds = $('#divContextMenuUser').data('eventIds');
    if (item == 'info') OpenDialog('Ajax/UserInfoBetweenUsers.aspx?uid=' + userId, 'Kontaktuppgifter', 400, 300);
    else if (item == 'edit') location.href = 'personal.aspx?sk=' + userId;
    else if (item == '4' || item == '5') OpenDialog('Ajax/SingleUserList.aspx?type=' + item + '&uid=' + userId + '&evs=' + eventIds, 'Byt personal', 400, 480);
    else if (confirm('Vill du ta bort passen?')) ctrlSchemaType1Post('removeUser:' + item + '|' + userId + '|' + eventIds + '|' + row);
    return false;
}

// A wish of the wish schedule: a new one of a kind (8 vill arbeta, 7 vill inte arbeta, 6 semester) on the clicked
// day, or the clicked one changed ('').
function ctrlSchemaType1Wish(kind) {
    var date = ctrlSchemaType1Field('hbCurrentUserDate').substring(0, 10);
    if (kind) OpenDialog('Ajax/V2/AvailableManager.aspx?a=' + kind + '&d=' + date, 'Önskemål', 420, 360);
    else OpenDialog('Ajax/AvailableManager.aspx?eid=' + ctrlSchemaType1Field('hbCurrentEventId'), 'Önskemål', 420, 360);
    return false;
}
