<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_userChangeRequestDialog_v2.aspx.cs" Inherits="Ajax_userChangeRequestDialog_v2" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<h3><%= dialogTitle %></h3>
<asp:PlaceHolder ID="phSendUserChangeRequest" runat="server">
    <p>Anledning: <input type="text" id="tbMsg" maxlength="50" /></p>
    <input type="button" value="Skicka begäran" onclick="sendChangeRequest()" />
    <p>Vill du hellre byta passet mot en kollegas? <input type="button" value="Byt pass" onclick="startSwap()" /></p>
</asp:PlaceHolder>
<div id="divResult"></div>
</form>
<script type="text/javascript">
    var eventId = '<%= HttpUtility.JavaScriptStringEncode(eventId) %>';
    // the cancel request with its reason to the schema's owners
    function sendChangeRequest() {
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/SendUserChangeRequest") %>', { eventId: eventId, msgBody: $('#tbMsg').val() }, function (d) {
            if (d == 'ok') $('#divResult').text('Din begäran är skickad.'); else $('#divResult').text(d);
        });
    }
    // the shift kept for a swap: the colleague's shift is chosen next, with "Begär byte/avbokning" on it
    function startSwap() {
        PageMethod('<%= ResolveUrl("~/Ajax/userChangeRequestDialog_v2.aspx/StoreEventIdByUserRequest") %>', { eId: eventId }, function () {
            parent.OpenUserChangeRequest.swapEventId = eventId;
            $('#divResult').text('Välj nu passet du vill byta till och välj "Begär byte/avbokning" på det.');
        });
    }
</script>
</body>
</html>
