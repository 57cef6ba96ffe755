<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlNewSalary.ascx.cs" Inherits="ctrl_reports_ctrlNewSalary" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<h1>Lönerapport</h1>
<asp:PlaceHolder ID="phNoSchemaExist" runat="server" Visible="false"><p>Du är inte ägare till något schema, därför finns det inget löneunderlag att visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phSchemasExist" runat="server">
<div class="reportFilter">
    Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="date" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="date" />
    Sortera på <asp:DropDownList ID="ddlOrderBy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrderBy_SelectedIndexChanged">
        <asp:ListItem Value="0" Text="Anställd" />
        <asp:ListItem Value="1" Text="Arbetsställe" />
        <asp:ListItem Value="2" Text="Schema" />
    </asp:DropDownList>
    <asp:HiddenField ID="hfLoadUser" runat="server" />
    <asp:HiddenField ID="hfLoadStation" runat="server" />
    <asp:Repeater ID="repEmployeeGroup" runat="server">
        <HeaderTemplate>Anställd <select id="selLoadUser" onchange="document.getElementById('<%# hfLoadUser.ClientID %>').value = this.value"><option value="-1">-- Alla anställda --</option></HeaderTemplate>
        <ItemTemplate><optgroup label="<%# HttpUtility.HtmlEncode(Eval("name")) %>"><asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUsersByGroupId((string)Eval("pkId")) %>'><ItemTemplate><option value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfLoadUser.Value ? "selected" : "" %>><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></option></ItemTemplate></asp:Repeater></optgroup></ItemTemplate>
        <FooterTemplate></select></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="repStationGroup" runat="server">
        <HeaderTemplate>Arbetsställe <select id="selLoadStation" onchange="document.getElementById('<%# hfLoadStation.ClientID %>').value = this.value"><option value="-1">-- Alla arbetsställen --</option></HeaderTemplate>
        <ItemTemplate><option value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfLoadStation.Value ? "selected" : "" %>><%# HttpUtility.HtmlEncode(Eval("name")) %></option></ItemTemplate>
        <FooterTemplate></select></FooterTemplate>
    </asp:Repeater>
    <input type="button" value="Visa" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>" />
</div>
<asp:PlaceHolder ID="phOldDataWarning" runat="server"><p class="warning">Lönerapporten visar inte tid före 2011-01-01, använd "Lön och export" för äldre perioder.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phEmptyList" runat="server"><p>Välj period och tryck på Visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDates" runat="server" Visible="false">
<asp:PlaceHolder ID="phWarnUnattested" runat="server"><p class="warning">Det finns pass i perioden som inte är attesterade.</p></asp:PlaceHolder>
<div class="reportExport">
    Avtal <select id="selectExcelUnionExport" runat="server" datatextfield="value" datavaluefield="key"></select>
    Kostnadsställe <select id="selectStationForSalaryExport" runat="server" datatextfield="value" datavaluefield="key"></select>
    Löneprogram <select id="exportPayrollSoftware" runat="server" datatextfield="value" datavaluefield="key" onchange="SavePayrollSoftware(this)"></select>
    <label><input type="checkbox" id="cbOnlyAttested" checked="checked" /> Endast attesterade pass</label>
    <input type="button" value="Exportera till Excel" onclick="ExportSalaryExcel('<%= GetFromDate() %>', '<%= GetToDate() %>', '<%= selectExcelUnionExport.ClientID %>', '<%= selectStationForSalaryExport.ClientID %>', '<%= ddlOrderBy.ClientID %>')" />
    <input type="button" value="Exportera avtalet till Excel" onclick="ExportUnionDealExcel('<%= GetFromDate() %>', '<%= GetToDate() %>', '<%= selectExcelUnionExport.ClientID %>', '<%= ddlOrderBy.ClientID %>')" />
    <asp:PlaceHolder ID="phVismaBtn" runat="server"><input type="button" value="Exportera till Visma" onclick="ExportSalaryFile('visma', '<%= GetFromDate() %>', '<%= GetToDate() %>', '<%= selectExcelUnionExport.ClientID %>', '<%= selectStationForSalaryExport.ClientID %>')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="phPaXmlBtn" runat="server"><input type="button" value="Exportera till PAXml" onclick="ExportSalaryFile('paxml', '<%= GetFromDate() %>', '<%= GetToDate() %>', '<%= selectExcelUnionExport.ClientID %>', '<%= selectStationForSalaryExport.ClientID %>')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="phHogiaSchemaBtn" runat="server"><input type="button" value="Exportera schema till Hogia" onclick="ExportSalaryFile('hogiaschema', '<%= GetFromDate() %>', '<%= GetToDate() %>', '<%= selectExcelUnionExport.ClientID %>', '<%= selectStationForSalaryExport.ClientID %>')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="phHogiaExceptionsBtn" runat="server"><input type="button" value="Exportera avvikelser till Hogia" onclick="ExportSalaryFile('hogiaexceptions', '<%= GetFromDate() %>', '<%= GetToDate() %>', '<%= selectExcelUnionExport.ClientID %>', '<%= selectStationForSalaryExport.ClientID %>')" /></asp:PlaceHolder>
