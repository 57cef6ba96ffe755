<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_JobbRequest.aspx.cs" Inherits="Ajax_V2_JobbRequest" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<p>Datum: <input type="date" id="tbDate" value="<%= TheDateWeWant.ToString("yyyy-MM-dd") %>" onchange="checkDoubleBookings()" />
Pass:
<asp:Repeater ID="repEventTypes" runat="server">
    <HeaderTemplate><select id="selEventType" onchange="checkDoubleBookings()"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>" <%# IsSelected((string)Eval("pkId")) %>><%# HttpUtility.HtmlEncode(Eval("DisplayDateLableAndName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
Antal: <input type="number" id="tbCount" value="1" min="1" max="50" style="width:4em" /></p>
<p>Skicka till:</p>
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<p><label><input type="checkbox" id="cbSendSms" checked="checked" /> SMS</label> <label><input type="checkbox" id="cbSendEmail" /> E-post</label>
   <label><input type="checkbox" id="cbQueue" /> Som kö (de som svarar ställs i kö)</label>
   Skicka om <select id="selSendTime"><option value="0">genast</option><option value="1">1 timme</option><option value="2">2 timmar</option><option value="4">4 timmar</option></select></p>
<input type="button" value="Skicka förfrågan" onclick="sendRequest()" />
<div id="divResult"></div>
<script type="text/javascript">
var eventId = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["eid"]) %>';
function show(text) { document.getElementById('divResult').innerHTML += text + '<br />'; }
function fail(e) { show(e.get_message ? e.get_message() : e); }
// staff who already work then, or lack the shift's competence, are marked and left out
function checkDoubleBookings() {
    $('.userSelectList .doubleBooked').remove();
    $('.cbUserToAdd').prop('disabled', false);
    CheckForDoubleBookings($('#tbDate').val(), $('#selEventType').val(), 0, function (list) {
        $.each(list || [], function (i, t) {
            $('.cbUserToAdd[value="' + t.Item1 + '"]').prop('checked', false).prop('disabled', true).parent().append('<span class="doubleBooked"> - ' + t.Item2 + '</span>');
        });
        $('.cbUserToAdd').first().change();
    }, fail);
}
// the open shift made (unless the dialog came from one), then the request with its code to each chosen user
function sendRequest() {
    var userIds = $('[id$=hfctrlUserSelectUserIds]').val().split(',').filter(function (id) { return id; });
    if (!userIds.length) { show('Välj vem förfrågan ska gå till.'); return; }
    var sms = $('#cbSendSms').prop('checked'), mail = $('#cbSendEmail').prop('checked'), queue = $('#cbQueue').prop('checked'), hours = parseInt($('#selSendTime').val());
    function send(id) {
        function done(r) { show(r == 'ok' ? 'Förfrågan är skickad.' : r); if (r == 'ok') setTimeout(function () { parent.CloseDialog(true); }, 1000); }
        if (queue) $.each(userIds, function (i, u) { SendJobRequest(u, id, hours, sms, mail, true, done, fail); });
        else SendJobRequestBulk(userIds, id, hours, sms, mail, done, fail);
    }
    if (eventId) { send(eventId); return; }
    CreateJobRequestEvent($('#tbDate').val(), $('#selEventType').val(), 0, parseInt($('#tbCount').val()) || 1, function (id) {
        if (!id || id.charAt(0) == '#') show('Passet kunde inte skapas.'); else send(id);
    }, fail);
}
function CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail) { PageMethods.CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail); }
function CheckForDoubleBookings(date, eventTypeId, day, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, day, ok, fail); }
function SendJobRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, requestQueue, ok, fail) { PageMethods.SendJobRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, requestQueue, ok, fail); }
function SendJobRequestBulk(userIds, eventId, timeToSendSms, sendSms, sendEmail, ok, fail) { PageMethods.SendJobRequestBulk(userIds, eventId, timeToSendSms, sendSms, sendEmail, ok, fail); }
</script>
</form>
<script type="text/javascript">$(checkDoubleBookings);</script>
</body>
</html>
