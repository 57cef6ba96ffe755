<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookEvent.aspx.cs" Inherits="Ajax_BookEvent" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlDialogFrame" Src="~/ctrl/templates/CtrlDialogFrame.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame1" runat="server" />
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame2" runat="server" />
<uc:ctrl_templates_CtrlDialogFrame ID="CtrlDialogFrame3" runat="server" />
<script type="text/javascript">
function BookEventByRequest(rCode, ok, fail) { PageMethods.BookEventByRequest(rCode, ok, fail); }
function QueueEventByRequest(rCode, ok, fail) { PageMethods.QueueEventByRequest(rCode, ok, fail); }
</script>
</form>
</body>
</html>
