<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlprojectactivities.ascx.cs" Inherits="ctrl_customer_CtrlProjectActivities" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server" />
<asp:CheckBox ID="cbShowAll" runat="server" />
<asp:HiddenField ID="hfProject" runat="server" />
<asp:Repeater ID="repProjects" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repProjects2" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbActivityCode" runat="server" />
<asp:TextBox ID="tbActivityName" runat="server" />
<asp:TextBox ID="tbDescription" runat="server" />
<asp:TextBox ID="tbRate" runat="server" />
