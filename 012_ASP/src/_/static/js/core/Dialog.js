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
