<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditUsers.ascx.cs" Inherits="ctrl_user_ctrlEditUsers" %>
<%@ Register TagPrefix="uc" TagName="ctrl_competence_ctrlCompetenceList" Src="~/ctrl/competence/ctrlCompetenceList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserBigList" Src="~/ctrl/user/ctrlUserBigList.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlUserComboBox" Src="~/ctrl/user/ctrlUserComboBox.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<div class="editUser">
<p>Sök anställd <uc:ctrl_user_ctrlUserComboBox ID="CtrlUserComboBox1" runat="server" />
    <asp:CheckBox ID="cbShowAll" runat="server" AutoPostBack="true" Text="Visa inaktiva" /></p>
<table class="form">
    <tr><th>Förnamn</th><td><asp:TextBox ID="tbFirstname" runat="server" /></td></tr>
    <tr><th>Efternamn</th><td><asp:TextBox ID="tbLastname" runat="server" /></td></tr>
    <tr><th>Användarnamn</th><td><asp:TextBox ID="tbUsername" runat="server" /> <asp:Label ID="lblErrUsername" runat="server" CssClass="error" /></td></tr>
    <tr><th>Lösenord</th><td><asp:TextBox ID="tbPassword" runat="server" /> <asp:Label ID="lblErrPassword" runat="server" CssClass="error" /></td></tr>
    <tr><th>E-post</th><td><asp:TextBox ID="tbEmail" runat="server" /> <asp:Label ID="lblErrEmail" runat="server" CssClass="error" /></td></tr>
    <tr><th>Mobil</th><td><asp:TextBox ID="tbCellPhone" runat="server" /> <asp:Label ID="lblErrCellPhone" runat="server" CssClass="error" /></td></tr>
    <tr><th>Personnummer</th><td><asp:TextBox ID="tbPersonalNumber" runat="server" MaxLength="6" Width="60" /> - <asp:TextBox ID="tbPersonalNumber2" runat="server" MaxLength="4" Width="40" /></td></tr>
    <tr><th>Anställningsnummer</th><td><asp:TextBox ID="tbExternalEmployeeNumber" runat="server" /></td></tr>
    <tr><th>Adress</th><td><asp:TextBox ID="tbAdress" runat="server" /></td></tr>
    <tr><th>Postnummer</th><td><asp:TextBox ID="tbPostalCode" runat="server" /></td></tr>
    <tr><th>Ort</th><td><asp:TextBox ID="tbCity" runat="server" /></td></tr>
    <tr><th>Område</th><td><asp:TextBox ID="tbArea" runat="server" /></td></tr>
    <tr style="display:<%= DisplayTaxiDetails ? "" : "none" %>"><th>Taxinummer</th><td><asp:TextBox ID="tbTaxiNumber" runat="server" /></td></tr>
    <tr><th>Behörighet</th><td><asp:DropDownList ID="ddlLevel" runat="server"></asp:DropDownList> <asp:Label ID="lblErrUserlevel" runat="server" CssClass="error" /></td></tr>
    <tr><th>Personalgrupp</th><td><asp:DropDownList ID="ddlStaffGroup" runat="server" onchange="document.getElementById('divNewEmployeeGroup').style.display = this.value == '-1' ? 'block' : 'none';"></asp:DropDownList>
        <div id="divNewEmployeeGroup" style="display:<%= DivNewEmployeeDisplayValue %>">Ny personalgrupp <asp:TextBox ID="tbNewEmployeeGroup" runat="server" /></div></td></tr>
    <tr><th>Kollektivavtal</th><td><asp:DropDownList ID="ddlUserUnionDeal" runat="server"></asp:DropDownList></td></tr>
    <tr><th>Arbetstid per dag (minuter)</th><td><asp:TextBox ID="tbWorkMinutesPerDay" runat="server" /></td></tr>
    <tr><th>Status</th><td><asp:RadioButton ID="rbUserActive" runat="server" Text="Aktiv" Checked="true" /> <asp:RadioButton ID="rbUserInactive" runat="server" Text="Inaktiv" /></td></tr>
    <tr><th>Övrigt</th><td><asp:TextBox ID="tbComments" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
</table>

<h3>Scheman</h3>
<asp:CheckBox ID="cbUserCanViewAllSchema" runat="server" Text="Ser alla scheman" /><br />
<asp:Repeater ID="repSchemaList" runat="server">
    <ItemTemplate><label><input type="checkbox" name="cbSchemasToView" value="<%# Eval("pkId") %>" <%# IsSchemaVisible((string)Eval("pkId")) %> /><%# HttpUtility.HtmlEncode(Eval("name")) %></label><br /></ItemTemplate>
</asp:Repeater>

<h3>Kompetenser</h3>
<uc:ctrl_competence_ctrlCompetenceList ID="ctrlCompetenceList" runat="server" />

