<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_Absence.aspx.cs" Inherits="Ajax_Absence" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame" runat="server">
<ContentTemplate>
<p>Frånvaro:
<asp:Repeater ID="repAbsenceTypes" runat="server">
    <HeaderTemplate><select id="selAbsence" name="selAbsence"><%# GetFirstOption() %></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("absenceName")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater></p>
<p>Omfattning: <select id="selAbsenceType"><%= GetAbsenceType() %></select> från <uc:ctrl_inner_ctrlTimePicker ID="tpAbsenceStartTime" runat="server" /></p>
<input type="button" value="Spara" onclick="saveAbsence()" />
<div id="divResult"></div>
</ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
</form>
<script type="text/javascript">
    $('#selAbsence').val('<%= cbAbsenceValue %>');
    // the absence on the shift, from the chosen time to the shift's end (or the whole shift)
    function saveAbsence() {
        var dataObj = {
            eventId: '<%= HttpUtility.JavaScriptStringEncode(eventId) %>', hfHadOriginEvent: '<%= hadOriginEvent %>', selAbsence: $('#selAbsence').val(), selAbsenceType: $('#selAbsenceType').val(),
            hfAbsenceName: $('#selAbsence option:selected').text(), dp_dpStart: '', dp_dpStop: '', tpAbsenceStartTime_hf: $('[name=tpAbsenceStartTime_hf]').val(), tpAbsenceEndTime_hf: '<%= EventTypeTimeEnd %>'.substring(0, 5),
            hbCurrentUserDate: '', hbCurrentUserId: '', hfEventTypeTimeEnd: '<%= EventTypeTimeEnd %>', hfEventTypeTimeStart: '<%= EventTypeTimeStart %>', hfEventBreakInMinutes: '<%= EventBreakInMinutes %>',
            cbCreateNeedFromAbsence: 'false', cbDeleteOriginalNeed: 'false', hfCreateNewAbsenceEvents: '', hfCreateNewAbsenceEventsOnEmpty: ''
        };
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/AddAbsence") %>', { dataObj: dataObj }, function (d) { if (d == 'ok') parent.CloseDialog(true); else $('#divResult').text(d); });
    }
</script>
</body>
</html>
