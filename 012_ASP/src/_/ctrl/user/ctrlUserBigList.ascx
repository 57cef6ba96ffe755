<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserBigList.ascx.cs" Inherits="ctrl_user_ctrlUserBigList" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<asp:Repeater ID="repUserList" runat="server">
    <HeaderTemplate><table class="list userBigList"><tr><th>Namn</th><th>Personalgrupp</th><th>Mobil</th><th>Anst.nr</th><th>Personnummer</th><th>Adress</th><th>Postnr</th><th>Ort</th><th>Clearingnr</th><th>Kontonr</th><th>Lönetyp</th><th>Lön</th><th>Kompetenser</th><th>Övrigt</th></tr></HeaderTemplate>
    <ItemTemplate><tr>
        <td><a href="#" onclick="OpenDialog('/Ajax/UserInfo.aspx?uid=<%# Eval("pkId") %>', 'Kontaktuppgifter', 420, 320); return false;"><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></a></td>
        <td><%# HttpUtility.HtmlEncode(GetEmployeeGroupName((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(GetPhoneNumber((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(GetEmployeeNumber((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(GetPersonalNumber((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(Eval("Adress")) %></td>
        <td><%# HttpUtility.HtmlEncode(GetZipCode((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(Eval("City")) %></td>
        <td><%# HttpUtility.HtmlEncode(GetClearingNumber((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(GetAccountNumber((tblUsers)Container.DataItem)) %></td>
        <td><%# GetSalaryType((tblUsers)Container.DataItem) %></td>
        <td><%# GetSalary((tblUsers)Container.DataItem) %></td>
        <td><%# HttpUtility.HtmlEncode(GetCompetences((tblUsers)Container.DataItem)) %></td>
        <td><%# HttpUtility.HtmlEncode(GetFreeText((tblUsers)Container.DataItem)) %></td>
    </tr></ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
