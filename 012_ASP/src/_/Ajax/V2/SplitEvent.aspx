<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_SplitEvent.aspx.cs" Inherits="Ajax_V2_SplitEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Dela pass</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p>Passet: <uc:ctrl_inner_ctrlTimePicker ID="tpEventStartTime" runat="server" Disabled="disabled" /> - <uc:ctrl_inner_ctrlTimePicker ID="tpEventEndTime" runat="server" Disabled="disabled" />
    <% if (EventBreak != "") { %>Rast: <%= EventBreak %><% } %></p>
<p style="display:<%= EventHasTimeclass %>">Passet har timklasser; de följer med det första passet.</p>
<table>
    <tr><td>Första passet slutar</td><td><uc:ctrl_inner_ctrlTimePicker ID="tpFirstEventEndTime" runat="server" /></td></tr>
    <tr><td>Andra passet börjar</td><td><uc:ctrl_inner_ctrlTimePicker ID="tpSecondEventStartTime" runat="server" /></td></tr>
</table>
<p><label><input type="checkbox" id="cbCreateStaffNeed" /> Gör tiden mellan passen till ett behov</label></p>
<div id="splitStatus" class="statusMsg"></div>
<button type="button" onclick="SplitEvent()">Dela pass</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<script type="text/javascript">
    function SplitEvent() {
        $('#splitStatus').text('Delar...');
        PageMethod('/MethodProxy/Schema2.aspx/SplitEvent', { eventId: '<%= EventId %>', firstEventEndTime: $('#tpFirstEventEndTime_hf').val(), secondEventStartTime: $('#tpSecondEventStartTime_hf').val(),
            createStaffNeed: String($('#cbCreateStaffNeed').is(':checked')), firstEventToNeedsString: 'false', secondEventToNeedsString: 'false' }, function (r) {
            if (r.ReturnValue >= 0) parent.CloseDialog(true);
            else $('#splitStatus').html('<span class="error">' + r.Message + '</span>');
        });
    }
</script>
</form>
</body>
</html>
