<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_UserAttestTimesInfo.ascx.cs" Inherits="Ajax_UserAttestTimesInfo" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<asp:Repeater ID="repUserHours" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Datum</th><th>Pass</th><th>Schema</th><th>Stämplat</th><th>Attest</th><th>Rast</th><th>Frånvaro</th><th>Attesterad av</th></tr></HeaderTemplate><ItemTemplate><tr id="<%# Eval("pkId") %>" class="<%# GetRowCss((tblEvent)Container.DataItem) %> <%# GetAttestClass((tblEvent)Container.DataItem) %> <%# GetMatchingTimesClass((tblEvent)Container.DataItem) %>" data-attested="<%# GetAttestedId((tblEvent)Container.DataItem) %>" data-stafftimerid="<%# GetStaffTimerIdFromEvent((tblEvent)Container.DataItem) %>" data-schemaid="<%# Eval("FkSchemaId") %>"><td><%# Eval("dateStart", "{0:ddd yyyy-MM-dd}") %></td><td><%# HttpUtility.HtmlEncode(GetEventDisplayName((tblEvent)Container.DataItem)) %> <%# HttpUtility.HtmlEncode(GetSchemaNameFromEvent((tblEvent)Container.DataItem)) %></td><td><%# GetSchemaDispStartTime((tblEvent)Container.DataItem) %>-<%# GetSchemaDispEndTime((tblEvent)Container.DataItem) %></td><td><%# GetStaffTimeDispStartTime((tblEvent)Container.DataItem) %>-<%# GetStaffTimeDispEndTime((tblEvent)Container.DataItem) %></td><td><input type="text" class="tbStart" value="<%# GetStartTime((tblEvent)Container.DataItem) %>" />-<input type="text" class="tbEnd" value="<%# GetEndTime((tblEvent)Container.DataItem) %>" /></td><td><%# GetBreakTime((tblEvent)Container.DataItem) %></td><td><%# GetAbsenceStatus((tblEvent)Container.DataItem) %> <%# HttpUtility.HtmlEncode(GetComment((tblEvent)Container.DataItem)) %></td><td><%# GetAttesterName((tblEvent)Container.DataItem) %> <%# GetAttesterDate((tblEvent)Container.DataItem) %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<script type="text/javascript">
function UpdateFlexTime(eventId, ok, fail) { PageMethods.UpdateFlexTime(eventId, ok, fail); }
function AttestTimes(eventInfo, ok, fail) { PageMethods.AttestTimes(eventInfo, ok, fail); }
</script>
</form>
</body>
</html>
