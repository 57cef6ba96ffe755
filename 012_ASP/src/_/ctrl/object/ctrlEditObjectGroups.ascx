<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditObjectGroups.ascx.cs" Inherits="ctrl_object_ctrlEditObjectGroups" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:Repeater ID="repUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDescription" runat="server" />
<asp:TextBox ID="tbName" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
