<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="staffTimerTabs.aspx.cs" Inherits="Ajax_stafftimer_staffTimerTabs" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<div id="staffTimerTabs">
<asp:PlaceHolder ID="phDatepickers" runat="server" Visible="false">
    <p>Från <input type="text" class="stDateStart" value="<%= dateStart.ToString("yyyy-MM-dd") %>" size="10" /> till <input type="text" class="stDateEnd" value="<%= dateEnd.ToString("yyyy-MM-dd") %>" size="10" />
    <a href="#" class="stShow">Visa</a></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phPrint" runat="server"><p><a href="#" onclick="window.print(); return false;">Skriv ut</a></p></asp:PlaceHolder>
<asp:PlaceHolder ID="phNoEventsLoaded" runat="server"><p>Inga stämplingar att visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerList" runat="server">
<table class="staffTimerList">
    <tr><th>Namn</th><th>Personnummer</th><th>Kostnadsställe</th><th>Schema</th><th>In</th><th>Ut</th><th>Kommentar</th><th></th></tr>
    <asp:Repeater ID="repPresentStaff" runat="server"><ItemTemplate>
    <tr data-stafftimeid="<%# ((tblStaffTime)Container.DataItem).pkId %>">
        <td><%# HttpUtility.HtmlEncode(GetUsersFullName((tblStaffTime)Container.DataItem)) %></td>
        <td><%# GetUserPersNr((tblStaffTime)Container.DataItem) %></td>
        <td><%# HttpUtility.HtmlEncode(GetStationName((tblStaffTime)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(GetSchemaName((tblStaffTime)Container.DataItem)) %></td>
        <td><%# ((tblStaffTime)Container.DataItem).DateIn.HasValue ? ((tblStaffTime)Container.DataItem).DateIn.Value.ToString("yyyy-MM-dd HH:mm") : "" %></td>
        <td><%# ((tblStaffTime)Container.DataItem).DateOut.HasValue ? ((tblStaffTime)Container.DataItem).DateOut.Value.ToString("yyyy-MM-dd HH:mm") : "" %></td>
        <td><%# HttpUtility.HtmlEncode(((tblStaffTime)Container.DataItem).ComentIn) %> <%# HttpUtility.HtmlEncode(((tblStaffTime)Container.DataItem).ComentOut) %></td>
        <td><%# ShowAdminTool((tblStaffTime)Container.DataItem) ? "<a href=\"#\" onclick=\"OpenDialog('/Ajax/StaffTimerLogOutUser.aspx?i=" + ((tblStaffTime)Container.DataItem).pkId + "', 'Stämpla ut', 420, 320); return false;\">Stämpla ut</a> <a href=\"#\" onclick=\"OpenDialog('/Ajax/StaffTimerEditItem.aspx?i=" + ((tblStaffTime)Container.DataItem).pkId + "', 'Ändra stämpling', 420, 320); return false;\">Ändra</a>" : "" %></td>
    </tr>
    </ItemTemplate></asp:Repeater>
</table>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phNotSignedInList" runat="server" Visible="false">
<h4>Schemalagda men inte instämplade</h4>
<table class="staffTimerList">
    <tr><th>Namn</th><th>Pass</th><th>Datum</th><th>Tid</th><th>Kostnadsställe</th><th>Schema</th></tr>
    <asp:Repeater ID="repNotSignedIn" runat="server"><ItemTemplate>
    <tr><td><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("EventDescription")) %></td><td><%# Eval("DateString") %></td>
        <td><%# Eval("StartTimeString") %>-<%# Eval("EndTimeString") %></td><td><%# HttpUtility.HtmlEncode(Eval("StationName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("SchemaName")) %></td></tr>
    </ItemTemplate></asp:Repeater>
</table>
</asp:PlaceHolder>
</div>
</form>
</body>
</html>
