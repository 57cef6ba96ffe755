<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlFlexSaldoReport.ascx.cs" Inherits="ctrl_reports_ctrlFlexSaldoReport" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualFlextime" Src="~/ctrl/manual/ctrlManualFlextime.ascx" %>
<asp:TextBox ID="tbDateStart" runat="server" />
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:DropDownList ID="ddlOrderBy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged"></asp:DropDownList>
<asp:HiddenField ID="hfLoadUser" runat="server" />
<asp:Repeater ID="repCurrentUserList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phHasDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<uc:ctrl_manual_ctrlManualFlextime ID="ucctrlManualFlexSaldoReport" runat="server" />
<asp:PlaceHolder ID="phSchemasExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoSchemaExist" runat="server"></asp:PlaceHolder>
