<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchemaStats.aspx.cs" Inherits="Ajax_taxi_BookableItemSchemaStats" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function GetEventStatisticsForHighChartAsAjax(date, ok, fail) { PageMethods.GetEventStatisticsForHighChartAsAjax(date, ok, fail); }
function GetEventChangeStatisticsForHighChartAsAjax(date, ok, fail) { PageMethods.GetEventChangeStatisticsForHighChartAsAjax(date, ok, fail); }
</script>
</form>
</body>
</html>
