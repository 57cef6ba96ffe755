<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffTimerLogOutUser.aspx.cs" Inherits="Ajax_StaffTimerLogOutUser" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function LogOutUser(pkId, timeOut, comment, ok, fail) { PageMethods.LogOutUser(pkId, timeOut, comment, ok, fail); }
</script>
</form>
</body>
</html>
