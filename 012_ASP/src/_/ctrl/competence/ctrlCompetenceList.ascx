<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrl_competence_ctrlCompetenceList.cs" Inherits="ctrl_competence_ctrlCompetenceList" %>
<asp:HiddenField ID="hfctrlCompetenceListSelectCompIds" runat="server" />
<asp:Repeater ID="repCompetence" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
