<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_GiveEvent.aspx.cs" Inherits="Ajax_V2_GiveEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<p>Ge bort passet den <%= Date %> till:</p>
<div id="divSchemaUsers"><uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" /></div>
<div id="divAllUsers" style="display:none"><uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox2" runat="server" /></div>
<p><label><input type="checkbox" id="cbShowAllUsers" onclick="showAllUsers(this.checked)" /> Visa all personal</label></p>
<p><label><input type="checkbox" id="cbSendSms" /> Skicka SMS</label> <label><input type="checkbox" id="cbSendEmail" /> Skicka e-post</label></p>
<input type="button" value="Ge bort passet" onclick="give()" />
<div id="divResult"></div>
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" Visible="false" /><uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList2" runat="server" Visible="false" />
<script type="text/javascript">
function showAllUsers(all) { document.getElementById('divSchemaUsers').style.display = all ? 'none' : ''; document.getElementById('divAllUsers').style.display = all ? '' : 'none'; }
// the request to the chosen colleague: an internal message with the link that accepts the shift
function give() {
    var userId = document.getElementById(document.getElementById('cbShowAllUsers').checked ? 'CtrlUserComboBox2_select' : 'CtrlUserComboBox1_select').value;
    SendGiveEventRequest(userId, '<%= HttpUtility.JavaScriptStringEncode(EventId) %>', 0, document.getElementById('cbSendSms').checked, document.getElementById('cbSendEmail').checked,
        function (r) { document.getElementById('divResult').innerHTML = r == 'ok' ? 'Förfrågan är skickad.' : r; }, function (e) { document.getElementById('divResult').innerHTML = e.get_message(); });
}
function CheckForDoubleBookings(date, eventTypeId, day, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, day, ok, fail); }
function SendGiveEventRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, ok, fail) { PageMethods.SendGiveEventRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, ok, fail); }
function MailAndLogGiveEventAccepted(eventGiverId, eventId, ok, fail) { PageMethods.MailAndLogGiveEventAccepted(eventGiverId, eventId, ok, fail); }
</script>
</form>
</body>
</html>
