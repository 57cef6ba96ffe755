<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlDynamicEconomyReport.ascx.cs" Inherits="ctrl_reports_ctrlDynamicEconomyReport" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<li id="liCustomerTab" runat="server"></li>
<asp:PlaceHolder ID="phCustomerTab" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasNoDates" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phInvalidDate" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phListLoaded" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoUnitsInList" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phUnitsExist" runat="server"></asp:PlaceHolder>
<asp:Repeater ID="repCustomers" runat="server">
    <ItemTemplate><h3><%# HttpUtility.HtmlEncode(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem).unit.name) %></h3><ul><asp:Repeater ID="repCustomersInUnit" runat="server" DataSource='<%# ListCustomersFromResultUnit(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem)) %>'><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("customerName")) %></li></ItemTemplate></asp:Repeater></ul></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repTotal" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Datum</th><th>Personalkostnad</th><th>Omsättning</th><th>Timmar</th><th>Andel</th></tr></HeaderTemplate><ItemTemplate><tr><td><%# SetCurrentTotalWeekNumber(GetDateFromTotalResultListPerDay(((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem))) %><%# GetDateFromTotalResultListPerDay(((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem)).ToString("ddd yyyy-MM-dd") %></td><td><%# GetStaffCostFromTotalResultListPerDay(((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem)) %></td><td><%# GetTurnoverFromTotalResultListPerDay(((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem)) %></td><td><%# GetWorkHoursFromTotalResultListPerDay(((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem)) %></td><td><%# GetFatFromTotalResultListPerDay(((ctrl_reports_ctrlDynamicEconomyReport.TotalResultListPerDay)Container.DataItem)) %></td></tr></ItemTemplate><FooterTemplate><tr><td>Totalt</td><td><%# GetTotalStaffCostFromTotalResultList() %></td><td><%# GetTotalTurnoverFromTotalResultList() %></td><td><%# GetTotalWorkHoursFromTotalResultList() %></td><td><%# GetTotalFatFromTotalResultList() %></td></tr></table></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repUnits" runat="server">
    <ItemTemplate><h3><%# SetCurrentUnit(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem)) %><%# HttpUtility.HtmlEncode(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem).unit.name) %></h3><table class="list"><asp:Repeater ID="repDays" runat="server" DataSource='<%# ListDayResultsFromResultUnit(((ctrl_reports_ctrlDynamicEconomyReport.ResultPerUnit)Container.DataItem)) %>'><ItemTemplate><tr><td><%# SetCurrentWeekNumber(((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem)) %><%# ((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem).date.ToString("ddd yyyy-MM-dd") %></td><td><asp:Repeater ID="repSchemaCost" runat="server" DataSource='<%# ListTurnoverForSchemaFromDayResult(((ctrl_reports_ctrlDynamicEconomyReport.ResultsPerDay)Container.DataItem)) %>'><ItemTemplate><span class="schemaCost"><%# Container.DataItem %></span> </ItemTemplate></asp:Repeater></td></tr></ItemTemplate></asp:Repeater></table><%# SetCurrentWeekToZero() %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repUnits2" runat="server">
    <HeaderTemplate><select id="selUnitFilter"></HeaderTemplate><ItemTemplate><option value="<%# Eval("pkId") %>" <%# SetUnitFilterCurrentUnit((tblUnit)Container.DataItem) %>><%# HttpUtility.HtmlEncode(Eval("name")) %></option></ItemTemplate><FooterTemplate></select></FooterTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDateEnd" runat="server" />
<asp:TextBox ID="tbDateStart" runat="server" />
