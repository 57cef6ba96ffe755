<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AttestTimes.aspx.cs" Inherits="Ajax_attest_AttestTimes" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function DeleteStaffTime(staffTimerId, ok, fail) { PageMethods.DeleteStaffTime(staffTimerId, ok, fail); }
function DeleteAttestedTime(eventId, ok, fail) { PageMethods.DeleteAttestedTime(eventId, ok, fail); }
</script>
</form>
</body>
</html>
