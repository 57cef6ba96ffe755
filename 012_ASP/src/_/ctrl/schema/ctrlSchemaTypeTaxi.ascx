<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTypeTaxi.ascx.cs" Inherits="ctrl_schema_ctrlSchemaTypeTaxi" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<h2><%= HttpUtility.HtmlEncode(GetSchemaName()) %></h2>
<div id="divAddObject" runat="server"><a href="javascript:OpenDialog('/Ajax/taxi/ObjectList.aspx', 'Lägg till fordon', 500, 500);">Lägg till fordon på schemat</a>
    | <a href="javascript:OpenDialog('/Ajax/taxi/BookableItemSchemaStats.aspx?d=<%= strStartDate %>', 'Statistik', 700, 500);">Statistik</a></div>
<div id="divJobRequest" runat="server"></div>
<asp:Panel ID="pnlSchema" runat="server">
    <p><%= GetPrevWeek() %> <b><%= GetMonthName("") %></b> <%= GetNextWeek() %></p>
    <div id="divTaxiSchema" data-month="<%= StartDate.ToString("yyyy-MM-dd") %>">Hämtar schemat...</div>
</asp:Panel>
<script type="text/javascript">
// The month grid of the chosen taxi schema (Ajax/taxi/BookableItemSchema.aspx) with its context menu on the shifts and days.
function DialogChanged() {
    $('#divTaxiSchema').load('/Ajax/taxi/BookableItemSchema.aspx?d=' + $('#divTaxiSchema').data('month') + ' #divBookableItemSchema');
}
$(function () {
    DialogChanged();
    TaxiContextMenu('#divTaxiSchema .clickablePass');
});
</script>
