<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTimeOverview.ascx.cs" Inherits="ctrl_tidrapport_ctrlTimeOverview" %>
<div class="timeOverview">
<h3>Tidsöversikt</h3>
<p>Personalgrupp <select id="selOverviewGroup" onchange="TimeOverviewGroup(this.value);"><option value="">- Alla -</option>
    <asp:Repeater ID="repEmployeeGroup" runat="server"><ItemTemplate><option value="<%# Eval("pkId") %>"><%# HttpUtility.HtmlEncode(Eval("name")) %></option></ItemTemplate></asp:Repeater></select>
Person <select id="selOverviewStaff" onchange="TimeOverviewStaff(this.value);">
    <asp:Repeater ID="repStaffList" runat="server"><ItemTemplate><option value="<%# Eval("pkId") %>" data-group="<%# Eval("FkEmployeeGroup") %>" <%# GetSelectedStaff((string)Eval("pkId")) %>><%# HttpUtility.HtmlEncode(Eval("FullName")) %></option></ItemTemplate></asp:Repeater></select></p>
<p><%= fakeuserwarning %></p>
<asp:PlaceHolder ID="phControls" runat="server"></asp:PlaceHolder>
<h4><%= HttpUtility.HtmlEncode(username) %>, vecka <%= strWeek %></h4>
<p><a href="?d=<%= strPrevWeek %>">&laquo; Föregående vecka</a> | <a href="?d=<%= strNextWeek %>">Nästa vecka &raquo;</a> | <a href="tidrapport.aspx?d=<%= strQueryDate %>">Visa veckans tidrapport</a></p>
<table class="list">
    <tr><td>Rapporterat veckan</td><td><%= userweektotal %></td></tr>
    <tr><td>Rapporterat månaden</td><td><%= usermonthtotal %></td></tr>
    <tr><td>Attesterat månaden</td><td><%= usermonthattested %></td></tr>
</table>
<p><a href="#" onclick="OpenDialog('/Ajax/tidrapport/userStats.aspx?d=<%= strQueryDate %>&u=<%= currentuserId %>', 'Månadens rapporter', 640, 480); return false;">Visa månadens rapporter</a></p>
</div>
<script type="text/javascript">
    // The chosen person's time is shown (the session's staff id, ~/Ajax/tidrapport/setStaffId.aspx).
    function TimeOverviewStaff(userId) {
        PageMethod('/Ajax/tidrapport/setStaffId.aspx/SetCurrentUser', { userId: userId }, function () { location.reload(); });
    }
    function TimeOverviewGroup(groupId) {
        $('#selOverviewStaff option').each(function () { $(this).toggle(!groupId || $(this).attr('data-group') == groupId); });
    }
</script>
