<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_StaffTimerEditItem.aspx.cs" Inherits="Ajax_StaffTimerEditItem" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function ChangeDateStaffTimerEventFromId(pkid, dateIn, dateOut, isNotValid, coment, ok, fail) { PageMethods.ChangeDateStaffTimerEventFromId(pkid, dateIn, dateOut, isNotValid, coment, ok, fail); }
</script>
</form>
</body>
</html>
