<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_SendJobbRequest.aspx.cs" Inherits="Ajax_SendJobbRequest" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<p>Förfrågan veckan från <%= HttpUtility.HtmlEncode(Date) %>. Pass:
<asp:Repeater ID="repEventTypes" runat="server">
    <HeaderTemplate><select id="selEventType" onchange="checkDoubleBookings()"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
Antal: <input type="number" id="tbCount" value="1" min="1" max="50" style="width:4em" /></p>
<p>
<asp:Repeater ID="repWeekDays" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbWeekDay" value="<%# Eval("DayNumber") %>" onchange="checkDoubleBookings()" /><%# Eval("DayName") %></label></ItemTemplate>
</asp:Repeater>
</p>
<p>Upptagna:</p>
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<input type="button" value="Skapa förfrågan" onclick="create()" />
<div id="divResult"></div>
<script type="text/javascript">
var date = '<%= HttpUtility.JavaScriptStringEncode(Date) %>';
function fail(e) { document.getElementById('divResult').innerHTML = e.get_message ? e.get_message() : e; }
function days() { var d = []; $('[name=cbWeekDay]:checked').each(function () { d.push(parseInt(this.value)); }); return d; }
// staff already working on a chosen day are marked
function checkDoubleBookings() {
    $('.userSelectList .doubleBooked').remove();
    $.each(days(), function (i, day) {
        CheckForDoubleBookings(date, $('#selEventType').val(), day, function (list) {
            $.each(list || [], function (j, u) { $('.cbUserToAdd[value="' + u.UserId + '"]').parent().append('<span class="doubleBooked"> - ' + $('<div/>').text(u.Name).html() + '</span>'); });
        }, fail);
    });
}
// one open shift (a job request) per chosen day, on the schema's request row
function create() {
    var left = days().length;
    if (!left) { fail('Välj minst en dag.'); return; }
    $.each(days(), function (i, day) {
        CreateJobRequestEvent(date, $('#selEventType').val(), day, parseInt($('#tbCount').val()) || 1, function (id) {
            if (!id || id.charAt(0) == '#') fail('Förfrågan kunde inte skapas.'); else if (--left == 0) parent.CloseDialog(true);
        }, fail);
    });
}
function CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail) { PageMethods.CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail); }
function CheckForDoubleBookings(date, eventTypeId, day, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, day, ok, fail); }
</script>
</form>
</body>
</html>
