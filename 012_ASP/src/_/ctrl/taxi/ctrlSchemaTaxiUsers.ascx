<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTaxiUsers.ascx.cs" Inherits="ctrl_taxi_ctrlSchemaTaxiUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType3" Src="~/ctrl/schema/ctrlSchemaType3.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuTaxiPersonalSchema.ascx" %>
<%@ Import Namespace="System.Linq" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<%-- the drivers' month on the taxi schema: a row per driver booked in it (UserList) with the shifts the driver is booked on; a
     shift's menu is the taxi one, for the schema's owners and those who may edit their own shifts (the rights of the
     schema's general week, which is not shown: it groups the shifts by their owner, the vehicles' placeholder user) --%>
<% ctrlContextMenuTaxiPersonalSchema1.IsOwnerSchema = ctrlSchemaUser1.IsOwnerSchema(); ctrlContextMenuTaxiPersonalSchema1.CanEditOwnEvents = ctrlSchemaUser1.CanEditOwnEvents(); %>
<uc:ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema ID="ctrlContextMenuTaxiPersonalSchema1" runat="server" />
<uc:ctrl_schema_ctrlSchemaType3 ID="ctrlSchemaUser1" runat="server" Visible="false" />
<script type="text/javascript" src="<%= ResolveUrl("~/static/js/ctrlSchemaType3/SchemaType1.aspx") %>"></script>
<p><a href="?d=<%= StartDate.AddMonths(-1).ToString("yyyy-MM-dd") %>">&laquo; Föregående månad</a>
    <b><%= StartDate.ToString("MMMM yyyy") %></b>
    <a href="?d=<%= StartDate.AddMonths(1).ToString("yyyy-MM-dd") %>">Nästa månad &raquo;</a></p>
<table id="schemaTable" class="schema-week">
<tr><th>Förare</th><% for (DateTime day = StartDate; day <= EndDate; day = day.AddDays(1)) { %><th><%= day.ToString("ddd") %><br/><%= day.Day %></th><% } %></tr>
<% foreach (var user in UserList) { var events = GetEventsForUser(user); %><tr><td><%= HttpUtility.HtmlEncode(user.FirstName + " " + user.LastName) %></td>
    <% for (DateTime day = StartDate; day <= EndDate; day = day.AddDays(1)) { %><td class="schema-day" data-user="<%= user.pkId %>" data-date="<%= day.ToString("yyyy-MM-dd") %>"><% foreach (var ev in events.Where(ev => ev.dateStart.Date == day)) { %><div class="schema-event" data-id="<%= ev.pkId %>" data-et="<%= ev.tblEventType.pkId %>" data-user="<%= user.pkId %>" data-date="<%= day.ToString("yyyy-MM-dd") %>"><%= HttpUtility.HtmlEncode(ev.tblEventType.DisplayDateLable + " " + ev.tblEventType.Name) %></div><% } %></td><% } %></tr>
<% } %></table>
<% if (UserList.Count == 0) { %><p>Inga förare är bokade den här månaden.</p><% } %>
<script type="text/javascript">
    // the taxi menu on a shift (CurrentEvent: the shift, its driver, its day); a dialog that changed something loads the month anew
    var schemaId = '<%= CurrentSchema.pkId %>';
    function DialogChanged() { location.reload(); }
    $('#schemaTable .schema-event').contextMenu('#divContextMenu', schemaMenuOn);
</script>
