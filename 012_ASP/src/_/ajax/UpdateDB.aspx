<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_UpdateDB.aspx.cs" Inherits="ajax_UpdateDB" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function AddCustomer(customerName, adress, zipCode, city, telephone, email, customerNr, ok, fail) { PageMethods.AddCustomer(customerName, adress, zipCode, city, telephone, email, customerNr, ok, fail); }
function AddProjectSimple(fkCustomerId, projectName, ok, fail) { PageMethods.AddProjectSimple(fkCustomerId, projectName, ok, fail); }
function AddProjectActivitySimple(fkProjectId, activityName, ok, fail) { PageMethods.AddProjectActivitySimple(fkProjectId, activityName, ok, fail); }
function AttestTimes(CPA, eventId, userId, startTime, endTime, eventDate, totalHours, ok, fail) { PageMethods.AttestTimes(CPA, eventId, userId, startTime, endTime, eventDate, totalHours, ok, fail); }
function DelWeekRow(obj, ok, fail) { PageMethods.DelWeekRow(obj, ok, fail); }
function DeleteWeekReportEvent(eventId, date, startTime, endTime, CPA, ok, fail) { PageMethods.DeleteWeekReportEvent(eventId, date, startTime, endTime, CPA, ok, fail); }
function AddWeekReportEvent(eventId, date, startTime, endTime, totalTime, CPA, ok, fail) { PageMethods.AddWeekReportEvent(eventId, date, startTime, endTime, totalTime, CPA, ok, fail); }
</script>
</form>
</body>
</html>
