<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inner_EventAdjustCustomer.aspx.cs" Inherits="Ajax_V2_EventAdjustCustomer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:PlaceHolder ID="phEventExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoEvent" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phOptionRemove" runat="server"></asp:PlaceHolder>

<script type="text/javascript">
function UpdateCustomerFK(eventId, AccountableId, ok, fail) { PageMethods.UpdateCustomerFK(eventId, AccountableId, ok, fail); }
</script>
</form>
</body>
</html>
