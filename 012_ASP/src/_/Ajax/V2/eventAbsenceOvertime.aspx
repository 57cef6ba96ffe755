<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_eventAbsenceOvertime.aspx.cs" Inherits="Ajax_V2_eventAbsenceOvertime" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<p>Sparad övertid: <%= GetAccumulatedOvertime() %> min.</p>
<p>Passet: <%= EventTypeTimeStart.Substring(0, 5) %>-<%= EventTypeTimeEnd.Substring(0, 5) %></p>
<p>Ledig från <uc:ctrl_inner_ctrlTimePicker ID="tpOvertimeAbsenceStartTime" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpOvertimeAbsenceEndTime" runat="server" /></p>
<p>Eller ta ut <input type="number" id="tbOvertime" min="0" step="15" style="width:5em" /> minuter <input type="button" value="Räkna ut sluttid" onclick="endTime()" /></p>
<input type="button" value="Spara" onclick="saveAbsence()" />
<div id="divResult"></div>
<script type="text/javascript">
var eventId = '<%= HttpUtility.JavaScriptStringEncode(eventId) %>';
function fail(e) { document.getElementById('divResult').innerHTML = e.get_message ? e.get_message() : e; }
function pad(n) { return ('0' + n).slice(-2); }
// the end of the leave from its start and the minutes taken out of the saved overtime
function endTime() {
    OvertimeEndTime(eventId, $('#tpOvertimeAbsenceStartTime_hf').val(), parseInt($('#tbOvertime').val()) || 0, function (r) {
        if (!r) { fail('Tiden kunde inte räknas ut.'); return; }
        var end = pad(r.extraHours) + ':' + pad(r.minutes);
        $('#tpOvertimeAbsenceEndTime_h').val(pad(r.extraHours)); $('#tpOvertimeAbsenceEndTime_m').val(pad(r.minutes)); $('#tpOvertimeAbsenceEndTime_hf').val(end);
    }, fail);
}
// the leave saved as the absence "Kompledig" (9) on the shift, from the chosen start to the chosen end
function saveAbsence() {
    var dataObj = {
        eventId: eventId, hfHadOriginEvent: '1', selAbsence: '9', selAbsenceType: '1', hfAbsenceName: 'Kompledig', dp_dpStart: '', dp_dpStop: '',
        tpAbsenceStartTime_hf: $('#tpOvertimeAbsenceStartTime_hf').val(), tpAbsenceEndTime_hf: $('#tpOvertimeAbsenceEndTime_hf').val(),
        hbCurrentUserDate: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["d"]) %>', hbCurrentUserId: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["uid"]) %>',
        hfEventTypeTimeEnd: '<%= EventTypeTimeEnd %>', hfEventTypeTimeStart: '<%= EventTypeTimeStart %>', hfEventBreakInMinutes: '<%= EventBreakInMinutes %>',
        cbCreateNeedFromAbsence: 'false', cbDeleteOriginalNeed: 'false', hfCreateNewAbsenceEvents: '', hfCreateNewAbsenceEventsOnEmpty: ''
    };
    PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/AddAbsence") %>', { dataObj: dataObj }, function (d) { if (d == 'ok') parent.CloseDialog(true); else fail(d); });
}
function OvertimeEndTime(eid, start, overtime, ok, fail) { PageMethods.OvertimeEndTime(eid, start, overtime, ok, fail); }
</script>
</form>
</body>
</html>
