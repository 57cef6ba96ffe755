<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditUnit.ascx.cs" Inherits="ctrl_schema_ctrlEditUnit" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:TextBox ID="tbName" runat="server" />
<asp:TextBox ID="tbAlias" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="ctrlTimePicker1" runat="server" />
<uc:ctrl_inner_ctrlTimePicker ID="ctrlTimePicker2" runat="server" />
<asp:DropDownList ID="ddlSortOrder" runat="server"></asp:DropDownList>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
