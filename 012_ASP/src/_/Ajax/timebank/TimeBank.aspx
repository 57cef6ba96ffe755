<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TimeBank.ajax.aspx.cs" Inherits="Ajax_timebank_TimeBank" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />


<script type="text/javascript">
function UpdateUserTimebank(userId, date, timeToBank, ok, fail) { PageMethods.UpdateUserTimebank(userId, date, timeToBank, ok, fail); }
</script>
</form>
</body>
</html>
