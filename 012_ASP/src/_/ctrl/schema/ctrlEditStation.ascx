<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditStation.ascx.cs" Inherits="ctrl_schema_ctrlEditStation" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTimePicker" Src="~/ctrl/inner/ctrlTimePicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualStation" Src="~/ctrl/manual/ctrlManualStation.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:Button ID="btnAddUnitMapping" runat="server" Text="OK" OnClick="btnAddUnitMapping_Click" />
<table class="form">
    <tr><th>Stationsnamn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Kortnamn</th><td><asp:TextBox ID="tbAlias" runat="server" /></td></tr>
    <tr><th>Juridiskt namn</th><td><asp:TextBox ID="tbStationLegalName" runat="server" /></td></tr>
    <tr><th>Organisationsnummer</th><td><asp:TextBox ID="tbStationOrgnr" runat="server" /></td></tr>
    <tr><th>Adress</th><td><asp:TextBox ID="tbStationWorkplaceAddress" runat="server" /></td></tr>
    <tr><th>Postnummer</th><td><asp:TextBox ID="tbStationWorkplaceZipCode" runat="server" /></td></tr>
    <tr><th>Ort</th><td><asp:TextBox ID="tbStationWorkplaceCity" runat="server" /></td></tr>
    <tr><th>Kollektivavtal</th><td><asp:DropDownList ID="ddlStationUnionDeal" runat="server"></asp:DropDownList></td></tr>
</table>
<asp:Repeater ID="repUnits" runat="server">
    <HeaderTemplate><table class="list"><tr><th></th><th>Ekonomisk grupp</th><th>Från</th><th>Till</th></tr></HeaderTemplate><ItemTemplate><tr><td><input type="checkbox" name="cb_<%# Eval("pkId") %>" <%# IsChecked((string)Eval("pkId")) %> /></td><td><%# HttpUtility.HtmlEncode(Eval("name")) %></td><td><uc:ctrl_inner_ctrlTimePicker ID="tpStart" runat="server" Value='<%# GetDate((string)Eval("pkId"), "00:00", 0) %>' /></td><td><uc:ctrl_inner_ctrlTimePicker ID="tpEnd" runat="server" Value='<%# GetDate((string)Eval("pkId"), "23:59", 1) %>' /></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<uc:ctrl_manual_ctrlManualStation ID="ctrlManualStation1" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
