<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookStaff.aspx.cs" Inherits="Ajax_taxi_BookStaff" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:Repeater ID="repBookedUsers" runat="server">
    <ItemTemplate><div class="bookedUser" data-uid="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></div></ItemTemplate>
</asp:Repeater>
<div id="divBookedUsers" runat="server"></div>
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserList1" runat="server" />
<script type="text/javascript">
function CheckForDoubleBookings(date, eventTypeId, ok, fail) { PageMethods.CheckForDoubleBookings(date, eventTypeId, ok, fail); }
</script>
</form>
</body>
</html>
