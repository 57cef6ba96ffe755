<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlOvertimeReport.ascx.cs" Inherits="ctrl_reports_ctrlOvertimeReport" %>
<h1>Komptid</h1>
<div class="reportFilter">
    <asp:HiddenField ID="hfLoadUser" runat="server" />
    <asp:Repeater ID="repCurrentUserList" runat="server">
        <HeaderTemplate>Anställd <select id="selLoadUser" onchange="document.getElementById('<%# hfLoadUser.ClientID %>').value = this.value"><option value="-1">-- Alla med komptid --</option></HeaderTemplate>
        <ItemTemplate><option value="<%# Eval("pkId") %>" <%# (string)Eval("pkId") == hfLoadUser.Value ? "selected" : "" %>><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></option></ItemTemplate>
        <FooterTemplate></select></FooterTemplate>
    </asp:Repeater>
    <input type="button" value="Visa" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "load:1") %>" />
</div>
<asp:PlaceHolder ID="phEmptyList" runat="server"><p>Välj anställd och tryck på Visa.</p></asp:PlaceHolder>
<asp:PlaceHolder ID="phHasDate" runat="server" Visible="false">
<asp:Repeater ID="repEventList" runat="server">
    <ItemTemplate><%# SetCurrentList((ctrl_reports_ctrlOvertimeReport.CompanyUserList)Container.DataItem) %>
    <asp:Repeater ID="repGroups" runat="server" DataSource='<%# GetGroupListBySortOrder() %>'><ItemTemplate><%# SetCurrentSortGroup((string)Eval("Value")) %>
        <table class="list">
        <tr><th>Namn</th><th>Komptid (min)</th><th></th></tr>
        <asp:Repeater ID="repUsers" runat="server" DataSource='<%# GetUsersForCurrentList() %>'><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td>
            <td><asp:Repeater ID="repOvertime" runat="server" DataSource='<%# ListUsersAndOvertimes((string)Eval("pkId")) %>'><ItemTemplate><input type="text" id="tbOvertime_<%# Eval("Users.pkId") %>" value="<%# Eval("Overtime.saldo") %>" size="6" <%# IsDisabled() %> /> <input type="button" value="Spara" style="<%# IsAdmin() %>" onclick="SaveOvertimeSaldo('<%# Eval("Users.pkId") %>')" /></ItemTemplate></asp:Repeater></td>
            <td><a href="javascript:void(0)" onclick="OpenDialog('Ajax/overtime/OvertimeHistory.aspx?id=<%# Eval("pkId") %>', 'Komptid: historik', 700, 450)">Historik</a></td></tr></ItemTemplate></asp:Repeater>
        </table>
    </ItemTemplate></asp:Repeater>
    </ItemTemplate>
</asp:Repeater>
</asp:PlaceHolder>
<script type="text/javascript">
// Saves the user's new comp-time saldo (minutes) through the schedule's page method.
function SaveOvertimeSaldo(userId) {
    PageMethod('MethodProxy/Schema2.aspx/ChangeOvertimeSaldoForUser', { userPkId: userId, newOvertimeSaldo: $('#tbOvertime_' + userId).val() }, function (ok) {
        alert(ok ? 'Komptiden är sparad.' : 'Komptiden kunde inte sparas, ange minuter som ett heltal.');
    });
}
</script>
