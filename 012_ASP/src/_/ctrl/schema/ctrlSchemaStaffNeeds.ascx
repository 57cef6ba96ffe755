<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaStaffNeeds.ascx.cs" Inherits="ctrl_schema_ctrlSchemaStaffNeeds" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType1" Src="~/ctrl/schema/ctrlSchemaType1.ascx" %>
<h2>Behovsschema</h2>
<uc:ctrl_schema_ctrlSchemaType1 ID="ctrlSchemaType11" runat="server" />
<p>
    <asp:Button ID="btnUpdate" runat="server" Text="Spara" OnClick="btnUpdate_Click" />
    <asp:Button ID="addUser" runat="server" Text="Lägg till rad" OnClick="addUser_Click" />
    <a href="#" onclick="OpenDialog('Ajax/V2/CopyEventsToStaffNeeds.aspx', 'Kopiera pass till behov', 560, 560); return false;">Kopiera pass till behov</a>
</p>
