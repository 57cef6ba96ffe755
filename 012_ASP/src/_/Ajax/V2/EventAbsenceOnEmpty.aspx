<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventAbsenceOnEmpty.aspx.cs" Inherits="Ajax_V2_EventAbsenceOnEmpty" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<p>Frånvaro den <%= HttpUtility.HtmlEncode(Request.QueryString["d"]) %>:
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <HeaderTemplate><select id="selAbsence" name="selAbsence"><%# GetFirstOption() %></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("absenceName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater></p>
<div id="divAbsence" runat="server"><p>Från <uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceEndTime" runat="server" /></p></div>
<input type="button" value="Spara" onclick="saveAbsence()" />
<div id="divResult"></div>
</form>
<script type="text/javascript">
    // a day without a shift: an absence shift made on it for the user
    function saveAbsence() {
        var dataObj = {
            eventId: '', hfHadOriginEvent: '<%= hadOriginEvent %>', selAbsence: $('#selAbsence').val(), selAbsenceType: '1', hfAbsenceName: $('#selAbsence option:selected').text(), dp_dpStart: '', dp_dpStop: '',
            tpAbsenceStartTime_hf: $('#tpAbsenceStartTime_hf').val(), tpAbsenceEndTime_hf: $('#tpAbsenceEndTime_hf').val(),
            hbCurrentUserDate: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["d"]) %>', hbCurrentUserId: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["uid"]) %>',
            hfEventTypeTimeEnd: $('#tpAbsenceEndTime_hf').val(), hfEventTypeTimeStart: $('#tpAbsenceStartTime_hf').val(), hfEventBreakInMinutes: '<%= EventBreakInMinutes %>',
            cbCreateNeedFromAbsence: 'false', cbDeleteOriginalNeed: 'false', hfCreateNewAbsenceEvents: '', hfCreateNewAbsenceEventsOnEmpty: ''
        };
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/CreateAbsenceEvent") %>', { dataObj: dataObj }, function (d) {
            if (d == 'ok') parent.CloseDialog(true); else $('#divResult').text(d);
        });
    }
</script>
</body>
</html>
