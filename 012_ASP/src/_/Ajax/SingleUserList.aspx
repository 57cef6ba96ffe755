<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_SingleUserList.aspx.cs" Inherits="Ajax_SingleUserList" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<script runat="server">
    // the company's active staff, by name
    System.Collections.Generic.IEnumerable<Ixnerix.DataAccessLayer.tblUsers> Users
    {
        get { return new Ixnerix.BusinessLogic.UserManger().GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal).OrderBy(u => u.FullName); }
    }
</script>
<form id="form1" runat="server">
<asp:PlaceHolder ID="phAdd" runat="server">
    <p>Välj personal att lägga till i schemat:</p>
    <% foreach (var u in Users) { %><div><label><input type="checkbox" name="cbUsersToAdd" value="<%= u.pkId %>" /> <%= HttpUtility.HtmlEncode(u.FullName) %></label></div><% } %>
    <input type="button" value="Lägg till" onclick="post('addUsers:1', { cbUsersToAdd: $('[name=cbUsersToAdd]:checked').map(function () { return this.value; }).get().join(',') })" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phCopy" runat="server"><p>Kopiera passen till:</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phSwap" runat="server"><p>Byt personal på passen till:</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phSwapAllUpcomingForSchema" runat="server"><p>Byt personal på alla kommande pass i schemat till:</p></asp:PlaceHolder>
<% if (type == "3" || type == "4" || type == "5") { %>
    <select id="ddlUsers"><% foreach (var u in Users) if (u.pkId != userid) { %><option value="<%= u.pkId %>"><%= HttpUtility.HtmlEncode(u.FullName) %></option><% } %></select>
    <input type="button" value="OK" onclick="post('<%= type == "3" ? "copyUser:" + HttpUtility.JavaScriptStringEncode(evs) : type == "4" ? "swapUser:" + HttpUtility.JavaScriptStringEncode(evs) : "swapUserAllUpcomingForSchema:1" %>', { ddlUsers: $('#ddlUsers').val(), uid: '<%= HttpUtility.JavaScriptStringEncode(userid) %>' })" />
<% } %>
</form>
<script type="text/javascript">
    // the choice handed on to the schedule behind the dialog, which posts it to its control
    function post(arg, fields) { parent.ctrlSchemaType1Post(arg, fields); }
</script>
</body>
</html>
