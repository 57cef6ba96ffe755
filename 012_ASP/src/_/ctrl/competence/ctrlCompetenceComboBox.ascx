<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_ctrlCompetenceComboBox.cs" Inherits="ctrl_competence_ctrlCompetenceComboBox" %>
<asp:Repeater ID="repComboboxCompetences" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
