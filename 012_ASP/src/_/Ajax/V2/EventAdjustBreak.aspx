<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inner_EventAdjustBreak.aspx.cs" Inherits="Ajax_V2_EventAdjustBreak" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:PlaceHolder ID="phEventExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoEvent" runat="server"></asp:PlaceHolder>
<uc:ctrl_inner_ctrlTimePicker ID="tpBrakeStartTime" runat="server" />

<script type="text/javascript">
function UpdateEventBreak(eventId, breakInMinutes, breakStartTime, ok, fail) { PageMethods.UpdateEventBreak(eventId, breakInMinutes, breakStartTime, ok, fail); }
</script>
</form>
</body>
</html>
