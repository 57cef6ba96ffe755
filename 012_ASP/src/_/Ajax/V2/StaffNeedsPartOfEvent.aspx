<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_StaffNeedsPartOfEvent.aspx.cs" Inherits="Ajax_V2_StaffNeedsPartOfEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_inner_ctrlTimePicker ID="tpNewEventEndTime" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="tpNewEventStartTime" runat="server" />
<script type="text/javascript">
function CalculateTotalHours(orgEvMinutes, newEvStart, newEvEnd, orgEvStart, orgEvEnd, ok, fail) { PageMethods.CalculateTotalHours(orgEvMinutes, newEvStart, newEvEnd, orgEvStart, orgEvEnd, ok, fail); }
</script>
</form>
</body>
</html>
