<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlprojectactivities.ascx.cs" Inherits="ctrl_customer_CtrlProjectActivities" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<h3>Aktiviteter</h3>
<asp:Repeater ID="repProjects" runat="server">
    <HeaderTemplate><p class="filter">Visa projekt: <a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "filterProject:") %>">Alla</a></HeaderTemplate><ItemTemplate> | <a href="<%# Page.ClientScript.GetPostBackClientHyperlink(this, "filterProject:" + Eval("pkId")) %>"><%# HttpUtility.HtmlEncode(Eval("tblCustomer.customerName") + " - " + Eval("projectName")) %></a></ItemTemplate><FooterTemplate></p></FooterTemplate>
</asp:Repeater>
<p><label><asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" /> Visa även inaktiva</label></p>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server" />
<asp:HiddenField ID="hfProject" runat="server" />
<table class="form">
    <tr><td>Aktivitet</td><td><asp:TextBox ID="tbActivityName" runat="server" /></td></tr>
    <tr><td>Aktivitetskod</td><td><asp:TextBox ID="tbActivityCode" runat="server" /></td></tr>
    <tr><td>Timpris</td><td><asp:TextBox ID="tbRate" runat="server" /></td></tr>
    <tr><td>Beskrivning</td><td><asp:TextBox ID="tbDescription" runat="server" TextMode="MultiLine" /></td></tr>
    <tr><td>Projekt</td><td class="projects" data-selected="<%= selectedKey %>">
        <asp:Repeater ID="repProjects2" runat="server">
            <ItemTemplate><label><input type="radio" name="rbProject" value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfProject.Value ? "checked=\"checked\"" : "" %> onclick="document.getElementById('<%# hfProject.ClientID %>').value = this.value;" /> <%# HttpUtility.HtmlEncode(Eval("tblCustomer.customerName") + " - " + Eval("projectName")) %></label><br /></ItemTemplate>
        </asp:Repeater></td></tr>
</table>
<script type="text/javascript">
    // An activity opened for editing shows its project chosen.
    $(function () { $('td.projects input[value="' + $('td.projects').attr('data-selected') + '"]').click(); });
</script>
