<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditSchema2.ascx.cs" Inherits="ctrl_schema_ctrlEditSchema2" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<div id="divLblIsNotPublished" runat="server"></div>
<div id="divLblIsNotVisible" runat="server"></div>
<div id="divLblIsPublished" runat="server"></div>
<table class="form">
    <tr><th>Schemanamn</th><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
    <tr><th>Station</th><td><asp:DropDownList ID="ddlStation" runat="server"></asp:DropDownList></td></tr>
    <tr><th>Ny station</th><td><asp:TextBox ID="tbNewStation" runat="server" /></td></tr>
    <tr><th>Kollektivavtal</th><td><asp:DropDownList ID="ddlSchemaUnionDeal" runat="server"></asp:DropDownList></td></tr>
    <tr><th>Publicerat från</th><td><asp:TextBox ID="dpActiveRangeStart" runat="server" /></td></tr>
    <tr><th>Publicerat till</th><td><asp:TextBox ID="dpActiveRangeStop" runat="server" /></td></tr>
    <tr><th>Synligt till</th><td><asp:TextBox ID="dpVisibleUntil" runat="server" /></td></tr>
    <tr><th>Max timmar per dag</th><td><asp:TextBox ID="tbMaxHoursDay" runat="server" /></td></tr>
    <tr><th>Mål personalkostnad (%)</th><td>mån <asp:TextBox ID="tbDay1Prc" runat="server" Width="40" /> tis <asp:TextBox ID="tbDay2Prc" runat="server" Width="40" /> ons <asp:TextBox ID="tbDay3Prc" runat="server" Width="40" /> tor <asp:TextBox ID="tbDay4Prc" runat="server" Width="40" />
        fre <asp:TextBox ID="tbDay5Prc" runat="server" Width="40" /> lör <asp:TextBox ID="tbDay6Prc" runat="server" Width="40" /> sön <asp:TextBox ID="tbDay7Prc" runat="server" Width="40" /></td></tr>
</table>
<asp:CheckBox ID="cbActive" runat="server" Text="Aktiv" /><br />
<asp:CheckBox ID="cbOverbemanna" runat="server" Text="Överbemanna" /><br />
<asp:CheckBox ID="cbAbsenceNeed" runat="server" Text="Behov vid frånvaro" /><br />
<asp:CheckBox ID="cbDisconnectNeeds" runat="server" Text="Koppla loss bokade behov" /><br />
<asp:CheckBox ID="cbMHDIncludeNeeds" runat="server" Text="Behov räknas i max timmar per dag" /><br />
<asp:CheckBox ID="cbMHDIncludeWorkRequest" runat="server" Text="Förfrågningar räknas i max timmar per dag" /><br />
<asp:CheckBox ID="cbPersonerUtanPass" runat="server" Text="Visa personer utan pass" /><br />
<asp:CheckBox ID="cbOnlyShowIndividualStaff" runat="server" Text="Personalen ser bara sina egna pass" /><br />
<asp:CheckBox ID="cbDayOffAsTemplate" runat="server" Text="Ledig dag som passmall" /><br />
<asp:CheckBox ID="cbAllowGhostEvents" runat="server" Text="Spökpass" /><br />
<asp:CheckBox ID="cbGiveEvent" runat="server" Text="Ge bort pass" /><br />
<asp:CheckBox ID="cbGiveEventPush" runat="server" Text="Push när ett pass ges bort" /><br />
<asp:CheckBox ID="cbQueueEventPush" runat="server" Text="Push när en köanmälan bokas" /><br />
<asp:Repeater ID="repGroups" runat="server">
    <HeaderTemplate><table class="list"><tr><th></th><th>Ägare</th><th>Ekonomi</th><th>Se behov</th><th>Behov</th><th>Kö</th><th>Ändra eget pass</th><th>Eget pass till behov</th><th>Dela eget pass</th><th>Meddelanden</th></tr></HeaderTemplate><ItemTemplate><tr><td colspan="10"><%# GetTitle((string)Eval("pkId"), (string)Eval("name")) %></td></tr><asp:Repeater ID="repUsersInGroup" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><input type="checkbox" name="cbUsersToAddSchemaOwner" value="<%# Eval("pkId") %>" <%# IsOwnerSchema((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddEconomy" value="<%# Eval("pkId") %>" <%# IsOwnerEconomy((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToSeeStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedSeeStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsQueue" value="<%# Eval("pkId") %>" <%# IsAllowedNeedEventQueue((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddChangeOwnEvent" value="<%# Eval("pkId") %>" <%# IsAllowedChangeOwnEvent((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToMoveOwnEventToNeeds" value="<%# Eval("pkId") %>" <%# IsAllowedMoveOwnEventToNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToSplitOwnEvents" value="<%# Eval("pkId") %>" <%# IsAllowedSplitOwnEvents((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToRecieveMessage" value="<%# Eval("pkId") %>" <%# IsAllowedToRecieve((string)Eval("pkId")) %> /></td></tr></ItemTemplate></asp:Repeater></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repGroups2" runat="server">
    <ItemTemplate><div class="group"><%# GetRegularTitle((string)Eval("pkId"), (string)Eval("name")) %></div></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repRegularUsers" runat="server">
    <HeaderTemplate><table class="list regularUsers"><tr><th></th><th>Se behov</th><th>Behov</th><th>Kö</th><th>Ändra eget pass</th><th>Eget pass till behov</th><th>Dela eget pass</th><th>Meddelanden</th></tr></HeaderTemplate><ItemTemplate><tr><td colspan="8"><%# GetRegularTitle((string)Eval("pkId"), (string)Eval("name")) %></td></tr><asp:Repeater ID="repRegular" runat="server" DataSource='<%# GetRegularUserList((string)Eval("pkId")) %>'><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><input type="checkbox" name="cbUsersToSeeStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedSeeStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsQueue" value="<%# Eval("pkId") %>" <%# IsAllowedNeedEventQueue((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddChangeOwnEvent" value="<%# Eval("pkId") %>" <%# IsAllowedChangeOwnEvent((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToMoveOwnEventToNeeds" value="<%# Eval("pkId") %>" <%# IsAllowedMoveOwnEventToNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToSplitOwnEvents" value="<%# Eval("pkId") %>" <%# IsAllowedSplitOwnEvents((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToRecieveMessage" value="<%# Eval("pkId") %>" <%# IsAllowedToRecieve((string)Eval("pkId")) %> /></td></tr></ItemTemplate></asp:Repeater></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
