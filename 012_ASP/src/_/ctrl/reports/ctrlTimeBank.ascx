<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTimeBank.ascx.cs" Inherits="ctrl_reports_ctrlTimeBank" %>
<h1>Tidbank</h1>
<div class="reportFilter">
    Period <asp:TextBox ID="tbDateStart" runat="server" CssClass="date" /> - <asp:TextBox ID="tbDateEnd" runat="server" CssClass="date" />
    <input type="button" value="Visa" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>" />
</div>
<table class="list timeBank">
<tr><th>Namn</th><th>Grupp</th><th>Anst. tid</th><th>Schema</th><th>Attesterat</th><th>Attesterat - schema</th><th>Attesterat - anst. tid</th><th>Tidbank</th><th>Förslag ny tidbank</th><th>Ny tidbank (min) per datum</th><th></th></tr>
<asp:Repeater ID="repTimeBankSummary" runat="server">
    <ItemTemplate><tr class="<%# (bool)Eval("FullAccess") ? "" : "partAccess" %>"><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("EmpGroup")) %></td><td><%# Eval("EmploymentRate") %></td><td><%# Eval("ScheduelledHoursString") %></td><td><%# Eval("AttestedHoursString") %></td><td><%# Eval("AttestedMinusScheduelled") %></td><td><%# Eval("AttestedMinusEmploymentRate") %></td><td><%# Eval("CurrentBank") %> (<%# Eval("TimeBankLastUpdate") %>)</td><td><%# Eval("SuggestedNewBank") %></td>
        <td><input type="text" id="tbTimeBank_<%# Eval("UserId") %>" size="6" /> <input type="text" id="tbTimeBankDate_<%# Eval("UserId") %>" size="10" value="<%# DateEnd.ToString("yyyy-MM-dd") %>" /> <input type="button" value="Spara" onclick="SaveTimeBank('<%# Eval("UserId") %>')" /></td>
        <td><a href="javascript:void(0)" onclick="OpenDialog('Ajax/timebank/UserTimeBankHistory.aspx?uid=<%# Eval("UserId") %>', 'Tidbank: historik', 700, 450)">Historik</a></td></tr></ItemTemplate>
</asp:Repeater>
<tr><th colspan="11">Personal utan pass i perioden</th></tr>
<asp:Repeater ID="repTimeBankSummaryAllStaff" runat="server">
    <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("EmpGroup")) %></td><td><%# Eval("EmploymentRate") %></td><td><%# Eval("ScheduelledHoursString") %></td><td><%# Eval("AttestedHoursString") %></td><td><%# Eval("AttestedMinusScheduelled") %></td><td><%# Eval("AttestedMinusEmploymentRate") %></td><td><%# Eval("CurrentBank") %> (<%# Eval("TimeBankLastUpdate") %>)</td><td><%# Eval("SuggestedNewBank") %></td>
        <td><input type="text" id="tbTimeBank_<%# Eval("UserId") %>" size="6" /> <input type="text" id="tbTimeBankDate_<%# Eval("UserId") %>" size="10" value="<%# DateEnd.ToString("yyyy-MM-dd") %>" /> <input type="button" value="Spara" onclick="SaveTimeBank('<%# Eval("UserId") %>')" /></td>
        <td><a href="javascript:void(0)" onclick="OpenDialog('Ajax/timebank/UserTimeBankHistory.aspx?uid=<%# Eval("UserId") %>', 'Tidbank: historik', 700, 450)">Historik</a></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<script type="text/javascript">
// Saves the user's time bank (minutes) as of the date through the time bank's page method; the report is then shown anew.
function SaveTimeBank(userId) {
    PageMethod('Ajax/timebank/TimeBank.aspx/UpdateUserTimebank', { userId: userId, date: $('#tbTimeBankDate_' + userId).val(), timeToBank: $('#tbTimeBank_' + userId).val() }, function (answer) {
        if (answer == 'ok') <%= Page.ClientScript.GetPostBackEventReference(this, "setDate:1") %>;
        else alert(answer);
    });
}
</script>
