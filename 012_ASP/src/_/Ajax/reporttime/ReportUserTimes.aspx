<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReportUserTimes.aspx.cs" Inherits="Ajax_reporttime_ReportUserTimes" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function SaveUserReportedTime(staffTimerId, eventId, date, timeIn, timeOut, schemaId, commentIn, commentOut, timebreakinmin, ok, fail) { PageMethods.SaveUserReportedTime(staffTimerId, eventId, date, timeIn, timeOut, schemaId, commentIn, commentOut, timebreakinmin, ok, fail); }
</script>
</form>
</body>
</html>
