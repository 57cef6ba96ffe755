<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlDynamicEconomyReport.ascx.cs" Inherits="ctrl_reports_ctrlDynamicEconomyReport" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<h1>Ekonomi</h1>
<asp:PlaceHolder ID="phNoUnitsInList" runat="server" Visible="false"><p>Det finns ingen ekonomisk grupp med scheman som du får se ekonomin för.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phUnitsExist" runat="server">
<div class="reportFilter">
    Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="date" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="date" />
    <input type="button" value="Visa" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>" />
    <asp:Repeater ID="repUnits2" runat="server">
        <HeaderTemplate><ul class="unitFilter"></HeaderTemplate>
        <ItemTemplate><li><%# SetUnitFilterCurrentUnit((tblUnit)Container.DataItem) %><label><input type="checkbox" name="cbUnit" value="<%# Eval("pkId") %>" <%# CheckedUnits == "[]" || CheckedUnits.Contains("\"" + Eval("pkId") + "\"") ? "checked" : "" %> /><%# HttpUtility.HtmlEncode(Eval("name")) %></label>
            <asp:Repeater ID="repUnitSchemas" runat="server" DataSource='<%# GenerateSchemaListFromUnitId((string)Eval("pkId")) %>'><ItemTemplate><label><input type="checkbox" name="cbSchema" value="<%# Eval("pkId") %>_<%# GetCurrentFilterUnit() %>" <%# CheckedSchemas == "[]" || CheckedSchemas.Contains("\"" + Eval("pkId") + "_" + GetCurrentFilterUnit() + "\"") ? "checked" : "" %> /><%# HttpUtility.HtmlEncode(Eval("name")) %></label> </ItemTemplate></asp:Repeater></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
