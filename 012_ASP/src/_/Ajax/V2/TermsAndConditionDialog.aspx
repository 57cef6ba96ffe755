<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax-V2-termsandconditiondialog.aspx.cs" Inherits="Ajax_V2_TermsAndConditionDialog" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function AcceptTermsAndCondition(ok, fail) { PageMethods.AcceptTermsAndCondition(ok, fail); }
</script>
</form>
</body>
</html>
