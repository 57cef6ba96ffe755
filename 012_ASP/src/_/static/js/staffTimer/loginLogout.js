// The stamp clock's sign-in and sign-out (ctrl/StaffTimer).

// Opens the clock's dialog (~/Ajax/StaffTimerLoginExtended.aspx); with logout the user is signed out of the site after stamping.
function OpenStaffTimer(logout) {
    OpenDialog('/Ajax/StaffTimerLoginExtended.aspx?o=' + (logout ? 'true' : 'false'), 'Stämpelklocka', 560, 560);
    return false;
}

// Starts or ends a break of the open stamp.
function StaffTimerBreak(staffTimeId, userId) {
    PageMethod('/Ajax/StaffTimerLoginExtended.aspx/AddBreakWhileLoggedIn', { staffTimeId: staffTimeId, userId: userId }, function () { location.reload(); });
    return false;
}

// In the dialog: the date of the time field from the year-month and the chosen day (or the chosen date).
function updateDate() {
    var day = $('#datepicker_staff_date2 option:selected'), month = $('#datepicker_staff_date1').text();
    $('#datepicker_staff').val(month ? month + '-' + day.val() : day.text());
}

// In the dialog: the value of a select, or of the checked radio button of that name.
function StaffTimerValue(name) {
    var e = $('select#' + name);
    return e.length ? e.val() : $('input[name=' + name + ']:checked').val();
}

// In the dialog: a chosen shift takes its schema; without a shift every schema can be chosen.
function checkIfEmptyEvent(radio) {
    var schemaId = $(radio).attr('data-schemaId');
    $('input[name=selSchema]').prop('disabled', !!schemaId).each(function () { if (schemaId && this.value == schemaId) this.checked = true; });
}

// In the dialog: stamps in (login) or out with the dialog's fields; closes it, or signs out when logout.
function StaffTimerStamp(login, logout) {
    var f = $('#staffTimerForm'), comment = $('#tbComment').val() || '';
    if (f.data('commentrequired') == 'True' && comment == '') { alert('Du måste skriva en kommentar.'); return false; }
    updateDate();
    var args = {
        userid: f.data('userid'), timeDesired: $('#tbTimeDesired').val() || '--:--', coment: comment, reason: parseInt(StaffTimerValue('selReason') || '0', 10),
        logout: logout, eventId: StaffTimerValue('selEvent') || (login ? '-1' : ''), schemaId: StaffTimerValue('selSchema') || '', dateLogout: $('#datepicker_staff').val() || ''
    };
    if (login) { args.forgotToLogInDesired = $('#tbForgotIn').val() || ''; args.forgotToLogOutDesired = $('#tbForgotOut').val() || ''; }
    PageMethod('/Ajax/StaffTimerLoginExtended.aspx/' + (login ? 'LoginStaffTimerEventExtended' : 'LogoutStaffTimerEventExtended'), args, function (d) {
        if (d.indexOf('ok') != 0) { alert(d); return; }
        if (d != 'ok') alert(d);
        StaffTimerDone(logout);
    });
    return false;
}

// In the dialog: closes without stamping (and signs out when logout).
function StaffTimerQuit(logout) {
    PageMethod('/Ajax/StaffTimerLoginExtended.aspx/LogoutStaffTimerQuit', { logout: logout }, function () { StaffTimerDone(logout); });
    return false;
}

function StaffTimerDone(logout) {
    if (logout) parent.location.href = '/';
    else parent.CloseDialog(true);
}
