<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_SendJobbRequest.aspx.cs" Inherits="Ajax_SendJobbRequest" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<asp:Repeater ID="repEventTypes" runat="server">
    <HeaderTemplate><select id="selEventType"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("DisplayDateLable")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repWeekDays" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbWeekDay" value="<%# Eval("DayNumber") %>" /><%# Eval("DayName") %></label></ItemTemplate>
</asp:Repeater>
<script type="text/javascript">
function CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail) { PageMethods.CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail); }
function CheckForDoubleBookings(date, eventTypeId, day, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, day, ok, fail); }
</script>
</form>
</body>
</html>
