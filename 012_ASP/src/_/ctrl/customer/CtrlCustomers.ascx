<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlCustomers.ascx.cs" Inherits="ctrl_customer_CtrlCustomers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_customer_ctrlCustomerBigList" Src="~/ctrl/customer/ctrlCustomerBigList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_customer_ctrlCustomerComboBox" Src="~/ctrl/customer/ctrlCustomerComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<uc:ctrl_customer_ctrlCustomerComboBox ID="CtrlCustomerComboBox1" runat="server" />
<asp:CheckBox ID="cbActive" runat="server" />
<asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" />
<asp:TextBox ID="tbAddress" runat="server" />
<asp:TextBox ID="tbCity" runat="server" />
<asp:TextBox ID="tbCommentAdmin" runat="server" />
<asp:TextBox ID="tbCommentEveryone" runat="server" />
<asp:TextBox ID="tbCustomerName" runat="server" />
<asp:TextBox ID="tbCustomerNr" runat="server" />
<asp:TextBox ID="tbEmail" runat="server" />
<asp:TextBox ID="tbTele" runat="server" />
<asp:TextBox ID="tbZipCode" runat="server" />
<uc:ctrl_customer_ctrlCustomerBigList ID="ucctrlCustomerBigList" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
