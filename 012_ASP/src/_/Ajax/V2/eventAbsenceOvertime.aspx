<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_eventAbsenceOvertime.aspx.cs" Inherits="Ajax_V2_eventAbsenceOvertime" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_inner_ctrlTimePicker ID="tpOvertimeAbsenceStartTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpOvertimeAbsenceEndTime" runat="server" />
<script type="text/javascript">
function OvertimeEndTime(eid, start, overtime, ok, fail) { PageMethods.OvertimeEndTime(eid, start, overtime, ok, fail); }
</script>
</form>
</body>
</html>
