<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditUnit.ascx.cs" Inherits="ctrl_schema_ctrlEditUnit" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<table class="form">
    <tr><th>Enhetsnamn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Kortnamn</th><td><asp:TextBox ID="tbAlias" runat="server" /></td></tr>
    <tr><th>Bemannad</th><td>från <uc:ctrl_inner_ctrlTimePicker ID="ctrlTimePicker1" runat="server" /> till <uc:ctrl_inner_ctrlTimePicker ID="ctrlTimePicker2" runat="server" /></td></tr>
    <tr><th>Plats i listorna</th><td><asp:DropDownList ID="ddlSortOrder" runat="server"></asp:DropDownList></td></tr>
</table>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
