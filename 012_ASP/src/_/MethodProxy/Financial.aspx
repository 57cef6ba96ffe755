<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MethodProxy_Financial.aspx.cs" Inherits="MethodProxy_Financial" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function GetRuleCostForCurrentDay(date, ok, fail) { PageMethods.GetRuleCostForCurrentDay(date, ok, fail); }
function GetNewRuleCostForPeriod(startDate, days, ok, fail) { PageMethods.GetNewRuleCostForPeriod(startDate, days, ok, fail); }
function GetRuleCostForPeriod(startDate, days, ok, fail) { PageMethods.GetRuleCostForPeriod(startDate, days, ok, fail); }
function GetHoursForSchema(startDate, days, schemaId, ok, fail) { PageMethods.GetHoursForSchema(startDate, days, schemaId, ok, fail); }
function GetHoursForTaxiSchema(startDate, days, schemaId, ok, fail) { PageMethods.GetHoursForTaxiSchema(startDate, days, schemaId, ok, fail); }
function GetAckHoursForSchema(startDate, days, schemaId, ok, fail) { PageMethods.GetAckHoursForSchema(startDate, days, schemaId, ok, fail); }
function GetAckHoursForSchema2(startDate, days, schemaId, ok, fail) { PageMethods.GetAckHoursForSchema2(startDate, days, schemaId, ok, fail); }
</script>
</form>
</body>
</html>
