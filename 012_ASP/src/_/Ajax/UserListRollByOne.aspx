<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserListRollByOne.aspx.cs" Inherits="Ajax_UserListRollByOne" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title>Rulla en person</title></head>
<body>
<form id="form1" runat="server">
<h3>Rulla schemat en person</h3>
<p>Person: <select id="ddlUsers"><% foreach (var u in new Ixnerix.BusinessLogic.UserManger().GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal).OrderBy(u => u.FullName)) { %><option value="<%= u.pkId %>"><%= HttpUtility.HtmlEncode(u.FullName) %></option><% } %></select></p>
<p>Antal veckor i rullningen: <input type="number" id="tbRows" value="1" min="1" max="52" /></p>
<input type="button" value="OK" onclick="parent.ctrlSchemaType1Post('addRollByOneUser:' + $('#tbRows').val(), { ddlUsers: $('#ddlUsers').val() })" />
</form>
</body>
</html>
