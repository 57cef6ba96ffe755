<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSendMsg.ascx.cs" Inherits="ctrl_Messages_CtrlSendMsg" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<div class="sendMsg" id="<%= ClientID %>" data-recipients="<%= ctrlUserList1.ClientID %>_hfctrlUserSelectUserIds" data-replyid="<%= HttpUtility.HtmlAttributeEncode(ReplyId) %>">
    <h3><%= ShowRecipents ? "Nytt meddelande" : "Svara" %></h3>
    <div id="divRecipents" runat="server">
        Mottagare<br />
        <uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
        <button type="button" onclick="ctrlSendMsgAdd('<%= ClientID %>', '<%= CtrlUserComboBox1.ClientID %>_select')">Lägg till</button>
        <uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
    </div>
    <p>Ämne<br /><input type="text" class="msgSubject" size="50" /></p>
    <p><textarea class="msgBody" rows="6" cols="60"></textarea></p>
    <label><input type="checkbox" class="msgSms" <%= PreventSms() %> /> Skicka som sms</label>
    <label><input type="checkbox" class="msgEmail" /> Skicka som e-post</label>
    <div id="divSendAsAjax" runat="server" visible="false"><button type="button" onclick="ctrlSendMsgSend('<%= ClientID %>', true)">Skicka</button></div>
    <div id="divSendRegular" runat="server"><button type="button" onclick="ctrlSendMsgSend('<%= ClientID %>', false)">Skicka</button></div>
    <span class="msgStatus"></span>
</div>
<script type="text/javascript">
    // Adds the user chosen in the combo box to the recipients (the list's hidden field of user ids) and ticks him in the list.
    function ctrlSendMsgAdd(id, selectId) {
        var hf = $('#' + $('#' + id).data('recipients')), userId = $('#' + selectId).val(), ids = hf.val() ? hf.val().split(',') : [];
        if (!userId) return;
        if ($.inArray(userId, ids) < 0) ids.push(userId);
        hf.val(ids.join(','));
        $('#' + id).find('input:checkbox[value="' + userId + '"]').prop('checked', true);
    }

    // Sends the message by the send dialog's page method; in a dialog it then closes, on a page the page is loaded anew.
    function ctrlSendMsgSend(id, inDialog) {
        var d = $('#' + id), ids = $.grep(($('#' + d.data('recipients')).val() || '').split(','), function (x) { return x != ''; });
        PageMethod('/Ajax/SendMessage.aspx/SendMail', {
            recipents: ids, replyId: d.data('replyid') || null, subject: d.find('.msgSubject').val(), body: d.find('.msgBody').val(),
            cbSendSms: d.find('.msgSms').is(':checked') ? 'on' : '', cbSendEmail: d.find('.msgEmail').is(':checked') ? 'on' : ''
        }, function (sent) {
            if (!sent) d.find('.msgStatus').text('Välj minst en mottagare.');
            else if (inDialog) parent.CloseDialog();
            else location.href = location.href;
        });
    }
</script>
