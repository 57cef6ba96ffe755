<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlNewSalary.ascx.cs" Inherits="ctrl_reports_ctrlNewSalary" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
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
    <ItemTemplate><label><input type="checkbox" name="cbEmployeeGroup" value="<%# Eval("pkId") %>" /><%# HttpUtility.HtmlEncode(Eval("name")) %></label></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><h3><%# SetCurrentList((SalaryReportHelper.UnionDealList)Container.DataItem) %><%# HttpUtility.HtmlEncode(Eval("UnionDealName")) %></h3><asp:Repeater ID="repGroups" runat="server" DataSource='<%# GetGroupListBySortOrder((SalaryReportHelper.UnionDealList)Container.DataItem) %>'><ItemTemplate><h4><%# HttpUtility.HtmlEncode(Eval("Value")) %></h4><asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUsersForCurrentList((string)Eval("Key")) %>'><ItemTemplate><div class="user"><b><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></b> <%# GetUserEmploymentRate((tblUsers)Container.DataItem) %> <%# GetUserBankHours((tblUsers)Container.DataItem) %><asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventsFromUserAndSortOrder((string)Eval("pkId")) %>'><ItemTemplate><div class="<%# GetRowCss((tblEvent)Container.DataItem) %> <%# GetAttestedCss((tblEvent)Container.DataItem) %>"><%# Eval("dateStart", "{0:yyyy-MM-dd}") %> <%# HttpUtility.HtmlEncode(GetEventTitle((tblEvent)Container.DataItem)) %> <%# GetAttestedStartTime((tblEvent)Container.DataItem) %>-<%# GetAttestedEndTime((tblEvent)Container.DataItem) %> <%# GetAbsenceTitle((tblEvent)Container.DataItem) %></div></ItemTemplate></asp:Repeater></div></ItemTemplate></asp:Repeater></ItemTemplate></asp:Repeater></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repStationGroup" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbStation" value="<%# Eval("pkId") %>" /><%# HttpUtility.HtmlEncode(Eval("name")) %></label></ItemTemplate>
</asp:Repeater>
<select id="selectExcelUnionExport" runat="server" datatextfield="value" datavaluefield="key"></select>
<select id="selectStationForSalaryExport" runat="server" datatextfield="value" datavaluefield="key"></select>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
