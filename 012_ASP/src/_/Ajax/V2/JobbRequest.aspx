<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_JobbRequest.aspx.cs" Inherits="Ajax_V2_JobbRequest" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<asp:Repeater ID="repEventTypes" runat="server">
    <HeaderTemplate><select id="selEventType"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>" <%# IsSelected((string)Eval("pkId")) %>><%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<script type="text/javascript">
function CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail) { PageMethods.CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail); }
function CheckForDoubleBookings(date, eventTypeId, day, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, day, ok, fail); }
function SendJobRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, requestQueue, ok, fail) { PageMethods.SendJobRequest(userId, eventId, timeToSendSms, sendSms, sendEmail, requestQueue, ok, fail); }
function SendJobRequestBulk(userIds, eventId, timeToSendSms, sendSms, sendEmail, ok, fail) { PageMethods.SendJobRequestBulk(userIds, eventId, timeToSendSms, sendSms, sendEmail, ok, fail); }
</script>
</form>
</body>
</html>