</div>
<asp:PlaceHolder ID="phInvalidDate" runat="server" Visible="false"><p class="warning">Ogiltigt datum.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"><asp:PlaceHolder ID="phHasNoDates" runat="server"><p>Välj period, ekonomiska grupper och scheman och tryck på Visa.</p></asp:PlaceHolder></asp:PlaceHolder>
<asp:PlaceHolder ID="phListLoaded" runat="server" Visible="false">
<ul class="tabs"><li>Scheman</li><li id="liCustomerTab" runat="server" visible="false">Kunder</li></ul>
<h2>Totalt</h2>
<asp:Repeater ID="repTotal" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Vecka</th><th>Datum</th><th>Personalkostnad</th><th>Omsättning</th><th>Timmar</th><th>Oms./tim</th><th>Andel</th><th></th></tr></HeaderTemplate><ItemTemplate><tr class="<%# SetCurrentTotalWeekNumber(GetDateFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem)) %><%# GetRowBgColor() %>"><td><%# CurrentTotalWeekNumberLabel %></td><td><%# GetDateFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem).ToString("ddd yyyy-MM-dd") %></td><td><%# GetStaffCostFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem) %></td><td><%# GetTurnoverFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem) %></td><td><%# GetWorkHoursFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem) %></td><td><%# GetFatFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem) %></td><td><%# GetAverageStaffCostFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem) %></td><td><a href="javascript:void(0)" onclick="OpenDialog('Ajax/EditTurnoverDialog.aspx?d=<%# GetDateFromTotalResultListPerDay((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem).ToString("yyyy-MM-dd") %>', 'Omsättning', 900, 500)">Omsättning</a></td></tr></ItemTemplate><FooterTemplate><tr class="sum"><td></td><td>Totalt</td><td><%# GetTotalStaffCostFromTotalResultList() %></td><td><%# GetTotalTurnoverFromTotalResultList() %></td><td><%# GetTotalWorkHoursFromTotalResultList() %></td><td><%# GetTotalFatFromTotalResultList() %></td><td><%# GetTotalAverageStaffCostFromTotalResultList() %></td><td></td></tr></table></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repUnits" runat="server">
    <ItemTemplate><h2><%# SetCurrentUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %><%# HttpUtility.HtmlEncode(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem).unit.name) %></h2>
    <table class="list">
    <tr><th>Vecka</th><th>Datum</th><asp:Repeater ID="repSchemaHead" runat="server" DataSource='<%# ListSchemasFromResultUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %>'><ItemTemplate><th><%# HttpUtility.HtmlEncode(Eval("name")) %><br />kostnad / oms. / tim</th></ItemTemplate></asp:Repeater><th>Personalkostnad</th><th>Omsättning</th><th>Timmar</th><th>Oms./tim</th><th>Andel</th></tr>
    <asp:Repeater ID="repDays" runat="server" DataSource='<%# ListDayResultsFromResultUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %>'><ItemTemplate><tr class="<%# SetCurrentWeekNumber((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %><%# GetRowBgColor() %>"><td><%# CurrentWeekNumberLabel %></td><td><%# ((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem).date.ToString("ddd yyyy-MM-dd") %></td><asp:Repeater ID="repSchemaCost" runat="server" DataSource='<%# ListTurnoverForSchemaFromDayResult((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %>'><ItemTemplate><td class="schemaCost"><%# GetStaffCostFromSchemaCost((ctrl_reports_ctrlDynamicEconomyReport.SchemaCost)Container.DataItem) %> / <%# GetTurnOverFromSchemaCost((ctrl_reports_ctrlDynamicEconomyReport.SchemaCost)Container.DataItem) %> / <%# GetWorkHoursFromSchemaCost((ctrl_reports_ctrlDynamicEconomyReport.SchemaCost)Container.DataItem) %></td></ItemTemplate></asp:Repeater><td><%# GetTotalStaffCostForUnitFromDay((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %></td><td><%# GetTotalTurnoverForUnitFromDay((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %></td><td><%# GetTotalWorkHourForUnitFromDay((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %></td><td><%# GetFatForUnitFromDay((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %></td><td><%# GetStaffCostForUnitFromDayInPercent((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem) %></td></tr></ItemTemplate></asp:Repeater>
    <tr class="sum"><td></td><td>Totalt</td><asp:Repeater ID="repSchemaSum" runat="server" DataSource='<%# ListSchemasFromResultUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %>'><ItemTemplate><td><%# GetTotalStaffCostForUnitFromSchema((tblSchema)Container.DataItem) %> / <%# GetTotalTurnOverForUnitFromSchema((tblSchema)Container.DataItem) %> / <%# GetTotalWorkHourForUnitFromSchema((tblSchema)Container.DataItem) %></td></ItemTemplate></asp:Repeater><td><%# GetTotalStaffCostForUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %></td><td><%# GetTotalTurnOverForUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %></td><td><%# GetTotalHoursForUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %></td><td><%# GetAverageFatForUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %></td><td><%# GetAverageStaffCostInPercentForUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %></td></tr>
    </table><%# SetCurrentWeekToZero() %></ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phCustomerTab" runat="server" Visible="false">
<asp:Repeater ID="repCustomers" runat="server">
    <ItemTemplate><h2><%# SetCurrentUnit((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem) %><%# HttpUtility.HtmlEncode(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem).unit.name) %>: kunder</h2>
    <table class="list"><tr><th>Kund</th><th>Personalkostnad</th><th>Timmar</th></tr>
    <asp:Repeater ID="repCustomersInUnit" runat="server" DataSource='<%# ListCustomersFromResultUnit(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem)) %>'><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("customerName")) %></td><td><%# GetTotalStaffCostForUnitFromCustomer((tblCustomer)Container.DataItem) %></td><td><%# GetTotalWorkHourForUnitFromCustomer((tblCustomer)Container.DataItem) %></td></tr></ItemTemplate></asp:Repeater>
    </table></ItemTemplate>
</asp:Repeater>
</asp:PlaceHolder>
</asp:PlaceHolder>
</asp:PlaceHolder>
<script type="text/javascript">
// The turnover dialog saved a week: show the report anew for the same period and selection.
function DialogChanged() { <%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>; }
</script>
