<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditUserGroups2.ascx.cs" Inherits="ctrl_user_ctrlEditUserGroups2" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:DropDownList ID="ddlUserGroupUnionDeal" runat="server"></asp:DropDownList>
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbAlias" runat="server" />
<asp:TextBox ID="tbName" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
