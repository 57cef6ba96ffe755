<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaStaticWizard.ascx.cs" Inherits="ctrl_schema_ctrlSchemaStaticWizard" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_object_ctrlObjectSelectList" Src="~/ctrl/object/ctrlObjectSelectList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualTaxiWizard" Src="~/ctrl/manual/ctrlManualTaxiWizard.ascx" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<h3>Statiskt schema</h3>
<p>Från <input type="text" id="fromDate" runat="server" /> till <input type="text" id="toDate" runat="server" /></p>
<table id="tblWizardEvents">
    <tr><th>Start</th><th>Slut</th><th>Namn</th><th>Beskrivning</th></tr>
    <tr class="wizardEvent"><td><input type="text" class="eventStart" value="07:00" size="5" /></td><td><input type="text" class="eventEnd" value="15:00" size="5" /></td>
        <td><input type="text" class="eventName" /></td><td><input type="text" class="eventDescription" /></td></tr>
</table>
<p><a href="javascript:AddWizardRow();">Lägg till ett pass till</a></p>
<uc:ctrl_object_ctrlObjectSelectList ID="ctrlObjectSelectList1" runat="server" />
<p><button type="button" onclick="CreateWizardEvents()">Skapa pass</button> <span id="wizardStatus"></span></p>
<uc:ctrl_manual_ctrlManualTaxiWizard ID="ctrlManualTaxiWizard1" runat="server" />
<script type="text/javascript">
// The wizard: each row's shift every day of the period on each ticked vehicle of the chosen taxi schema
// (Ajax/taxi/CreateEventsFromWizard.aspx/CreateEvents).
$(function () {
    $('#<%= fromDate.ClientID %>').datepicker({ dateFormat: 'yy-mm-dd', minDate: new Date(<%= MilliTimeStamp("0", "-1") %>) });
    $('#<%= toDate.ClientID %>').datepicker({ dateFormat: 'yy-mm-dd', maxDate: new Date(<%= MilliTimeStamp("12") %>) });
});
function AddWizardRow() {
    var row = $('#tblWizardEvents .wizardEvent').last();
    row.clone().insertAfter(row).find('input').val('');
}
function CreateWizardEvents() {
    var from = $('#<%= fromDate.ClientID %>').val(), to = $('#<%= toDate.ClientID %>').val();
    var events = $('#tblWizardEvents .wizardEvent').map(function () {
        var r = $(this);
        return { EventStart: r.find('.eventStart').val(), EventEnd: r.find('.eventEnd').val(), EventName: r.find('.eventName').val(),
            EventDescription: r.find('.eventDescription').val(), FromDate: from, ToDate: to };
    }).get();
    var objects = $('.cbObjectToAdd:checked').map(function () { return { pkId: this.value }; }).get();
    if (!objects.length) { alert('Välj minst ett fordon.'); return; }
    $('#wizardStatus').text('Skapar pass...');
    PageMethod('/Ajax/taxi/CreateEventsFromWizard.aspx/CreateEvents', { incomingObj: events, objectList: objects }, function (answer) {
        $('#wizardStatus').text(answer == 'hej' ? 'Passen är skapade.' : answer);
    });
}
</script>
