<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlStartPageCurrentEvents.ascx.cs" Inherits="ctrl_schema_ctrlStartPageCurrentEvents" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<div class="startEvents">
    <h3>Dina kommande pass</h3>
    <table class="list">
    <% foreach (tblEvent ev in sm.GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(7), IxbeDex.CurrentUser.User.pkId).Where(ev => ev.dateStart >= DateTime.Today).OrderBy(ev => ev.dateStart)) { %>
        <tr><td><%= ev.dateStart.ToString("ddd yyyy-MM-dd") + string.Format(" {0:hh\\:mm}-{1:hh\\:mm}", ev.tblEventType.TimeStart, ev.tblEventType.TimeEnd) %></td><td><img src="<%= DrawEventImage(ev) %>" alt="<%: ev.tblEventType.Name %>" /></td><td><%: GetLable(ev) %><br /><%= GetComment(ev) %></td></tr>
    <% } %>
    </table>
</div>
