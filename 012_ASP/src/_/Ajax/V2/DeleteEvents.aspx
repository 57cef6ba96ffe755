<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_DeleteEvents.aspx.cs" Inherits="Ajax_V2_DeleteEvents" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ta bort pass</title>
<script type="text/javascript" src="/static/js/js.aspx"></script>
<link rel="stylesheet" href="/static/css/css.aspx" />
</head>
<body>
<form id="form1" runat="server">
<p>Vill du ta bort passet?</p>
<p id="deleteSeries" style="display:none">Passet ingår i en rullning:
    <label><input type="radio" name="deleteOption" value="" checked="checked" /> bara detta pass</label>
    <label><input type="radio" name="deleteOption" value="1" /> detta och kommande pass</label>
    <label><input type="radio" name="deleteOption" value="0" /> alla pass i rullningen</label></p>
<div id="deleteStatus" class="statusMsg"></div>
<button type="button" onclick="DeleteEvent()">Ta bort</button>
<button type="button" onclick="parent.CloseDialog()">Avbryt</button>
<script type="text/javascript">
    var eventId = '<%= HttpUtility.JavaScriptStringEncode(EventId) %>';
    PageMethod('/MethodProxy/Schema2.aspx/CheckIfEventIsRepeating', { id: eventId }, function (r) { if (r) $('#deleteSeries').show(); });

    function DeleteEvent() {
        var option = $('input[name=deleteOption]:checked').val();
        var done = function (r) {
            if (r) parent.CloseDialog(true);
            else $('#deleteStatus').html('<span class="error">Passet kunde inte tas bort. Attesterade pass och pass med stämplad tid kan inte tas bort.</span>');
        };
        if (option) PageMethod('/MethodProxy/Schema2.aspx/DeleteAllEventsInSeries', { eventId: eventId, option: option }, done);
        else PageMethod('/MethodProxy/Schema2.aspx/DeleteEvent', { pkid: eventId }, done);
    }
</script>
</form>
</body>
</html>