<asp:PlaceHolder ID="phSalaryTabSelect" runat="server"><h3>Lön</h3></asp:PlaceHolder>
<asp:PlaceHolder ID="phSalaryTab" runat="server">
<table class="form">
    <tr><th>Lönetyp</th><td><asp:RadioButtonList ID="rbSallaryType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Månadslön">Månadslön</asp:ListItem><asp:ListItem Value="Timlön" Selected="True">Timlön</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><th>Aktuell lön</th><td><asp:Label ID="lblCurrentSalary" runat="server" /></td></tr>
    <tr><th>Alternativ arbetsgivaravgift</th><td><asp:TextBox ID="tbAltEmployeeTax" runat="server" /></td></tr>
    <tr><th>Clearingnummer</th><td><asp:TextBox ID="tbClearingnummer" runat="server" /></td></tr>
    <tr><th>Kontonummer</th><td><asp:TextBox ID="tbKontonummer" runat="server" /></td></tr>
</table>
<table class="list" id="tblSalaryRows"><tr><th>Från</th><th>Till</th><th>Typ</th><th>Lön</th><th>Timlön</th><th></th></tr></table>
<p>Ny lönepost: från <input type="text" id="tbNewSalaryDate" placeholder="åååå-mm-dd" size="10" />
    <select id="ddlNewSalaryType"><option value="Timme">Timlön</option><option value="Månad">Månadslön</option></select>
    lön <input type="text" id="tbNewSalary" size="8" /></p>
<asp:TextBox ID="tbSalaryData" runat="server" Text="[]" style="display:none" />
</asp:PlaceHolder>

<p><asp:Button ID="btnSendLogin" runat="server" Text="Skicka länk för nytt lösenord" OnClick="btnSendLogin_click" Enabled="false" />
    <asp:Button ID="btnLoginAsUser" runat="server" Text="Logga in som användaren" OnClick="btnLoginAsUser_OnClick" Visible="false" /></p>
</div>
<h3>Anställda</h3>
<uc:ctrl_user_ctrlUserBigList ID="ucctrlUserBigList" runat="server" />
<script type="text/javascript">
    // the loaded user's salary rows (SalaryString); a removed row posts back removeSalary:<id>
    $(function () {
        var rows = <%= SalaryString %>, table = $('#tblSalaryRows');
        $.each(rows, function (i, r) {
            table.append($('<tr>').append($('<td>').text(r.DateStart), $('<td>').text(r.DateEnd), $('<td>').text(r.IsMonthly),
                $('<td>').text(r.Salary == null ? '' : r.Salary), $('<td>').text(r.HourSalary), $('<td>').html(r.Remove)));
        });
        table.on('click', '.imgSalarayRemove', function () { __doPostBack('<%= UniqueID %>', 'removeSalary:' + $(this).attr('guidId')); });
        // a new row goes in tbSalaryData when the form is saved; a monthly salary gives the hourly one by the company's hours a month
        $('#<%= tbSalaryData.ClientID %>').closest('form').submit(function () {
            var salary = $.trim($('#tbNewSalary').val()).replace(',', '.'), type = $('#ddlNewSalaryType').val();
            if (salary == '') return;
            var hour = type == 'Månad' ? (parseFloat(salary) / <%= GetMonthlyHours() %>).toFixed(2) : salary;
            $('#<%= tbSalaryData.ClientID %>').val(JSON.stringify([{ pkId: '', DateStart: $.trim($('#tbNewSalaryDate').val()), DateEnd: 'Tillsvidare', IsMonthly: type, Salary: salary, HourSalary: hour }]));
        });
        // Aktiv and Inaktiv post under names of their own: one ticked clears the other
        $('#<%= rbUserActive.ClientID %>, #<%= rbUserInactive.ClientID %>').click(function () {
            $('#<%= rbUserActive.ClientID %>, #<%= rbUserInactive.ClientID %>').not(this).prop('checked', false);
        });
        // picking a user in the search list opens the page with it selected (sk), as the list's own redirects do
        $('#<%= CtrlUserComboBox1.ClientID %>_select').prepend('<option value="" selected="selected"></option>').change(function () {
            if (this.value) location.search = '?sk=' + this.value;
        });
        // a competence taken away: the user's future shifts that need it are shown
        $('#<%= ctrlCompetenceList.ClientID %>_list').on('click', 'input.cbCompetence', function () {
            var userId = '<%= UserId %>', competenceId = this.value;
            if (this.checked || userId == '') return;
            PageMethod('/ctrl/competence/CompetenceUnauthorizedUserEvents.aspx/CheckFutureEventsForUser', { userId: userId, competenceId: competenceId }, function (d) {
                if (d.ID == 1) OpenDialog('/ctrl/competence/CompetenceUnauthorizedUserEvents.aspx?u=' + userId + '&c=' + competenceId, d.Msg, 520, 320);
            });
        });
    });
</script>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
