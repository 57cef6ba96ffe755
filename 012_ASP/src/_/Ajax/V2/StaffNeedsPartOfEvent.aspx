<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_StaffNeedsPartOfEvent.aspx.cs" Inherits="Ajax_V2_StaffNeedsPartOfEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<p>Passet: <%= EventTypeOrgTimeStart.Substring(0, 5) %>-<%= EventTypeOrgTimeEnd.Substring(0, 5) %><%= EventBreak != "" ? ", rast " + EventBreak : "" %></p>
<p style="display:<%= EventHasTimeclass %>">Passet har timklasser.</p>
<p>Gör om till behov från <uc:ctrl_inner_ctrlTimePicker ID="tpNewEventStartTime" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="tpNewEventEndTime" runat="server" /></p>
<input type="button" value="Spara" onclick="save()" />
<div id="divResult"></div>
<script type="text/javascript">
// the chosen part of the shift, if it lies within the shift, made a need of the schema
function save() {
    var start = document.getElementById('tpNewEventStartTime_hf').value, end = document.getElementById('tpNewEventEndTime_hf').value;
    function fail(e) { document.getElementById('divResult').innerHTML = e.get_message ? e.get_message() : e; }
    CalculateTotalHours('<%= EventTypeTimeUnitInt %>', start, end, '<%= EventTypeOrgTimeStart %>', '<%= EventTypeOrgTimeEnd %>', function (ok) {
        if (!ok) { fail('Tiden måste ligga inom passet.'); return; }
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/CreateNeedFromEvent") %>', { eventId: '<%= HttpUtility.JavaScriptStringEncode(eventId) %>', startTime: start, endTime: end },
            function (d) { if (d) parent.CloseDialog(true); else fail('Behovet kunde inte skapas.'); });
    }, fail);
}
function CalculateTotalHours(orgEvMinutes, newEvStart, newEvEnd, orgEvStart, orgEvEnd, ok, fail) { PageMethods.CalculateTotalHours(orgEvMinutes, newEvStart, newEvEnd, orgEvStart, orgEvEnd, ok, fail); }
</script>
</form>
</body>
</html>
