<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditStation.ascx.cs" Inherits="ctrl_schema_ctrlEditStation" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualStation" Src="~/ctrl/manual/ctrlManualStation.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:Button ID="btnAddUnitMapping" runat="server" Text="OK" OnClick="btnAddUnitMapping_Click" />
<asp:TextBox ID="tbName" runat="server" />
<asp:Repeater ID="repUnits" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:TextBox ID="tbAlias" runat="server" />
<asp:TextBox ID="tbStationLegalName" runat="server" />
<asp:TextBox ID="tbStationOrgnr" runat="server" />
<asp:TextBox ID="tbStationWorkplaceAddress" runat="server" />
<asp:TextBox ID="tbStationWorkplaceZipCode" runat="server" />
<asp:TextBox ID="tbStationWorkplaceCity" runat="server" />
<asp:DropDownList ID="ddlStationUnionDeal" runat="server"></asp:DropDownList>
<uc:ctrl_manual_ctrlManualStation ID="ctrlManualStation1" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