</div>
<script type="text/javascript">
// Löneprogram: the company's program is chosen in the list (a new one, not yet in it, is added by its name).
function ShowPayrollSoftware(list, name) {
    PageMethod('MethodProxy/Schema2.aspx/GetPayrollPkIdByCompany', {}, function (id) {
        if (id <= 0) return;
        if (name && !$(list).find('option[value="' + id + '"]').length) $('<option>').val(id).text(name).insertBefore($(list).find('option[value="0"]'));
        $(list).val(id);
    });
}

// Stores the chosen program as the company's; "--Lägg till löneprogram--" (0) asks for the name of a new program.
function SavePayrollSoftware(list) {
    var isNew = list.value == '0', name = isNew ? prompt('Det nya löneprogrammets namn:') : $(list).find('option:selected').text();
    if (!name) return ShowPayrollSoftware(list);
    PageMethod('MethodProxy/Schema2.aspx/AddOrCreatePayrollSoftwareToCompany', { payrollId: isNew ? '' : list.value, payrollName: name }, function (ok) {
        if (ok) ShowPayrollSoftware(list, name);
        else alert('Löneprogrammet kunde inte sparas.');
    });
}

$(function () { ShowPayrollSoftware(document.getElementById('<%= exportPayrollSoftware.ClientID %>')); });
</script>
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><h3><%# SetCurrentList((SalaryReportHelper.UnionDealList)Container.DataItem) %><%# HttpUtility.HtmlEncode(Eval("UnionDealName")) %></h3>
    <asp:Repeater ID="repGroups" runat="server" DataSource='<%# GetGroupListBySortOrder((SalaryReportHelper.UnionDealList)Container.DataItem) %>'><ItemTemplate><h4><%# SetCurrentSortGroup((string)Eval("Value")) %><%# GetTitleIcon() %><%# HttpUtility.HtmlEncode(Eval("Key")) %></h4>
        <asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUsersForCurrentList((string)Eval("Value")) %>'><ItemTemplate><div class="salaryUser">
            <b><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></b> Anst. tim: <%# GetUserEmploymentRate((tblUsers)Container.DataItem) %> Tidbank: <%# GetUserBankHours((tblUsers)Container.DataItem) %>
            <table class="list">
            <tr><th>Datum</th><th>Pass</th><th>Schema</th><th>Schematid</th><th>Attesterad tid</th><th>Frånvaro</th></tr>
            <asp:Repeater ID="repEvents" runat="server" DataSource='<%# GetEventsFromUserAndSortOrder((string)Eval("pkId")) %>'><ItemTemplate><tr class="<%# GetRowCss((tblEvent)Container.DataItem) %> <%# GetAttestedCss((tblEvent)Container.DataItem) %>"><td><%# Eval("dateStart", "{0:yyyy-MM-dd}") %></td><td><%# GetEventTitle((tblEvent)Container.DataItem) %></td><td><%# HttpUtility.HtmlEncode(GetSchemaAndStation((tblEvent)Container.DataItem)) %></td><td><%# GetOriginalStartTime((tblEvent)Container.DataItem) %>-<%# GetOriginalEndTime((tblEvent)Container.DataItem) %></td><td><%# GetAttestedStartTime((tblEvent)Container.DataItem) %>-<%# GetAttestedEndTime((tblEvent)Container.DataItem) %></td><td><%# GetAbsenceTitle((tblEvent)Container.DataItem) %></td></tr></ItemTemplate></asp:Repeater>
            </table>
            <div class="salarySum"><asp:Repeater ID="repSum" runat="server" DataSource='<%# GetUserTotalHoursForSort((string)Eval("pkId")) %>'><ItemTemplate><span class="<%# GetEventHourSumClass((string)Eval("Key")) %>"><%# HttpUtility.HtmlEncode(Eval("Key")) %>: <%# GetObValue((decimal)Eval("Value")) %></span> </ItemTemplate></asp:Repeater></div>
        </div></ItemTemplate></asp:Repeater>
    </ItemTemplate></asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</asp:PlaceHolder>
</asp:PlaceHolder>
