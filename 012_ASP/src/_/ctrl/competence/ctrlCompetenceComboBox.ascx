<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_ctrlCompetenceComboBox.cs" Inherits="ctrl_competence_ctrlCompetenceComboBox" %>
<asp:Repeater ID="repComboboxCompetences" runat="server">
    <HeaderTemplate><select class="competenceComboBox"></HeaderTemplate>
    <ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("competenceName")) %></option></ItemTemplate>
    <FooterTemplate></select></FooterTemplate>
</asp:Repeater>
