<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventUserRepeater.aspx.cs" Inherits="Ajax_V2_EventUserRepeater" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualRepeatUser" Src="~/ctrl/manual/ctrlManualRepeatUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Kopiera veckan</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<% if (singleUserId == "") { %><uc:ctrl_user_ctrlUserSelectList ID="ucctrlUserSelectList" runat="server" /><% } %>
<p>Kopiera passen från <input type="date" id="periodStart" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString["start"]) %>" /> till <input type="date" id="periodEnd" /></p>
<p>till perioden från <input type="date" id="copyStart" /> till <input type="date" id="copyEnd" /> eller <input type="number" id="repeatTimes" min="1" value="1" style="width:4em" /> gånger</p>
<div id="repeatStatus" class="statusMsg"></div>
<button type="button" onclick="RepeatUser()">Kopiera</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<uc:ctrl_manual_ctrlManualRepeatUser ID="ucctrlManualRepeatUser" runat="server" />
<script type="text/javascript">
    function addDays(iso, days) { var p = iso.split('-'), d = new Date(Date.UTC(p[0], p[1] - 1, p[2])); d.setUTCDate(d.getUTCDate() + days); return d.toISOString().substr(0, 10); }
    if ($('#periodStart').val()) { $('#periodEnd').val(addDays($('#periodStart').val(), 6)); $('#copyStart').val(addDays($('#periodStart').val(), 7)); }

    function RepeatUser() {
        var users = '<%= singleUserId %>' ? ['<%= singleUserId %>'] : $('[id$=hfctrlUserSelectUserIds]').val().split(',');
        $('#repeatStatus').text('Kopierar...');
        PageMethod('/MethodProxy/Schema2.aspx/CreateRepeatingEventForMultipleUsers', { periodStartDate: $('#periodStart').val(), periodEndDate: $('#periodEnd').val(),
            startDate: $('#copyStart').val(), endDate: $('#copyEnd').val(), userIds: users, repeatTimes: $('#repeatTimes').val() }, function (r) {
            if (r.status != 'ok') { $('#repeatStatus').html('<span class="error">' + r.status + '</span>'); return; }
            var left = [], kinds = { DoubleBooked: 'dubbelbokning', Overstaffed: 'inget behov', HoursLimited: 'för många timmar', Competence: 'saknar kompetens' };
            for (var k in kinds) $.each(r[k], function () { left.push(this.date + ' ' + this.user + ' ' + this.desc + ' (' + kinds[k] + ')'); });
            if (!left.length) parent.CloseDialog(true);
            else $('#repeatStatus').html('<span class="error">Dessa pass kopierades inte:<br/>' + left.join('<br/>') + '</span><br/><button type="button" onclick="parent.CloseDialog(true)">Stäng</button>');
        });
    }
</script>
</form>
</body>
</html>
