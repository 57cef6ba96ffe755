<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSchemaTaxiUsers.ascx.cs" Inherits="ctrl_taxi_ctrlSchemaTaxiUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlSchemaType3" Src="~/ctrl/schema/ctrlSchemaType3.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_inner_ctrlTaxiSchemaPicker" Src="~/ctrl/inner/ctrlTaxiSchemaPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema" Src="~/ctrl/ContextMenu/ctrlContextMenuTaxiPersonalSchema.ascx" %>
<%@ Import Namespace="System.Linq" %>
<uc:ctrl_inner_ctrlTaxiSchemaPicker ID="ctrlTaxiSchemaPicker1" runat="server" />
<%-- the drivers' week on the taxi schema: a row per driver booked in it (UserList) with the shifts the driver is booked on; a
     shift's menu is the taxi one, for the schema's owners and those who may edit their own shifts (the rights of the
     schema's general week, which is not shown: it groups the shifts by their owner, the vehicles' placeholder user) --%>
<% ctrlContextMenuTaxiPersonalSchema1.IsOwnerSchema = ctrlSchemaUser1.IsOwnerSchema(); ctrlContextMenuTaxiPersonalSchema1.CanEditOwnEvents = ctrlSchemaUser1.CanEditOwnEvents(); %>
<uc:ctrl_ContextMenu_ctrlContextMenuTaxiPersonalSchema ID="ctrlContextMenuTaxiPersonalSchema1" runat="server" />
<uc:ctrl_schema_ctrlSchemaType3 ID="ctrlSchemaUser1" runat="server" Visible="false" />
<script type="text/javascript" src="<%= ResolveUrl("~/static/js/ctrlSchemaType3/SchemaType1.aspx") %>"></script>
<p><a href="?d=<%= StartDate.AddDays(-7).ToString("yyyy-MM-dd") %>">&laquo; Föregående vecka</a>
    <b>Vecka <%= GlobalFunctions.getISOWeek(StartDate.AddDays(3)) %></b>
    <a href="?d=<%= StartDate.AddDays(7).ToString("yyyy-MM-dd") %>">Nästa vecka &raquo;</a></p>
<table id="schemaTable" class="schema-week">
<tr><th>Förare</th><% for (DateTime day = StartDate; day <= EndDate; day = day.AddDays(1)) { %><th><%= day.ToString("dddd") %><br/><%= day.ToString("yyyy-MM-dd") %></th><% } %></tr>
<% foreach (var user in UserList) { %><tr><td><%= HttpUtility.HtmlEncode(user.FirstName + " " + user.LastName) %></td>
    <% for (DateTime day = StartDate; day <= EndDate; day = day.AddDays(1)) { %><td class="schema-day" data-user="<%= user.pkId %>" data-date="<%= day.ToString("yyyy-MM-dd") %>"><% foreach (var ev in GetEventsForUser(user).Where(ev => ev.dateStart.Date == day)) { %><div class="schema-event" data-id="<%= ev.pkId %>" data-et="<%= ev.tblEventType.pkId %>" data-user="<%= user.pkId %>" data-date="<%= day.ToString("yyyy-MM-dd") %>"><%= HttpUtility.HtmlEncode(ev.tblEventType.DisplayDateLable + " " + ev.tblEventType.Name + " (" + ev.tblObject.objectName + ")") %></div><% } %></td><% } %></tr>
<% } %></table>
<% if (UserList.Count == 0) { %><p>Inga förare är bokade den här veckan.</p><% } %>
<script type="text/javascript">
    // the taxi menu on a shift (CurrentEvent: the shift, its driver, its day); a dialog that changed something loads the week anew
    var schemaId = '<%= CurrentSchema.pkId %>';
    function DialogChanged() { location.reload(); }
    $('#schemaTable .schema-event').contextMenu('#divContextMenu', schemaMenuOn);
</script>
