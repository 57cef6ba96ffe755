<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookStaff.aspx.cs" Inherits="Ajax_taxi_BookStaff" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Boka förare</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<p><%= Date %>: <%= currentBookedUserCount %> av <%= maxUserCount %> bokade</p>
<div id="divBookedUsers" runat="server">Bokad:
<asp:Repeater ID="repBookedUsers" runat="server">
    <ItemTemplate><div class="bookedUser" data-uid="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></div></ItemTemplate>
</asp:Repeater>
</div>
<p>Förare: <uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<button type="button" onclick="BookDriver()"><%= currentBookedUserCount >= maxUserCount && currentBookedUserCount > 0 ? "Byt förare" : "Boka förare" %></button></p>
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
</form>
<script type="text/javascript">
// Books the drivers ticked in the list on the shift, the chosen one when none is ticked; on a full shift the chosen driver
// takes the booked one's place.
function BookDriver() {
    var url = '/Ajax/taxicontextmenu/updateDB.aspx/', dataObj = { eventId: '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["eventId"]) %>' };
    var driver = $('#CtrlUserComboBox1_select').val(), booked = $('.bookedUser').first().data('uid');
    var ticked = $('.cbUserToAdd:checked').map(function () { return this.value; }).get();
    var done = function (answer) { if (answer == 'ok') parent.CloseDialog(true); else alert(answer); };
    if (<%= currentBookedUserCount >= maxUserCount && currentBookedUserCount > 0 ? "true" : "false" %>)
        PageMethod(url + 'ReplaceUserOnEvent', { oldUserId: booked, newUserId: driver, dataObj: dataObj }, done);
    else
        PageMethod(url + 'BookStaffListToEvent', { userlist: ticked.length > 0 ? ticked : [driver], dataObj: dataObj }, done);
}
</script>
</body>
</html>
