<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="staffTimerLog.aspx.cs" Inherits="Ajax_stafftimer_staffTimerLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<div id="staffTimerLog">
<asp:PlaceHolder ID="phNoEventsLoaded" runat="server"><p>Inga stämplingar att visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerList" runat="server">
<table class="staffTimerList">
    <asp:Repeater ID="repLogg" runat="server"><ItemTemplate>
    <%# GetCurrentDate((Ajax_stafftimer_staffTimerLog.StaffTimerEvent)Container.DataItem) %>
    <tr><td><%# GetTimeFromStaffTimerEventDate((Ajax_stafftimer_staffTimerLog.StaffTimerEvent)Container.DataItem) %></td>
        <td><%# GetLogInOrOutIndicator((Ajax_stafftimer_staffTimerLog.StaffTimerEvent)Container.DataItem) %></td>
        <td><%# HttpUtility.HtmlEncode(((Ajax_stafftimer_staffTimerLog.StaffTimerEvent)Container.DataItem).user.FullName) %></td>
        <td><%# HttpUtility.HtmlEncode(((Ajax_stafftimer_staffTimerLog.StaffTimerEvent)Container.DataItem).station.name + " / " + ((Ajax_stafftimer_staffTimerLog.StaffTimerEvent)Container.DataItem).schema.name) %></td></tr>
    </ItemTemplate></asp:Repeater>
</table>
</asp:PlaceHolder>
</div>
</form>
</body>
</html>
