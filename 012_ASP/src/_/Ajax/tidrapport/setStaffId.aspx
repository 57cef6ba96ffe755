<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="setStaffId.aspx.cs" Inherits="Ajax_tidrapport_setStaffId" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function SetCurrentUser(userId, ok, fail) { PageMethods.SetCurrentUser(userId, ok, fail); }
</script>
</form>
</body>
</html>
