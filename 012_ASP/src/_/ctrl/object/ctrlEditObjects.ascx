<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditObjects.ascx.cs" Inherits="ctrl_object_ctrlEditObjects" %>
<%@ Register TagPrefix="uc" TagName="ctrl_object_ctrlObjectComboBox" Src="~/ctrl/object/ctrlObjectComboBox.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<p>Sök fordon <uc:ctrl_object_ctrlObjectComboBox ID="CtrlOBjectComboBox1" runat="server" />
    <asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" Text="Visa även inaktiva" /></p>
<table class="form">
    <tr><th>Namn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Beskrivning</th><td><asp:TextBox ID="tbDescription" runat="server" /></td></tr>
    <tr><th>Bilnummer</th><td><asp:TextBox ID="tbCarNr" runat="server" /></td></tr>
    <tr><th>Registreringsnummer</th><td><asp:TextBox ID="tbRegNr" runat="server" /></td></tr>
    <tr><th>Mobil</th><td><asp:TextBox ID="tbCellPhone" runat="server" /> <asp:Label ID="lblErrCellPhone" runat="server" /></td></tr>
    <tr><th>Objektgrupp</th><td><asp:DropDownList ID="ddlStaffGroup" runat="server"></asp:DropDownList></td></tr>
    <tr><th>Ny objektgrupp</th><td><asp:TextBox ID="tbNewEmployeeGroup" runat="server" /></td></tr>
    <tr><th>Objekttyp</th><td><asp:DropDownList ID="ddlObjectType" runat="server"></asp:DropDownList></td></tr>
    <tr><th>Status</th><td><asp:CheckBox ID="chkBxActive" runat="server" Text="Aktiv" /> <asp:Label ID="lblErrActivedate" runat="server" /></td></tr>
    <tr><th>Övrigt</th><td><asp:TextBox ID="tbComments" runat="server" /> <asp:Label ID="lblErrComments" runat="server" /></td></tr>
</table>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
