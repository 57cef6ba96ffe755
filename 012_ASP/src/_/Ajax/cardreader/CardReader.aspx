<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CardReader.aspx.cs" Inherits="Ajax_cardreader_CardReader" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function SignOut(ok, fail) { PageMethods.SignOut(ok, fail); }
function DummySignIn(rfidTag, ok, fail) { PageMethods.DummySignIn(rfidTag, ok, fail); }
</script>
</form>
</body>
</html>
