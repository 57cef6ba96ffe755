<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditUserGroups2.ascx.cs" Inherits="ctrl_user_ctrlEditUserGroups2" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<table class="form">
    <tr><th>Gruppnamn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Kortnamn</th><td><asp:TextBox ID="tbAlias" runat="server" /></td></tr>
    <tr><th>Kollektivavtal</th><td><asp:DropDownList ID="ddlUserGroupUnionDeal" runat="server"></asp:DropDownList></td></tr>
</table>
<asp:Repeater ID="repUsers" runat="server">
    <HeaderTemplate><table class="list"><tr><th></th><th>Administratör</th><th>Lön</th><th>Schema</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><input type="checkbox" name="cbUsersToEditPgroups" value="<%# Eval("pkId") %>" <%# IsAdmin((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToEditSalary" value="<%# Eval("pkId") %>" <%# IsSalaryAdmin((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToEditGroupSchema" value="<%# Eval("pkId") %>" <%# IsSchemaAdmin((string)Eval("pkId")) %> /></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
