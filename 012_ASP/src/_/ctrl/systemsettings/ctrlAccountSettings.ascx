<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAccountSettings.ascx.cs" Inherits="ctrl_systemsettings_ctrlAccountSettings" %>
<%@ Import Namespace="Ixnerix.DataAccessLayer" %>
<div class="settings">
    <h3>Flextid</h3>
    <label><input type="checkbox" id="useFlexTime" runat="server" /> Använd flextid</label><br />
    Nollställ flexsaldo <asp:DropDownList ID="resetFlexSaldo" runat="server" DataTextField="value" DataValueField="key" /><br />
    Max flexsaldo (min) <input type="text" id="maxFlexSaldo" runat="server" /> Min flexsaldo (min) <input type="text" id="minFlexSaldo" runat="server" /><br />
    <label><input type="checkbox" id="attestFlexSaldo" runat="server" /> Attestering justerar flexsaldot</label><br />
    <%= GetTitle() %>
    <table class="list">
    <asp:Repeater ID="repMonthly" runat="server">
        <ItemTemplate><tr><td><input type="checkbox" class="cbFlexUser" value="<%# Eval("pkId") %>" <%# HasFlex((string)Eval("pkId")) %> /></td><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td></tr></ItemTemplate>
    </asp:Repeater>
    <asp:Repeater ID="repHourly" runat="server">
        <HeaderTemplate><tr><th colspan="2">Timlön</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><input type="checkbox" class="cbFlexUser" value="<%# Eval("pkId") %>" <%# HasFlex((string)Eval("pkId")) %> /></td><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td></tr></ItemTemplate>
    </asp:Repeater>
    </table>
    <asp:HiddenField ID="hfUserIds" runat="server" />

    <h3>Arbetstid</h3>
    Minuter per arbetsdag <input type="text" id="tbNumberOfDailyMinutes" runat="server" /><br />
    Timmar per månad <input type="text" id="tbNumberOfMonthlyHours" runat="server" /><br />
    Antal dagar framåt som visas <input type="text" id="tbNumberOfFutureDays" runat="server" /><br />
    <label><input type="checkbox" id="currentUserTop" runat="server" /> Inloggad användare överst i schemat</label><br />
    <label><input type="checkbox" id="seeAllSchedules" runat="server" /> Anställda ser alla scheman</label><br />
    <label><input type="checkbox" id="setStartDate" runat="server" /> Startdatum för personligt schema</label><br />
    <label><input type="checkbox" id="chkbSeeContactInfo" runat="server" /> Anställda ser varandras kontaktuppgifter</label><br />
    Sortering av passmallar
    <asp:RadioButtonList ID="rbEventTemplateSortOrder" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="Starttid">Starttid</asp:ListItem>
        <asp:ListItem Value="Passlängd">Passlängd</asp:ListItem>
        <asp:ListItem Value="Namn">Namn</asp:ListItem>
        <asp:ListItem Value="Färg">Färg</asp:ListItem>
    </asp:RadioButtonList>
    <ul class="schemaComponents">
    <asp:Repeater ID="repSchemaComponents" runat="server">
        <ItemTemplate><li data-id="<%# Eval("fkSchemaComponentId") %>"><%# ((tblSchemaComponentOrder)Container.DataItem).SortOrder %></li></ItemTemplate>
    </asp:Repeater>
    </ul>

    <h3>Attest</h3>
    Attesttid hämtas från <select id="getAttestFrom" runat="server" datatextfield="value" datavaluefield="key"></select><br />
    <label><input type="checkbox" id="chkbAttestWarning" runat="server" /> Varna vid avvikelse över</label> <input type="text" id="attestWarningHours" runat="server" /> timmar<br />
    <label><input type="checkbox" id="alwaysClockIn" runat="server" /> Använd alltid instämpling</label>
    Före schemastart <select id="inBeforeSchedual" runat="server" datatextfield="value" datavaluefield="key"></select>
    Efter schemastart <select id="inAfterSchedual" runat="server" datatextfield="value" datavaluefield="key"></select><br />
    <label><input type="checkbox" id="alwaysClockOut" runat="server" /> Använd alltid utstämpling</label>
    Före schemaslut <select id="outBeforeSchedual" runat="server" datatextfield="value" datavaluefield="key"></select>
    Efter schemaslut <select id="outAfterSchedual" runat="server" datatextfield="value" datavaluefield="key"></select><br />
    <asp:CheckBox ID="cbUseOvertime" runat="server" Text="Använd övertid" /><br />
    <asp:CheckBox ID="cbUserCanOvertime" runat="server" Text="Anställda kan rapportera övertid" />

    <h3>Sjukfrånvaro och meddelanden</h3>
    <label><input type="checkbox" id="sickLeave" runat="server" /> Sjukanmälan</label>
    <label><input type="checkbox" id="messageSms" runat="server" /> via sms</label>
    <label><input type="checkbox" id="messageMail" runat="server" /> via e-post</label><br />
    <label><input type="checkbox" id="preventSms" runat="server" /> Stoppa sms</label><br />
    <label><input type="checkbox" id="queueMail" runat="server" /> Skicka e-post direkt</label>
    <label><input type="checkbox" id="queueSms" runat="server" /> Skicka sms direkt</label>

    <h3>Löneexport</h3>
    Löneprogram <asp:DropDownList ID="payrollSoftwareList" runat="server" DataTextField="value" DataValueField="key" /><br />
    <label><input type="checkbox" id="exportMonthlyWages" runat="server" /> PaXml för månadslön</label>
    <label><input type="checkbox" id="exportRegularHours" runat="server" /> Ordinarie timmar</label>
    <label><input type="checkbox" id="exportTimklasser" runat="server" /> Timklasser</label>
    <label><input type="checkbox" id="obRegularHours" runat="server" /> OB ordinarie timmar</label>
    <label><input type="checkbox" id="obTimklasser" runat="server" /> OB timklasser</label>
    <label><input type="checkbox" id="exportHogiaOB" runat="server" /> Hogia OB</label>
    <label><input type="checkbox" id="exportRegHoursGrosstrans" runat="server" /> Ordinarie timmar som grosstransaktion</label>
    <label><input type="checkbox" id="exportTimeClassesGrosstrans" runat="server" /> Timklasser som grosstransaktioner</label>

    <asp:Button ID="btnSaveInfo" runat="server" Text="Spara" OnClick="btnSaveInfo_Click" OnClientClick="ctrlAccountSettingsCollectFlexUsers();" />
</div>
<script type="text/javascript">
    function ctrlAccountSettingsCollectFlexUsers() {
        var ids = [], boxes = document.querySelectorAll('input.cbFlexUser');
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById('<%= hfUserIds.ClientID %>').value = ids.join(',');
    }
</script>
