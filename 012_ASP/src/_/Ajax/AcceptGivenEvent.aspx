<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_AcceptGivenEvent.aspx.cs" Inherits="Ajax_AcceptGivenEvent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ta emot pass</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<p>Vill du ta emot passet?</p>
<input type="button" value="Ja, ta passet" onclick="AcceptGivenEvent('<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["rCode"]) %>', showResult, showResult);" />
<div id="divResult"></div>
<script type="text/javascript">
function showResult(result) { document.getElementById('divResult').innerHTML = result && result.get_message ? result.get_message() : (result || []).join('<br />'); }
function AcceptGivenEvent(rCode, ok, fail) { PageMethods.AcceptGivenEvent(rCode, ok, fail); }
</script>
</form>
</body>
</html>
