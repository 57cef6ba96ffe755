<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_EventEditor.aspx.cs" Inherits="Ajax_V2_EventEditor" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<%@ Register TagPrefix="uc" TagName="ctrl_competence_ctrlCompetenceList" Src="~/ctrl/competence/ctrlCompetenceList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Redigera pass</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phNoExistingEvent" runat="server" Visible="false"><p>Passet finns inte längre. Ladda om schemat.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phExistingEvent" runat="server">
<% if (CEvent != null) { %>
<p><b><%= HttpUtility.HtmlEncode(CEvent.tblUsers == null ? "" : CEvent.tblUsers.FullName) %></b> <%= CEvent.dateStart.ToString("yyyy-MM-dd") %></p>
<table>
    <tr><td>Passtyp</td><td><input type="text" id="tbName" value="<%= TbName %>" /></td></tr>
    <tr><td>Kommentar</td><td><input type="text" id="tbAlias" value="<%= TbAlias %>" /></td></tr>
    <tr><td>Färg</td><td><input type="color" id="tbColor" value="#<%= TbColor %>" /></td></tr>
    <tr><td>Start</td><td><uc:ctrl_inner_ctrlTimePicker ID="timePickerStart" runat="server" /></td></tr>
    <tr><td>Slut</td><td><uc:ctrl_inner_ctrlTimePicker ID="timePickerEnd" runat="server" /></td></tr>
    <tr><td>Rast (min)</td><td><input type="number" id="tbBreakInMinutes" value="<%= TbBreakInMinutes %>" min="0" /> från <uc:ctrl_inner_ctrlTimePicker ID="tpBrakeStartTime" runat="server" /></td></tr>
<asp:PlaceHolder ID="phAccountable" runat="server">
    <tr><td>Kund/projekt</td><td><select id="hfAccountable"><option value="">- Ingen -</option><asp:PlaceHolder ID="phOptionRemove" runat="server"><option value="-99">- Ta bort kopplingen -</option></asp:PlaceHolder><%= GetCustomerList() %></select></td></tr>
</asp:PlaceHolder>
</table>
<asp:PlaceHolder ID="plcCustommerComments" runat="server" Visible="false"><p>Kundens kommentar: <%= HttpUtility.HtmlEncode(LblCustComments) %></p></asp:PlaceHolder>
<asp:Repeater ID="repEventClass" runat="server">
    <HeaderTemplate><p>Timklasser</p><table class="list"></HeaderTemplate><ItemTemplate><tr class="eventClassRow" data-id="<%# Eval("pkId") %>"><td><%# GetEventClassSelect(((tblEventClass)Container.DataItem).fkEventClassTypeId) %></td><td><input type="text" class="tb tpEventClassStart" value="<%# Eval("StartTime", "{0:hh\\:mm}") %>" /></td><td><input type="text" class="tb tpEventClassEnd" value="<%# Eval("EndTime", "{0:hh\\:mm}") %>" /></td><td><input type="text" class="tb tbFactor" value="<%# Factor((string)Eval("pkId"), (double)Eval("factor")) %>" /></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phRepeatingEventOptions" runat="server" Visible="false"><p><label><input type="checkbox" id="cbChangeUpcomingEvents" /> Ändra även kommande pass i rullningen</label></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phCompetenceTab" runat="server"><uc:ctrl_competence_ctrlCompetenceList ID="ctrlCompetenceList" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="phEditEventAdvanced" runat="server" Visible="false">
<p>Skapat <%= AdvEventInfo.EventCreateDate %> av <%= HttpUtility.HtmlEncode(AdvEventInfo.Creator) %>. <%= HttpUtility.HtmlEncode(AdvEventInfo.RepeatingEventType) %></p>
</asp:PlaceHolder>
<div id="eventEditorStatus" class="statusMsg"></div>
<p>
    <button type="button" id="btnSaveEvent" style="display:<%= CanSaveDisplay %>" onclick="SaveEvent()">Spara</button>
    <button type="button" onclick="parent.CloseDialog()">Avbryt</button>
</p>
<p>
    <a href="EventRepeater.aspx?e=<%= EventId %>">Återkommande pass</a> |
    <a href="MoveEventToSchema.aspx?eid=<%= EventId %>&amp;uid=<%= CEvent.FkUserId %>">Flytta till annat schema</a> |
    <a href="../EventInfo.aspx?e=<%= EventId %>">Passinfo</a> |
    <a href="EventLog.aspx?e=<%= EventId %>">Händelselogg</a> |
    <a href="EventAttestHistory.aspx?eventid=<%= EventId %>">Attesthistorik</a>
</p>
<script type="text/javascript">
    var eventUserId = '<%= CEvent.FkUserId %>', eventDate = '<%= CEvent.dateStart.ToString("yyyy-MM-dd") %>', eventId = '<%= EventId %>';
    $('#hfAccountable').val('<%= AccountableId %>');
    if (<%= NoEditBool %>) $('#btnSaveEvent').hide().after('Passet har frånvaro och kan inte ändras.');

    function SaveEvent() {
        var rows = [];
        $('.eventClassRow').each(function () {
            var r = $(this), type = r.find('.selEventClass').val();
            if (type && type != '-1')
                rows.push({ fkEventClassType: type, startTime: r.find('.tpEventClassStart').val(), endTime: r.find('.tpEventClassEnd').val(), factor: r.find('.tbFactor').val(), exportClassDespiteAbsence: 'false' });
        });
        var breakInMin = parseInt($('#tbBreakInMinutes').val(), 10) || 0;
        var eventInfo = {
            userId: eventUserId, date: eventDate, eventId: eventId, text: $('#tbName').val(), comment: $('#tbAlias').val(), color: $('#tbColor').val(),
            timeStart: $('#timePickerStart_hf').val(), timeEnd: $('#timePickerEnd_hf').val(), breakInMin: breakInMin, breakStart: breakInMin > 0 ? $('#tpBrakeStartTime_hf').val() : '',
            bgImage: '<%= SelBgImage %>', saveAsTemplate: '', saveTemplateOnAllSchema: '', hfAccountable: $('#hfAccountable').val() || '',
            changeUpcomingEvents: $('#cbChangeUpcomingEvents').is(':checked'), eventClass: { rows: rows }, eventTypeClassficationId: 0, CompetenceIds: ''
        };
        $('#eventEditorStatus').text('Sparar...');
        PageMethod('/MethodProxy/Schema2.aspx/CreateOrUpdateEvent', { eventInfo: eventInfo }, function (r) {
            if (r && r.indexOf('ok') == 0) parent.CloseDialog(true);
            else $('#eventEditorStatus').html('<span class="error">' + (r || 'Passet kunde inte sparas.') + '</span>');
        });
    }
</script>
<% } %>
</asp:PlaceHolder>
</form>
</body>
</html>
