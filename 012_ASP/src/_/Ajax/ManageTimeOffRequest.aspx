<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManageTimeOffRequest.aspx.cs" Inherits="Ajax_ManageTimeOffRequest" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:PlaceHolder ID="phSwapEventByUser" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTimeOff" runat="server"></asp:PlaceHolder>

<script type="text/javascript">
function AllowSwapRequest(rCode, deny, ok, fail) { PageMethods.AllowSwapRequest(rCode, deny, ok, fail); }
function AllowTimeOffByRequest(rCode, allow, ok, fail) { PageMethods.AllowTimeOffByRequest(rCode, allow, ok, fail); }
</script>
</form>
</body>
</html>
