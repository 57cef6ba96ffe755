<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_SendMessage.aspx.cs" Inherits="Ajax_SendMessage" %>
<%@ Register TagPrefix="uc" TagName="ctrl_Messages_CtrlSendMsg" Src="~/ctrl/Messages/CtrlSendMsg.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_Messages_CtrlSendMsg ID="CtrlSendMsg1" runat="server" />
<script type="text/javascript">
function SendMail(recipents, replyId, subject, body, cbSendSms, cbSendEmail, ok, fail) { PageMethods.SendMail(recipents, replyId, subject, body, cbSendSms, cbSendEmail, ok, fail); }
</script>
</form>
</body>
</html>
