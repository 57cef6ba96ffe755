<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimer.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimer" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<div class="staffTimer">
<h3>Personalliggare</h3>
<asp:PlaceHolder ID="phCompanyInfo" runat="server" Visible="false">
<table class="staffTimerCompany">
    <tr><td><asp:Label ID="Label1" runat="server" Text="Företag" /></td><td><asp:Label ID="tbCompanyName" runat="server" /></td></tr>
    <tr><td><asp:Label ID="Label2" runat="server" Text="Organisationsnummer" /></td><td><asp:Label ID="tbOrgnr" runat="server" /></td></tr>
    <tr><td><asp:Label ID="Label3" runat="server" Text="Arbetsplats" /></td><td><asp:Label ID="tbWorkplaceName" runat="server" /></td></tr>
    <tr><td><asp:Label ID="Label4" runat="server" Text="Adress" /></td><td><asp:Label ID="tbWorkplaceAddress" runat="server" /></td></tr>
</table>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phRefreshButton" runat="server" Visible="false"><a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "refreshLogins:1") %>">Uppdatera</a></asp:PlaceHolder>
<div id="divPrint" runat="server"><a href="#" onclick="window.print(); return false;">Skriv ut</a></div>
<asp:PlaceHolder ID="phTabsMyTime" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsAdmin" runat="server" Visible="false">
    <h4>Instämplade just nu</h4>
    Kostnadsställe <select onchange="staffTimerFilter(this, 'tblStaffTimerLogins');"><option value="">- Alla -</option>
        <asp:Repeater ID="repStations2" runat="server"><ItemTemplate><option><%# HttpUtility.HtmlEncode(((tblStation)Container.DataItem).name) %></option></ItemTemplate></asp:Repeater></select>
    <table id="tblStaffTimerLogins" class="staffTimerList">
        <tr><th>Namn</th><th>Personnummer</th><th>Kostnadsställe</th><th>Schema</th><th>In</th><th>Kommentar</th></tr>
        <asp:Repeater ID="repTaxOnlyLogins" runat="server"><ItemTemplate>
        <tr class="<%# GetTaxRowClass(((tblStaffTime)Container.DataItem).isChangeHistoryItem) %>" data-station="<%# HttpUtility.HtmlAttributeEncode(GetStationName((tblStaffTime)Container.DataItem)) %>">
            <td><%# HttpUtility.HtmlEncode(GetUsersFullName(((tblStaffTime)Container.DataItem).pkId)) %></td>
            <td><%# GetUserPersNr(((tblStaffTime)Container.DataItem).pkId) %></td>
            <td><%# HttpUtility.HtmlEncode(GetStationName((tblStaffTime)Container.DataItem)) %></td>
            <td><%# HttpUtility.HtmlEncode(GetSchemaName((tblStaffTime)Container.DataItem)) %></td>
            <td><%# ((tblStaffTime)Container.DataItem).DateIn.Value.ToString("yyyy-MM-dd HH:mm") %></td>
            <td><%# HttpUtility.HtmlEncode(((tblStaffTime)Container.DataItem).ComentIn) %></td>
        </tr>
        </ItemTemplate></asp:Repeater>
    </table>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phTabsTaxInspector" runat="server" Visible="false">
    <h4>In- och utstämplingar</h4>
    <asp:PlaceHolder ID="phTabsTaxInspectorDate" runat="server">
        Från <asp:TextBox ID="tbDateStart" runat="server" CssClass="datepicker" /> till <asp:TextBox ID="tbDateEnd" runat="server" CssClass="datepicker" />
        <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "setDate:1") %>">Visa</a>
    </asp:PlaceHolder>
    Kostnadsställe <select onchange="staffTimerFilter(this, 'tblStaffTimerHistory');"><option value="">- Alla -</option>
        <asp:Repeater ID="repStations" runat="server"><ItemTemplate><option><%# HttpUtility.HtmlEncode(((tblStation)Container.DataItem).name) %></option></ItemTemplate></asp:Repeater></select>
    <table id="tblStaffTimerHistory" class="staffTimerList">
        <tr><th>Namn</th><th>Personnummer</th><th>Kostnadsställe</th><th>Schema</th><th>In</th><th>Ut</th><th>Kommentar</th></tr>
        <asp:Repeater ID="repTaxInfo" runat="server"><ItemTemplate>
        <tr class="<%# GetTaxRowClass(((tblStaffTime)Container.DataItem).isChangeHistoryItem) %>" data-station="<%# HttpUtility.HtmlAttributeEncode(GetStationName((tblStaffTime)Container.DataItem)) %>">
            <td><%# HttpUtility.HtmlEncode(GetUsersFullName(((tblStaffTime)Container.DataItem).pkId)) %></td>
            <td><%# GetUserPersNr(((tblStaffTime)Container.DataItem).pkId) %></td>
            <td><%# HttpUtility.HtmlEncode(GetStationName((tblStaffTime)Container.DataItem)) %></td>
            <td><%# HttpUtility.HtmlEncode(GetSchemaName((tblStaffTime)Container.DataItem)) %></td>
            <td><%# ((tblStaffTime)Container.DataItem).DateIn.Value.ToString("yyyy-MM-dd HH:mm") %></td>
            <td><%# ((tblStaffTime)Container.DataItem).DateOut.HasValue ? ((tblStaffTime)Container.DataItem).DateOut.Value.ToString("yyyy-MM-dd HH:mm") : "" %></td>
            <td><%# HttpUtility.HtmlEncode(((tblStaffTime)Container.DataItem).ComentIn) %> <%# HttpUtility.HtmlEncode(((tblStaffTime)Container.DataItem).ComentOut) %></td>
        </tr>
        </ItemTemplate></asp:Repeater>
    </table>
</asp:PlaceHolder>
</div>
<script type="text/javascript">
    // Shows only the rows of the chosen cost centre.
    function staffTimerFilter(sel, table) {
        $('#' + table + ' tr[data-station]').each(function () { $(this).toggle(sel.value == '' || $(this).attr('data-station') == sel.value); });
    }
</script>
