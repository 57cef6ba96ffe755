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
