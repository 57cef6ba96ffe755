<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventRepeater.aspx.cs" Inherits="Ajax_V2_EventRepeater" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualRepeatEvent" Src="~/ctrl/manual/ctrlManualRepeatEvent.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Återkommande pass</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p>Upprepa passet från <input type="date" id="repeatStart" value="<%= startDate %>" /> till <input type="date" id="repeatEnd" /> eller <input type="number" id="repeatTimes" min="1" style="width:4em" /> veckor</p>
<p>Dagar: <% string[] dayNames = { "Sön", "Mån", "Tis", "Ons", "Tor", "Fre", "Lör" }; foreach (int d in new[] { 1, 2, 3, 4, 5, 6, 0 }) { %><label><input type="checkbox" class="repeatDay" value="<%= d %>" /> <%= dayNames[d] %></label> <% } %></p>
<p>Var <select id="repeatInterval"><option value="1">vecka</option><option value="2">annan vecka</option><option value="3">tredje vecka</option><option value="4">fjärde vecka</option></select></p>
<div id="repeatStatus" class="statusMsg"></div>
<button type="button" onclick="RepeatEvent()">Skapa pass</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<uc:ctrl_manual_ctrlManualRepeatEvent ID="ucctrlManualRepeatEvent" runat="server" />
<script type="text/javascript">
    function RepeatEvent() {
        var days = [false, false, false, false, false, false, false];
        $('.repeatDay:checked').each(function () { days[this.value] = true; });
        $('#repeatStatus').text('Skapar pass...');
        PageMethod('/MethodProxy/Schema2.aspx/CreateRepeatingEvent', { startDate: $('#repeatStart').val(), endDate: $('#repeatEnd').val(), days: days,
            eventId: '<%= currentEventId %>', interval: $('#repeatInterval').val(), repeatTimes: $('#repeatTimes').val() }, function (r) {
            if (r.status != 'ok') { $('#repeatStatus').html('<span class="error">' + r.status + '</span>'); return; }
            var left = [], kinds = { DoubleBooked: 'dubbelbokning', Overstaffed: 'inget behov', HoursLimited: 'för många timmar', Competence: 'saknar kompetens' };
            for (var k in kinds) $.each(r[k], function () { left.push(this.date + ' ' + this.user + ' ' + this.desc + ' (' + kinds[k] + ')'); });
            if (!left.length) parent.CloseDialog(true);
            else $('#repeatStatus').html('<span class="error">Dessa pass skapades inte:<br/>' + left.join('<br/>') + '</span><br/><button type="button" onclick="parent.CloseDialog(true)">Stäng</button>');
        });
    }
</script>
</form>
</body>
</html>
