<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlprojectactivities.ascx.cs" Inherits="ctrl_customer_CtrlProjectActivities" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server" />
<asp:CheckBox ID="cbShowAll" runat="server" />
<asp:HiddenField ID="hfProject" runat="server" />
<asp:Repeater ID="repProjects" runat="server">
    <HeaderTemplate><ul class="filter"></HeaderTemplate><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("tblCustomer.customerName") + " - " + Eval("projectName")) %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repProjects2" runat="server">
    <ItemTemplate><label><input type="radio" name="rbProject" value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfProject.Value ? "checked=\"checked\"" : "" %> onclick="document.getElementById('<%# hfProject.ClientID %>').value = this.value;" /> <%# HttpUtility.HtmlEncode(Eval("tblCustomer.customerName") + " - " + Eval("projectName")) %></label></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbActivityCode" runat="server" />
<asp:TextBox ID="tbActivityName" runat="server" />
<asp:TextBox ID="tbDescription" runat="server" />
<asp:TextBox ID="tbRate" runat="server" />
