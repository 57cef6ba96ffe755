<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CreateEventsFromWizard.aspx.cs" Inherits="Ajax_taxi_CreateEventsFromWizard" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server" />
<script type="text/javascript">
function CreateEvents(incomingObj, objectList, ok, fail) { PageMethods.CreateEvents(incomingObj, objectList, ok, fail); }
</script>
</form>
</body>
</html>
