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

// In the dialog: the date of the time field from the year-month and the chosen day.
function updateDate() {
    $('#datepicker_staff').val($('#datepicker_staff_date1').text() + '-' + $('#datepicker_staff_date2').val());
}

// In the dialog: stamps in (login) or out with the dialog's fields; closes it, or signs out when logout.
function StaffTimerStamp(login, logout) {
    var f = $('#staffTimerForm'), comment = $('#tbComment').val() || '';
    if (f.data('commentrequired') == 'True' && comment == '') { alert('Du måste skriva en kommentar.'); return false; }
    updateDate();
    var args = {
        userid: f.data('userid'), timeDesired: $('#tbTimeDesired').val() || '--:--', coment: comment, reason: parseInt($('#selReason').val() || '0', 10),
        logout: logout, eventId: $('#selEvent').val() || (login ? '-1' : ''), schemaId: $('#selSchema').val() || '', dateLogout: $('#datepicker_staff').val() || ''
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
