<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="taxiSchema.aspx.cs" Inherits="taxi_taxiSchema" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function SetUsersOnSchema(newUsers, ok, fail) { PageMethods.SetUsersOnSchema(newUsers, ok, fail); }
function CreateOrUpdateEvent(userId, date, row, eventId, timeStart, timeEnd, text, comment, color, breakInMin, breakStart, bgImage, saveAsTemplate, ok, fail) { PageMethods.CreateOrUpdateEvent(userId, date, row, eventId, timeStart, timeEnd, text, comment, color, breakInMin, breakStart, bgImage, saveAsTemplate, ok, fail); }
function SwapEvent(eventId, swapEventId, ok, fail) { PageMethods.SwapEvent(eventId, swapEventId, ok, fail); }
function ReplaceEvent(eventId, eventToRemoveId, ok, fail) { PageMethods.ReplaceEvent(eventId, eventToRemoveId, ok, fail); }
function MoveEvent(date, eventId, userId, isStaffNeeds, ok, fail) { PageMethods.MoveEvent(date, eventId, userId, isStaffNeeds, ok, fail); }
function DeleteEvent(pkid, ok, fail) { PageMethods.DeleteEvent(pkid, ok, fail); }
function AddEvents(date, eventTypeId, userId, row, ok, fail) { PageMethods.AddEvents(date, eventTypeId, userId, row, ok, fail); }
function GetEventsFromDate(startdate, days, ok, fail) { PageMethods.GetEventsFromDate(startdate, days, ok, fail); }
function AddAbsence(eventId, hfHadOriginEvent, selAbsence, selAbsenceType, hfAbsenceName, dp_dpStart, dp_dpStop, tpAbsenceStartTime_hf, tpAbsenceEndTime_hf, hbCurrentUserDate, hbCurrentUserId, hfEventTypeTimeEnd, hfEventTypeTimeStart, hfEventBreakInMinutes, ok, fail) { PageMethods.AddAbsence(eventId, hfHadOriginEvent, selAbsence, selAbsenceType, hfAbsenceName, dp_dpStart, dp_dpStop, tpAbsenceStartTime_hf, tpAbsenceEndTime_hf, hbCurrentUserDate, hbCurrentUserId, hfEventTypeTimeEnd, hfEventTypeTimeStart, hfEventBreakInMinutes, ok, fail); }
</script>
</form>
</body>
</html>
