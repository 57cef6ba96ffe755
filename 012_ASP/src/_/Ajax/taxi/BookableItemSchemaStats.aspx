<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BookableItemSchemaStats.aspx.cs" Inherits="Ajax_taxi_BookableItemSchemaStats" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Statistik</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<h3>Pass per timme</h3>
<table class="list" id="tblCount"><tr><th>Tid</th><th>Bokade</th><th>Obokade</th><th>Totalt</th><th>Rekommenderat</th></tr></table>
<h3>Passens start och slut</h3>
<table class="list" id="tblChange"><tr><th>Start</th><th>Slut</th></tr></table>
<script type="text/javascript">
// The month (?d, else this month) of the chosen taxi schema: its shifts per hour (the hours that have any) and their start and end.
var month = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["d"] ?? thisMonth) %>';
function pad(n) { return (n < 10 ? '0' : '') + n; }
function day(ms) { var d = new Date(ms); return d.getUTCFullYear() + '-' + pad(d.getUTCMonth() + 1) + '-' + pad(d.getUTCDate()); }
function time(ms) { return pad(Math.floor(ms / 3600000)) + ':' + pad(Math.floor(ms / 60000) % 60); }
PageMethod('BookableItemSchemaStats.aspx/GetEventStatisticsForHighChartAsAjax', { date: month }, function (s) {
    var first = Date.UTC(+month.substr(0, 4), +month.substr(5, 2) - 1, 1);
    for (var i = 0; i < s.total.length; i++)
        if (s.total[i] > 0)
            $('#tblCount').append('<tr><td>' + day(first + i * 3600000) + ' ' + pad(i % 24) + ':00</td><td>' + s.booked[i] + '</td><td>' + s.unbooked[i] + '</td><td>' + s.total[i] + '</td><td>' + s.recommended[i] + '</td></tr>');
});
PageMethod('BookableItemSchemaStats.aspx/GetEventChangeStatisticsForHighChartAsAjax', { date: month }, function (c) {
    for (var i = 0; i < c.start.length; i++)
        $('#tblChange').append('<tr><td>' + day(c.start[i][0]) + ' ' + time(c.start[i][1]) + '</td><td>' + day(c.end[i][0]) + ' ' + time(c.end[i][1]) + '</td></tr>');
});
</script>
</body>
</html>
