<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventAbsence.aspx.cs" Inherits="Ajax_V2_EventAbsence" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<p>Frånvaro:
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <HeaderTemplate><select id="selAbsence" name="selAbsence"><%# GetFirstOption() %></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("absenceName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater></p>
<p style="display:<%= showAbsType %>">Omfattning: <select id="selAbsenceType"><option value="2">Hela passet</option><option value="1">Del av passet</option></select></p>
<div id="divAbsence" runat="server"><p>Från <uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceEndTime" runat="server" /></p></div>
<p style="display:<%= IsAdmin %>"><label><input type="checkbox" id="cbNeedFromAbsence" runat="server" /> Gör frånvaron till ett behov</label></p>
<p style="display:<%= FromNeed ? "block" : "none" %>"><label><input type="checkbox" id="cbDeleteOriginalNeed" runat="server" /> Ta bort behovet som passet kom från</label></p>
<p style="display:<%= EventHasTimeclass ? "block" : "none" %>">Passet har timklasser.</p>
<input type="button" value="Spara" onclick="saveAbsence()" />
<div id="divResult"></div>
</form>
<script type="text/javascript">
    $('#selAbsence').val('<%= cbAbsenceValue %>');
    $('#selAbsenceType').val('<%= isWholeEvent == 1 ? "2" : "1" %>');
    // the absence on the shift (or removed, "Ta bort frånvaro"); an employee's report is sent on to the schema's schedulers
    function saveAbsence() {
        var proxy = '<%= ResolveUrl("~/MethodProxy/Schema2.aspx/") %>';
        var dataObj = {
            eventId: '<%= HttpUtility.JavaScriptStringEncode(eventId) %>', hfHadOriginEvent: '<%= hadOriginEvent %>', selAbsence: $('#selAbsence').val(), selAbsenceType: $('#selAbsenceType').val(),
            hfAbsenceName: $('#selAbsence option:selected').text(), dp_dpStart: '', dp_dpStop: '', tpAbsenceStartTime_hf: $('#tpAbsenceStartTime_hf').val(), tpAbsenceEndTime_hf: $('#tpAbsenceEndTime_hf').val(),
            hbCurrentUserDate: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["d"]) %>', hbCurrentUserId: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["uid"]) %>',
            hfEventTypeTimeEnd: '<%= EventTypeTimeEnd %>', hfEventTypeTimeStart: '<%= EventTypeTimeStart %>', hfEventBreakInMinutes: '<%= EventBreakInMinutes %>',
            cbCreateNeedFromAbsence: String($('#cbNeedFromAbsence').prop('checked')), cbDeleteOriginalNeed: String($('#cbDeleteOriginalNeed').prop('checked')), hfCreateNewAbsenceEvents: '', hfCreateNewAbsenceEventsOnEmpty: ''
        };
        PageMethod(proxy + 'AddAbsence', { dataObj: dataObj }, function (d) {
            if (d != 'ok') { $('#divResult').text(d); return; }
            if ('<%= IsAdmin %>' == 'block') { parent.CloseDialog(true); return; }
            PageMethod(proxy + 'GetUsersToSendMessagesTo', { dataObj: dataObj }, function (m) { alert(m); parent.CloseDialog(true); });
        });
    }
</script>
</body>
</html>
