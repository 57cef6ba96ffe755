<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAccountSettings.ascx.cs" Inherits="ctrl_systemsettings_ctrlAccountSettings" %>
<input type="checkbox" id="alwaysClockIn" runat="server" />
<input type="checkbox" id="alwaysClockOut" runat="server" />
<input type="checkbox" id="attestFlexSaldo" runat="server" />
<input type="text" id="attestWarningHours" runat="server" />
<asp:Button ID="btnSaveInfo" runat="server" Text="OK" OnClick="btnSaveInfo_Click" />
<asp:CheckBox ID="cbUseOvertime" runat="server" />
<asp:CheckBox ID="cbUserCanOvertime" runat="server" />
<input type="checkbox" id="chkbAttestWarning" runat="server" />
<input type="checkbox" id="chkbSeeContactInfo" runat="server" />
<input type="checkbox" id="currentUserTop" runat="server" />
<input type="checkbox" id="exportHogiaOB" runat="server" />
<input type="checkbox" id="exportMonthlyWages" runat="server" />
<input type="checkbox" id="exportRegHoursGrosstrans" runat="server" />
<input type="checkbox" id="exportRegularHours" runat="server" />
<input type="checkbox" id="exportTimeClassesGrosstrans" runat="server" />
<input type="checkbox" id="exportTimklasser" runat="server" />
<select id="getAttestFrom" runat="server" datatextfield="value" datavaluefield="key"></select>
<asp:HiddenField ID="hfUserIds" runat="server" />
<select id="inAfterSchedual" runat="server" datatextfield="value" datavaluefield="key"></select>
<select id="inBeforeSchedual" runat="server" datatextfield="value" datavaluefield="key"></select>
<input type="text" id="maxFlexSaldo" runat="server" />
<input type="checkbox" id="messageMail" runat="server" />
<input type="checkbox" id="messageSms" runat="server" />
<input type="text" id="minFlexSaldo" runat="server" />
<input type="checkbox" id="obRegularHours" runat="server" />
<input type="checkbox" id="obTimklasser" runat="server" />
<select id="outAfterSchedual" runat="server" datatextfield="value" datavaluefield="key"></select>
<select id="outBeforeSchedual" runat="server" datatextfield="value" datavaluefield="key"></select>
<asp:DropDownList ID="payrollSoftwareList" runat="server"></asp:DropDownList>
<input type="checkbox" id="preventSms" runat="server" />
<input type="checkbox" id="queueMail" runat="server" />
<input type="checkbox" id="queueSms" runat="server" />
<asp:RadioButtonList ID="rbEventTemplateSortOrder" runat="server"></asp:RadioButtonList>
<asp:Repeater ID="repHourly" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repMonthly" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repSchemaComponents" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:DropDownList ID="resetFlexSaldo" runat="server"></asp:DropDownList>
<input type="checkbox" id="seeAllSchedules" runat="server" />
<input type="checkbox" id="setStartDate" runat="server" />
<input type="checkbox" id="sickLeave" runat="server" />
<input type="text" id="tbNumberOfDailyMinutes" runat="server" />
<input type="text" id="tbNumberOfFutureDays" runat="server" />
<input type="text" id="tbNumberOfMonthlyHours" runat="server" />
<input type="checkbox" id="useFlexTime" runat="server" />
