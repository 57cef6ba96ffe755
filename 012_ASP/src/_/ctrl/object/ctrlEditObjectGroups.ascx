<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditObjectGroups.ascx.cs" Inherits="ctrl_object_ctrlEditObjectGroups" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<table class="form">
    <tr><th>Gruppnamn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Beskrivning</th><td><asp:TextBox ID="tbDescription" runat="server" /></td></tr>
</table>
<asp:Repeater ID="repUsers" runat="server">
    <HeaderTemplate><table class="list"><tr><th></th><th>Administratör</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><input type="checkbox" name="cbUsersToEditPgroups" value="<%# Eval("pkId") %>" <%# IsAdmin((string)Eval("pkId")) %> /></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
