<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ajax_invoiceInfo_customerInfo.aspx.cs" Inherits="Ajax_invoiceInfo_customerInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Kund</title>
<link rel="stylesheet" href="/static/css/css.aspx" />
<script src="/static/js/js.aspx"></script>
</head>
<body>
<% if (customerResult != null) { %>
<div class="customerInfo">
    <h3><%= HttpUtility.HtmlEncode(customerResult.customerName) %></h3>
    <table>
        <tr><td>Kundnr</td><td><%= HttpUtility.HtmlEncode(customerResult.customerNr) %></td></tr>
        <tr><td>Adress</td><td><%= HttpUtility.HtmlEncode(customerResult.address) %></td></tr>
        <tr><td>Postnr och ort</td><td><%= customerResult.zipCode %> <%= HttpUtility.HtmlEncode(customerResult.city) %></td></tr>
        <tr><td>Telefon</td><td><%= HttpUtility.HtmlEncode(customerResult.telephone) %></td></tr>
        <tr><td>E-post</td><td><%= HttpUtility.HtmlEncode(customerResult.email) %></td></tr>
    </table>
</div>
<% } %>
<div id="basis"></div>
<div id="basisActivities"></div>
<script type="text/javascript">
// The basis of the period asked for (sd, ed): from reported time (b=tidrapport) or from the schedule (b=schema).
$(function () {
    var q = location.search;
    if (/[?&]b=schema/.test(q)) {
        $('#basis').load('/Ajax/invoiceInfo/projectSummary.aspx' + q + ' #form1 > :not(input)');
        $('#basisActivities').load('/Ajax/invoiceInfo/projectActivitySummary.aspx' + q + ' #form1 > :not(input)');
    } else {
        $('#basis').load('/Ajax/tidrapport/invoiceTimeReport.aspx' + q + ' #basis > *');
    }
});
</script>
</body>
</html>
