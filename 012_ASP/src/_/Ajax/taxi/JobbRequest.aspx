<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JobbRequest.aspx.cs" Inherits="Ajax_taxi_JobbRequest" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />

<script type="text/javascript">
function CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail) { PageMethods.CreateJobRequestEvent(date, eventTypeId, day, eventCount, ok, fail); }
function CheckForDoubleBookings(date, eventTypeId, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, ok, fail); }
function GetUnbookedEventForDay(date, ok, fail) { PageMethods.GetUnbookedEventForDay(date, ok, fail); }
</script>
</form>
</body>
</html>
