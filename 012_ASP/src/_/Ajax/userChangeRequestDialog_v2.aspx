<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_userChangeRequestDialog_v2.aspx.cs" Inherits="Ajax_userChangeRequestDialog_v2" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:PlaceHolder ID="phSendUserChangeRequest" runat="server"></asp:PlaceHolder>
<script type="text/javascript">
function StoreEventIdByUserRequest(eId, ok, fail) { PageMethods.StoreEventIdByUserRequest(eId, ok, fail); }
</script>
</form>
</body>
</html>
