<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsStaff.ascx.cs" Inherits="Ajax_taxi_StatisticsStaff" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Statistik: personal</title><link rel="stylesheet" href="/static/css/css.aspx" /></head>
<body>
<form id="form1" runat="server">
<uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
<asp:PlaceHolder ID="phEmpGroupFilter" runat="server">
<asp:Repeater ID="repGroups2" runat="server">
    <HeaderTemplate><p>Grupper: </HeaderTemplate><ItemTemplate><a href="#grp_<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("name")) %></a> </ItemTemplate><FooterTemplate></p></FooterTemplate>
</asp:Repeater>
</asp:PlaceHolder>
<asp:Repeater ID="repGroups" runat="server">
    <ItemTemplate><a name="grp_<%# Eval("pkId") %>"></a><%# GetTitle((string)Eval("pkId"), HttpUtility.HtmlEncode((string)Eval("name"))) %>
    <asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><div class="user" data-group="<%# GetUserGroup((string)Eval("pkId")) %>"><a href="StatisticsStaffById.aspx?userId=<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(GetUserInfo((tblUsers)Container.DataItem)) %></a></div></ItemTemplate></asp:Repeater></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
