<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_GiveEvent.aspx.cs" Inherits="Ajax_V2_GiveEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox2" runat="server" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList2" runat="server" />
<script type="text/javascript">
function CheckForDoubleBookings(date, eventTypeId, day, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, day, ok, fail); }
function SendGiveEventRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, ok, fail) { PageMethods.SendGiveEventRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, ok, fail); }
function MailAndLogGiveEventAccepted(eventGiverId, eventId, ok, fail) { PageMethods.MailAndLogGiveEventAccepted(eventGiverId, eventId, ok, fail); }
</script>
</form>
</body>
</html>
