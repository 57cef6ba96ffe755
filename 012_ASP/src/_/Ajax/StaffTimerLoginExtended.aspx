<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffTimerLoginExtended.aspx.cs" Inherits="Ajax_StaffTimerLoginExtended" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<div id="divCommentField" runat="server"></div>
<asp:PlaceHolder ID="phNotLoggedIn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemas" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSelReason" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAbort" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAbortAndLogOut" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEvents" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLogOutStay" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLoggedIn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerEvent" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEvents" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repReason" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStation" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<div id="selNonScheduelledEvent" runat="server"></div>

<script type="text/javascript">
function LogoutStaffTimerQuit(logout, ok, fail) { PageMethods.LogoutStaffTimerQuit(logout, ok, fail); }
function LogoutStaffTimerEvent(userid, logout, ok, fail) { PageMethods.LogoutStaffTimerEvent(userid, logout, ok, fail); }
function LoginStaffTimerEvent(userid, logout, ok, fail) { PageMethods.LoginStaffTimerEvent(userid, logout, ok, fail); }
function LogoutStaffTimerEventExtended(userid, timeDesired, coment, reason, logout, eventId, schemaId, dateLogout, ok, fail) { PageMethods.LogoutStaffTimerEventExtended(userid, timeDesired, coment, reason, logout, eventId, schemaId, dateLogout, ok, fail); }
function LoginStaffTimerEventExtended(userid, timeDesired, coment, reason, logout, eventId, schemaId, dateLogout, forgotToLogInDesired, forgotToLogOutDesired, ok, fail) { PageMethods.LoginStaffTimerEventExtended(userid, timeDesired, coment, reason, logout, eventId, schemaId, dateLogout, forgotToLogInDesired, forgotToLogOutDesired, ok, fail); }
function ReturnSchemaId(ok, fail) { PageMethods.ReturnSchemaId(ok, fail); }
function AddBreakWhileLoggedIn(staffTimeId, userId, ok, fail) { PageMethods.AddBreakWhileLoggedIn(staffTimeId, userId, ok, fail); }
</script>
</form>
</body>
</html>
