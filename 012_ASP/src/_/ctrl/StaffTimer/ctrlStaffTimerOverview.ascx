<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStaffTimerOverview.ascx.cs" Inherits="ctrl_StaffTimer_ctrlStaffTimerOverview" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<div class="staffTimerOverview">
<h3>Personalliggare <%= HttpUtility.HtmlEncode(CurrentStationName) %></h3>
<asp:HiddenField ID="hfStationId" runat="server" />
<asp:PlaceHolder ID="phStationSelecter" runat="server">
    <p>Kostnadsställe <select id="selStaffTimerStation" onchange="$('#<%= hfStationId.ClientID %>').val(this.value); StaffTimerOverviewTab(StaffTimerOverviewTab.current);">
        <option value="alla">- Alla -</option>
        <asp:Repeater ID="ddlStations" runat="server"><ItemTemplate><option value="<%# ((tblStation)Container.DataItem).pkId %>"><%# HttpUtility.HtmlEncode(((tblStation)Container.DataItem).name) %></option></ItemTemplate></asp:Repeater>
    </select></p>
</asp:PlaceHolder>
<p class="staffTimerOverviewTabs">
    <asp:PlaceHolder ID="phTaxTabSelect" runat="server"><a href="#" onclick="return StaffTimerOverviewTab('taxList');">I dag</a></asp:PlaceHolder>
    <asp:PlaceHolder ID="phHistoryTabSelect" runat="server"><a href="#" onclick="return StaffTimerOverviewTab('historyList');">Historik</a></asp:PlaceHolder>
    <asp:PlaceHolder ID="phLoggedInTabSelect" runat="server" Visible="false"><a href="#" onclick="return StaffTimerOverviewTab('adminList');">Instämplade</a></asp:PlaceHolder>
    <asp:PlaceHolder ID="phLogTabSelect" runat="server" Visible="false"><a href="#" onclick="return StaffTimerOverviewTab('log');">Logg</a></asp:PlaceHolder>
</p>
<asp:PlaceHolder ID="phTaxTab" runat="server"><div class="staffTimerTab" id="taxList"></div></asp:PlaceHolder>
<asp:PlaceHolder ID="phHistoryTab" runat="server"><div class="staffTimerTab" id="historyList"></div></asp:PlaceHolder>
<asp:PlaceHolder ID="phLoggedInTab" runat="server" Visible="false"><div class="staffTimerTab" id="adminList"></div></asp:PlaceHolder>
<asp:PlaceHolder ID="phLogTab" runat="server" Visible="false"><div class="staffTimerTab" id="log">
    <p>Från <input type="text" class="stDateStart" value="<%= DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd") %>" size="10" /> till <input type="text" class="stDateEnd" value="<%= DateTime.Today.ToString("yyyy-MM-dd") %>" size="10" />
    <a href="#" class="stShow">Visa</a></p><div class="stList"></div></div></asp:PlaceHolder>
</div>
<script type="text/javascript">
    // Loads a tab of the ledger (~/Ajax/stafftimer/staffTimerTabs.aspx, the log ~/Ajax/stafftimer/staffTimerLog.aspx) for the chosen cost centre.
    function StaffTimerOverviewTab(tab, dateStart, dateEnd) {
        StaffTimerOverviewTab.current = tab;
        $('.staffTimerTab').hide();
        var div = $('#' + tab).show(), station = $('#<%= hfStationId.ClientID %>').val();
        var dates = dateStart ? '&datestart=' + dateStart + '&dateend=' + dateEnd : '';
        if (tab == 'log') {
            if (!dateStart) dates = '&datestart=' + div.find('.stDateStart').val() + '&dateend=' + div.find('.stDateEnd').val();
            div.find('.stList').load('/Ajax/stafftimer/staffTimerLog.aspx?stationid=' + station + dates + ' #staffTimerLog');
        }
        else div.load('/Ajax/stafftimer/staffTimerTabs.aspx?tabtype=' + tab + '&stationid=' + station + dates + ' #staffTimerTabs');
        return false;
    }
    $(document).on('click', '.staffTimerTab .stShow', function () {
        var div = $(this).closest('.staffTimerTab');
        StaffTimerOverviewTab(div.attr('id'), div.find('.stDateStart').val(), div.find('.stDateEnd').val());
        return false;
    });
    $(function () { StaffTimerOverviewTab($('#adminList').length ? 'adminList' : 'taxList'); });
</script>
