<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlCustomers.ascx.cs" Inherits="ctrl_customer_CtrlCustomers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_customer_ctrlCustomerBigList" Src="~/ctrl/customer/ctrlCustomerBigList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_customer_ctrlCustomerComboBox" Src="~/ctrl/customer/ctrlCustomerComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<h3>Kunder</h3>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<p>Sök kund <uc:ctrl_customer_ctrlCustomerComboBox ID="CtrlCustomerComboBox1" runat="server" />
    <label><asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" /> Visa även inaktiva</label></p>
<table class="form">
    <tr><td>Kundnamn</td><td><asp:TextBox ID="tbCustomerName" runat="server" /></td></tr>
    <tr><td>Kundnummer</td><td><asp:TextBox ID="tbCustomerNr" runat="server" /></td></tr>
    <tr><td>Adress</td><td><asp:TextBox ID="tbAddress" runat="server" /></td></tr>
    <tr><td>Postnummer</td><td><asp:TextBox ID="tbZipCode" runat="server" /></td></tr>
    <tr><td>Ort</td><td><asp:TextBox ID="tbCity" runat="server" /></td></tr>
    <tr><td>Telefon</td><td><asp:TextBox ID="tbTele" runat="server" /></td></tr>
    <tr><td>E-post</td><td><asp:TextBox ID="tbEmail" runat="server" /></td></tr>
    <tr><td>Kommentar till alla</td><td><asp:TextBox ID="tbCommentEveryone" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>Kommentar till administratörer</td><td><asp:TextBox ID="tbCommentAdmin" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>Aktiv</td><td><asp:CheckBox ID="cbActive" runat="server" /></td></tr>
</table>
<uc:ctrl_customer_ctrlCustomerBigList ID="ucctrlCustomerBigList" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
<script type="text/javascript">
    // The customer chosen in the search box is opened in the list for editing.
    $(function () {
        $('#<%= CtrlCustomerComboBox1.ClientID %>_select').change(function () { __doPostBack('<%= CtrlTemplateCrudList1.UniqueID %>', 'crudItemClick:' + this.value); });
    });
</script>
