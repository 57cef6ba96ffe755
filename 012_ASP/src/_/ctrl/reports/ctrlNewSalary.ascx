<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlNewSalary.ascx.cs" Inherits="ctrl_reports_ctrlNewSalary" %>
<asp:DropDownList ID="ddlOrderBy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged"></asp:DropDownList>
<select id="exportPayrollSoftware" runat="server" datatextfield="value" datavaluefield="key"></select>
<asp:HiddenField ID="hfLoadStation" runat="server" />
<asp:HiddenField ID="hfLoadUser" runat="server" />
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHogiaExceptionsBtn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHogiaSchemaBtn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoSchemaExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phOldDataWarning" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phPaXmlBtn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemasExist" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phVismaBtn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phWarnUnattested" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repEmployeeGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStationGroup" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<select id="selectExcelUnionExport" runat="server" datatextfield="value" datavaluefield="key"></select>
<select id="selectStationForSalaryExport" runat="server" datatextfield="value" datavaluefield="key"></select>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
