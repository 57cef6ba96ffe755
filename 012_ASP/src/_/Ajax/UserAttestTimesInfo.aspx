<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserAttestTimesInfo.ascx.cs" Inherits="Ajax_UserAttestTimesInfo" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="repUserHours" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Datum</th><th>Pass</th><th>Schema</th><th>Stämplat</th><th>Attest</th><th>Rast</th><th>Frånvaro</th><th>Attesterad av</th><th>Kommentar</th><th>Flex</th><th></th></tr></HeaderTemplate><ItemTemplate><tr id="<%# Eval("pkId") %>" class="<%# GetRowCss((tblEvent)Container.DataItem) + " " + GetAttestClass((tblEvent)Container.DataItem) + " " + GetMatchingTimesClass((tblEvent)Container.DataItem) %>" data-attested="<%# GetAttestedId((tblEvent)Container.DataItem) %>" data-stafftimerid="<%# GetStaffTimerIdFromEvent((tblEvent)Container.DataItem) %>" data-schemaid="<%# Eval("FkSchemaId") %>"><td><%# Eval("dateStart", "{0:ddd yyyy-MM-dd}") %></td><td><%# HttpUtility.HtmlEncode(GetEventDisplayName((tblEvent)Container.DataItem)) %> <%# HttpUtility.HtmlEncode(GetSchemaNameFromEvent((tblEvent)Container.DataItem)) %></td><td><span class="osTime"><%# GetSchemaDispStartTime((tblEvent)Container.DataItem) %></span>-<span class="oeTime"><%# GetSchemaDispEndTime((tblEvent)Container.DataItem) %></span></td><td><%# GetStaffTimeDispStartTime((tblEvent)Container.DataItem) %>-<%# GetStaffTimeDispEndTime((tblEvent)Container.DataItem) %></td><td><input type="text" class="tbStart" size="5" value="<%# GetStartTime((tblEvent)Container.DataItem) %>" />-<input type="text" class="tbEnd" size="5" value="<%# GetEndTime((tblEvent)Container.DataItem) %>" /></td><td><%# GetBreakTime((tblEvent)Container.DataItem) %> <input type="text" class="tbBreak" size="3" value="<%# GetBreakMinutes((string)Eval("pkId")) %>" /> min från <input type="text" class="tbBreakStart" size="5" value="<%# GetBreakStartTime((string)Eval("pkId")) %>" /></td><td><%# GetAbsenceStatus((tblEvent)Container.DataItem) %> <%# GetComment((tblEvent)Container.DataItem) %></td><td><%# GetAttesterName((tblEvent)Container.DataItem) %> <%# GetAttesterDate((tblEvent)Container.DataItem) %> <%# GetHistoryLink((tblEvent)Container.DataItem) %></td><td><input type="text" class="tbComment" /></td><td class="flex"><%# GetEventFlexTime((string)Eval("pkId")) %></td><td><a href="#" onclick="return AttestRow(this);">Attestera</a> <a href="#" onclick="return AdjustEvent(this, 'EventAdjustBreak', 'Rast');">Rast</a> <a href="#" onclick="return AdjustEvent(this, 'EventAdjustCustomer', 'Kund');">Kund</a></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<script type="text/javascript">
    // Attests one row through the page method AttestTimes; the row then carries the attestation's id and its flex.
    function AttestRow(a) {
        var tr = $(a).closest('tr'), v = function (c) { return tr.find('.' + c).val() || tr.find('.' + c).text() || ''; };
        var q = function (k) { return (new RegExp('[?&]' + k + '=([^&]*)').exec(location.search) || ['', ''])[1]; };
        var info = { eId: tr.attr('id'), sTime: v('tbStart'), eTime: v('tbEnd'), uId: q('id'), com: v('tbComment'), aId: tr.attr('data-attested'), osTime: v('osTime'), oeTime: v('oeTime'),
            schemaId: tr.attr('data-schemaid'), date: tr.find('td:first').text().split(' ').pop(), stafftimerId: tr.attr('data-stafftimerid'), breakMinutes: v('tbBreak'), breakStartTime: v('tbBreakStart') };
        PageMethod('/Ajax/UserAttestTimesInfo.aspx/AttestTimes', { eventInfo: info }, function (d) {
            var r = d && d[0] ? d[0] : d;
            if (!r || r.Msg) { alert(r ? r.Msg.replace(/<br>/g, '\n') : 'Attesteringen misslyckades.'); return; }
            tr.attr('data-attested', r.Id).addClass('attested');
            if (r.eventId) tr.attr('id', r.eventId);
            PageMethod('/Ajax/UserAttestTimesInfo.aspx/UpdateFlexTime', { eventId: tr.attr('id') }, function (f) { tr.find('.flex').text(f); });
        });
        return false;
    }
    // Opens the break or customer of the row's shift (~/Ajax/V2/EventAdjustBreak.aspx, EventAdjustCustomer.aspx) in a dialog of the screen behind.
    function AdjustEvent(a, page, title) {
        parent.OpenDialog('/Ajax/V2/' + page + '.aspx?eid=' + $(a).closest('tr').attr('id'), title, 420, 320);
        return false;
    }
    function LoadAttestedHistory(eventId) {
        parent.OpenDialog('/Ajax/V2/EventAttestHistory.aspx?eventid=' + eventId, 'Historik', 560, 320);
    }
</script>
</form>
</body>
</html>
