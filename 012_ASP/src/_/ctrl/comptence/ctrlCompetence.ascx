<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlCompetence.ascx.cs" Inherits="ctrl_comptence_ctrlCompetence" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserSelectList" Src="~/ctrl/user/ctrlUserSelectList.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<table class="form">
    <tr><th>Namn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Beskrivning</th><td><asp:TextBox ID="tbAlias" runat="server" /></td></tr>
</table>
<h3>Personal med kompetensen</h3>
<uc:ctrl_user_ctrlUserSelectList ID="ctrlUserSelectList" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
