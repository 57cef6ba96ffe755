<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlProjects.ascx.cs" Inherits="ctrl_customer_CtrlProjects" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server" />
<asp:HiddenField ID="hfCustomer" runat="server" />
<asp:TextBox ID="tbProjectName" runat="server" />
<asp:TextBox ID="tbRate" runat="server" />
<asp:CheckBox ID="cbActive" runat="server" />
<asp:CheckBox ID="cbShowAll" runat="server" />
<asp:Repeater ID="repCustomers" runat="server">
    <HeaderTemplate><ul class="filter"></HeaderTemplate><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("customerName")) %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repCustomers2" runat="server">
    <ItemTemplate><label><input type="radio" name="rbCustomer" value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfCustomer.Value ? "checked=\"checked\"" : "" %> onclick="document.getElementById('<%# hfCustomer.ClientID %>').value = this.value;" /> <%# HttpUtility.HtmlEncode(Eval("customerName")) %></label></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDescription" runat="server" />
<asp:TextBox ID="tbProjectNr" runat="server" />
