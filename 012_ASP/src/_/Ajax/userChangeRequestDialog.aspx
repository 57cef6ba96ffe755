<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userChangeRequestDialog.aspx.cs" Inherits="Ajax_userChangeRequestDialog" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<h3><%= dialogTitle %></h3>
<asp:PlaceHolder ID="phSendUserChangeRequest" runat="server">
    <p>Anledning: <input type="text" id="tbMsg" maxlength="50" /></p>
    <input type="button" value="Skicka begäran" onclick="sendChangeRequest()" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phSendUserSwapEventRequest" runat="server">
    <p>Vill du byta ditt pass mot detta pass? Förfrågan går till schemaläggaren.</p>
    <p>Anledning: <input type="text" id="tbSwapMsg" maxlength="50" /></p>
    <input type="button" value="Skicka förfrågan om byte" onclick="sendSwapRequest()" />
</asp:PlaceHolder>
<div id="divResult"></div>
</form>
<script type="text/javascript">
    var eventId = '<%= HttpUtility.JavaScriptStringEncode(eventId) %>';
    function sendChangeRequest() {
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/SendUserChangeRequest") %>', { eventId: eventId, msgBody: $('#tbMsg').val() }, function (d) {
            if (d == 'ok') $('#divResult').text('Din begäran är skickad.'); else $('#divResult').text(d);
        });
    }
    // the kept shift (the session's RequestSwapEventId) swapped with this one, asked of the schemas' owners
    function sendSwapRequest() {
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/SendUserSwapEvent") %>', { eventId: '<%= HttpUtility.JavaScriptStringEncode(IxbeDex.CurrentUser.RequestSwapEventId) %>', swapEventId: eventId, msgBody: $('#tbSwapMsg').val() }, function (d) {
            if (d == 'ok') { parent.OpenUserChangeRequest.swapEventId = ''; $('#divResult').text('Din förfrågan är skickad.'); } else $('#divResult').text(d);
        });
    }
</script>
</body>
</html>
