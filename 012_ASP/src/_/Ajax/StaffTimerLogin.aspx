<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffTimerLogin.aspx.cs" Inherits="Ajax_StaffTimerLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:PlaceHolder ID="phLoggedIn" runat="server"><div class="staffTimer loggedIn" data-stafftimeid="<%= StaffTimeId %>" data-userid="<%= UserId %>"><%= HttpUtility.HtmlEncode(UserName) %> är instämplad.</div></asp:PlaceHolder>
<asp:PlaceHolder ID="phNotLoggedIn" runat="server"><div class="staffTimer notLoggedIn" data-userid="<%= UserId %>"><%= HttpUtility.HtmlEncode(UserName) %> är inte instämplad.</div></asp:PlaceHolder>

<script type="text/javascript">
function StaffTimeUserUpdate(pkid, dateIn, comentIn, dateOut, comentOut, ok, fail) { PageMethods.StaffTimeUserUpdate(pkid, dateIn, comentIn, dateOut, comentOut, ok, fail); }
function UpdateStaffTimerEventFromId(pkid, dateOut, ok, fail) { PageMethods.UpdateStaffTimerEventFromId(pkid, dateOut, ok, fail); }
function CreateStaffTimerEventFromId(userid, dateIn, ok, fail) { PageMethods.CreateStaffTimerEventFromId(userid, dateIn, ok, fail); }
function LoadStaffTimeLoggedInList(ok, fail) { PageMethods.LoadStaffTimeLoggedInList(ok, fail); }
function LoadStaffTimeLogList(ok, fail) { PageMethods.LoadStaffTimeLogList(ok, fail); }
function LoadStaffTimeMyTime(ok, fail) { PageMethods.LoadStaffTimeMyTime(ok, fail); }
</script>
</form>
</body>
</html>
