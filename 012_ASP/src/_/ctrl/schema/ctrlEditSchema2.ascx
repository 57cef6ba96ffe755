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
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repGroups2" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="repRegularUsers" runat="server">
    <ItemTemplate><%# Container.DataItem %></ItemTemplate>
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
