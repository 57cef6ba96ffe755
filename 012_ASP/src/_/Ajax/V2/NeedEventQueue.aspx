<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_V2_NeedEventQueue.aspx.cs" Inherits="Ajax_V2_NeedEventQueue" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><script src="/static/js/js.aspx"></script><title></title></head>
<body>
<form id="form1" runat="server">
<p>Lediga behov: <%= AvailableNeeds %>. I kö: <%= ListCount %>.</p>
<asp:Repeater ID="userQueue" runat="server">
    <HeaderTemplate><table class="list"><tr><th>Namn</th><th>Anmäld</th><th></th></tr></HeaderTemplate><ItemTemplate><tr data-uid="<%# Eval("fkUserId") %>"><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><%# Eval("createdDateTime", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# (int)Eval("booked") != 0 ? "Bokad" : "<input type=\"button\" value=\"Boka\" onclick=\"book('" + Eval("fkUserId") + "')\" />" %></td></tr></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<div id="divResult"></div>
</form>
<script type="text/javascript">
    // the free needs of the day, booked one at a time
    var eventsToBook = <%= EventsToBookJson %>;
    function book(userId) {
        PageMethod('<%= ResolveUrl("~/MethodProxy/Schema2.aspx/StaffNeedsQueueBookUser") %>', { userToBook: userId, eventTypeId: '<%= HttpUtility.JavaScriptStringEncode(EventTypeId) %>',
            eventDate: '<%= HttpUtility.JavaScriptStringEncode(Date) %>', eventId: eventsToBook.length ? eventsToBook[0].Id : '' },
            function (d) { if (d.status == 0) parent.CloseDialog(true); else $('#divResult').text(d.message); });
    }
</script>
</body>
</html>
