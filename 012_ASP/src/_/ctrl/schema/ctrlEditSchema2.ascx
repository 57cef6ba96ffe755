<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlEditSchema2.ascx.cs" Inherits="ctrl_schema_ctrlEditSchema2" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateCrudList2" Src="~/ctrl/templates/CtrlTemplateCrudList2.ascx" %>
<uc:ctrl_templates_CtrlTemplateCrudList2 ID="CtrlTemplateCrudList1" runat="server">
<MainTemplate>
<asp:CheckBox ID="cbAbsenceNeed" runat="server" />
<asp:CheckBox ID="cbActive" runat="server" />
<asp:CheckBox ID="cbAllowGhostEvents" runat="server" />
<asp:CheckBox ID="cbDayOffAsTemplate" runat="server" />
<asp:CheckBox ID="cbDisconnectNeeds" runat="server" />
<asp:CheckBox ID="cbGiveEvent" runat="server" />
<asp:CheckBox ID="cbGiveEventPush" runat="server" />
<asp:CheckBox ID="cbMHDIncludeNeeds" runat="server" />
<asp:CheckBox ID="cbMHDIncludeWorkRequest" runat="server" />
<asp:CheckBox ID="cbOnlyShowIndividualStaff" runat="server" />
<asp:CheckBox ID="cbOverbemanna" runat="server" />
<asp:CheckBox ID="cbPersonerUtanPass" runat="server" />
<asp:CheckBox ID="cbQueueEventPush" runat="server" />
<asp:DropDownList ID="ddlSchemaUnionDeal" runat="server"></asp:DropDownList>
<asp:DropDownList ID="ddlStation" runat="server"></asp:DropDownList>
<div id="divLblIsNotPublished" runat="server"></div>
<div id="divLblIsNotVisible" runat="server"></div>
<div id="divLblIsPublished" runat="server"></div>
<asp:TextBox ID="dpActiveRangeStart" runat="server" />
<asp:TextBox ID="dpActiveRangeStop" runat="server" />
<asp:TextBox ID="dpVisibleUntil" runat="server" />
<asp:Repeater ID="repGroups" runat="server">
    <HeaderTemplate><table class="list"><tr><th></th><th>Ägare</th><th>Ekonomi</th><th>Se behov</th><th>Behov</th><th>Kö</th><th>Ändra eget pass</th><th>Eget pass till behov</th><th>Dela eget pass</th><th>Meddelanden</th></tr></HeaderTemplate><ItemTemplate><tr><td colspan="10"><%# GetTitle((string)Eval("pkId"), (string)Eval("name")) %></td></tr><asp:Repeater ID="repUsersInGroup" runat="server" DataSource='<%# GetUserList((string)Eval("pkId")) %>'><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><input type="checkbox" name="cbUsersToAddSchemaOwner" value="<%# Eval("pkId") %>" <%# IsOwnerSchema((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddEconomy" value="<%# Eval("pkId") %>" <%# IsOwnerEconomy((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToSeeStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedSeeStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsQueue" value="<%# Eval("pkId") %>" <%# IsAllowedNeedEventQueue((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddChangeOwnEvent" value="<%# Eval("pkId") %>" <%# IsAllowedChangeOwnEvent((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToMoveOwnEventToNeeds" value="<%# Eval("pkId") %>" <%# IsAllowedMoveOwnEventToNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToSplitOwnEvents" value="<%# Eval("pkId") %>" <%# IsAllowedSplitOwnEvents((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToRecieveMessage" value="<%# Eval("pkId") %>" <%# IsAllowedToRecieve((string)Eval("pkId")) %> /></td></tr></ItemTemplate></asp:Repeater></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repGroups2" runat="server">
    <ItemTemplate><div class="group"><%# GetRegularTitle((string)Eval("pkId"), (string)Eval("name")) %></div></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repRegularUsers" runat="server">
    <HeaderTemplate><table class="list regularUsers"><tr><th></th><th>Se behov</th><th>Behov</th><th>Kö</th><th>Ändra eget pass</th><th>Eget pass till behov</th><th>Dela eget pass</th><th>Meddelanden</th></tr></HeaderTemplate><ItemTemplate><tr><td colspan="8"><%# GetRegularTitle((string)Eval("pkId"), (string)Eval("name")) %></td></tr><asp:Repeater ID="repRegular" runat="server" DataSource='<%# GetRegularUserList((string)Eval("pkId")) %>'><ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FirstName") + " " + Eval("LastName")) %></td><td><input type="checkbox" name="cbUsersToSeeStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedSeeStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsOnly" value="<%# Eval("pkId") %>" <%# IsAllowedStaffNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddStaffNeedsQueue" value="<%# Eval("pkId") %>" <%# IsAllowedNeedEventQueue((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToAddChangeOwnEvent" value="<%# Eval("pkId") %>" <%# IsAllowedChangeOwnEvent((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToMoveOwnEventToNeeds" value="<%# Eval("pkId") %>" <%# IsAllowedMoveOwnEventToNeeds((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToSplitOwnEvents" value="<%# Eval("pkId") %>" <%# IsAllowedSplitOwnEvents((string)Eval("pkId")) %> /></td><td><input type="checkbox" name="cbUsersToRecieveMessage" value="<%# Eval("pkId") %>" <%# IsAllowedToRecieve((string)Eval("pkId")) %> /></td></tr></ItemTemplate></asp:Repeater></ItemTemplate><FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:TextBox ID="tbDay1Prc" runat="server" />
<asp:TextBox ID="tbDay2Prc" runat="server" />
<asp:TextBox ID="tbDay3Prc" runat="server" />
<asp:TextBox ID="tbDay4Prc" runat="server" />
<asp:TextBox ID="tbDay5Prc" runat="server" />
<asp:TextBox ID="tbDay6Prc" runat="server" />
<asp:TextBox ID="tbDay7Prc" runat="server" />
<asp:TextBox ID="tbMaxHoursDay" runat="server" />
<asp:TextBox ID="tbName" runat="server" />
<asp:TextBox ID="tbNewStation" runat="server" />
</MainTemplate>
</uc:ctrl_templates_CtrlTemplateCrudList2>
