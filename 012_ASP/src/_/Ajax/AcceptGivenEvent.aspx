<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_AcceptGivenEvent.aspx.cs" Inherits="Ajax_AcceptGivenEvent" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function AcceptGivenEvent(rCode, ok, fail) { PageMethods.AcceptGivenEvent(rCode, ok, fail); }
</script>
</form>
</body>
</html>
