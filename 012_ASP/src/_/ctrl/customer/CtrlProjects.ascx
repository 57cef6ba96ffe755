<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlProjects.ascx.cs" Inherits="ctrl_customer_CtrlProjects" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<h3>Projekt</h3>
<asp:Repeater ID="repCustomers" runat="server">
    <HeaderTemplate><p class="filter">Visa kund: <a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "filterCustomer:") %>">Alla</a></HeaderTemplate><ItemTemplate> | <a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "filterCustomer:" + Eval("pkId")) %>"><%# HttpUtility.HtmlEncode(Eval("customerName")) %></a></ItemTemplate><FooterTemplate></p></FooterTemplate>
</asp:Repeater>
<p><label><asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" /> Visa även inaktiva</label></p>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server" />
<asp:HiddenField ID="hfCustomer" runat="server" />
<table class="form">
    <tr><td>Projektnamn</td><td><asp:TextBox ID="tbProjectName" runat="server" /></td></tr>
    <tr><td>Projektnummer</td><td><asp:TextBox ID="tbProjectNr" runat="server" /></td></tr>
    <tr><td>Timpris</td><td><asp:TextBox ID="tbRate" runat="server" /></td></tr>
    <tr><td>Beskrivning</td><td><asp:TextBox ID="tbDescription" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>Aktiv</td><td><asp:CheckBox ID="cbActive" runat="server" /></td></tr>
    <tr><td>Kund</td><td class="customers" data-selected="<%= selectedKey %>">
        <asp:Repeater ID="repCustomers2" runat="server">
            <ItemTemplate><label><input type="radio" name="rbCustomer" value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfCustomer.Value ? "checked=\"checked\"" : "" %> onclick="document.getElementById('<%# hfCustomer.ClientID %>').value = this.value;" /> <%# HttpUtility.HtmlEncode(Eval("customerName")) %></label><br /></ItemTemplate>
        </asp:Repeater></td></tr>
</table>
<script type="text/javascript">
    // A project opened for editing shows its customer chosen.
    $(function () { $('td.customers input[value="' + $('td.customers').attr('data-selected') + '"]').click(); });
</script>
