<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_DeleteAllEvents.aspx.cs" Inherits="Ajax_V2_DeleteAllEvents" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlEventSelectList" Src="~/ctrl/schema/ctrlEventSelectList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<uc:ctrl_user_ctrlUserSelectList ID="ucctrlUserSelectList" runat="server" />
<uc:ctrl_schema_ctrlEventSelectList ID="ucctrlEventSelectList" runat="server" />
<script type="text/javascript">
function LoadEvents(startDate, endDate, ok, fail) { PageMethods.LoadEvents(startDate, endDate, ok, fail); }
</script>
</form>
</body>
</html>
