<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookEvent.aspx.cs" Inherits="Ajax_BookEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Boka pass</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server" DialogTitle="Boka pass" RedirectIfNotAuthenticated="false">
<ContentTemplate>
    <p>Vill du ta passet?</p>
    <input type="button" value="Ja, boka passet" onclick="BookEventByRequest(rCode, showResult, showResult);" />
</ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame2" runat="server" DialogTitle="Ställ dig i kö" RedirectIfNotAuthenticated="false">
<ContentTemplate>
    <p>Vill du ställa dig i kö till passet?</p>
    <input type="button" value="Ja, ställ mig i kö" onclick="QueueEventByRequest(rCode, showResult, showResult);" />
</ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame3" runat="server" DialogTitle="Passet finns inte" RedirectIfNotAuthenticated="false">
<ContentTemplate>
    <p>Förfrågan finns inte längre.</p>
</ContentTemplate>
</uc:ctrl_templates_CtrlDialogFrame>
<div id="divResult"></div>
<script type="text/javascript">
var rCode = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["rCode"]) %>';
function showResult(result) { document.getElementById('divResult').innerHTML = typeof result === 'string' ? result : result.get_message(); }
function BookEventByRequest(rCode, ok, fail) { PageMethods.BookEventByRequest(rCode, ok, fail); }
function QueueEventByRequest(rCode, ok, fail) { PageMethods.QueueEventByRequest(rCode, ok, fail); }
</script>
</form>
</body>
</html>
