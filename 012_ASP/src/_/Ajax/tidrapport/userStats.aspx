<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_tidrapport_userStats.aspx.cs" Inherits="Ajax_tidrapport_userStats" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title>
<script src="/static/js/js.aspx"></script>
</head>
<body>
<form id="form1" runat="server">
<div id="userStatsList" data-user="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString["u"] ?? CurrentState.CurrentStaffId) %>" data-date="<%= monthstart.ToString("yyyy-MM-dd") %>">
<h4>Rapporterat <%= monthstart.ToString("yyyy-MM-dd") %> - <%= monthend.ToString("yyyy-MM-dd") %></h4>
<table class="list"><tr><th>Datum</th><th>Kund / projekt</th><th>Tid</th><th>Timmar</th></tr></table>
</div>
<script type="text/javascript">
    // Lists the person's reported time of the month (page method GetProjectsAndTimeByUserId).
    function UserStatsLoad() {
        var div = $('#userStatsList');
        PageMethod('/Ajax/tidrapport/userStats.aspx/GetProjectsAndTimeByUserId', { userid: div.attr('data-user'), date: div.attr('data-date') }, function (rows) {
            $.each(rows, function (i, r) {
                div.find('table').append($('<tr>').append($('<td>').text(r.date), $('<td>').text(r.ProjectName), $('<td>').text(r.starttime + '-' + r.endtime), $('<td>').text(r.totalhours)));
            });
        }, function () { div.find('table').after($('<p>').text('Tiderna kunde inte hämtas.')); });
    }
    $(UserStatsLoad);
</script>
</form>
</body>
</html>
