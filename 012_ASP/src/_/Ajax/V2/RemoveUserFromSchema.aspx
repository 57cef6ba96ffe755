<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_RemoveUserFromSchema.aspx.cs" Inherits="Ajax_V2_RemoveUserFromSchema" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<script type="text/javascript">
function RemoveUserFromSchema(userId, startDate, ok, fail) { PageMethods.RemoveUserFromSchema(userId, startDate, ok, fail); }
</script>
</form>
</body>
</html>
