<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlFaq.ascx.cs" Inherits="ctrl_support_ctrlFaq" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualAttestTimes" Src="~/ctrl/manual/ctrlManualAttestTimes.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualDynamicEconomy" Src="~/ctrl/manual/ctrlManualDynamicEconomy.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualEditEventType" Src="~/ctrl/manual/ctrlManualEditEventType.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualForeword" Src="~/ctrl/manual/ctrlManualForeword.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualRepeatEvent" Src="~/ctrl/manual/ctrlManualRepeatEvent.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualRepeatUser" Src="~/ctrl/manual/ctrlManualRepeatUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualSalary" Src="~/ctrl/manual/ctrlManualSalary.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualSchema" Src="~/ctrl/manual/ctrlManualSchema.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualSchemaAdmin" Src="~/ctrl/manual/ctrlManualSchemaAdmin.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualSchemaUser" Src="~/ctrl/manual/ctrlManualSchemaUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualStation" Src="~/ctrl/manual/ctrlManualStation.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualSubscribeCalendar" Src="~/ctrl/manual/ctrlManualSubscribeCalendar.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualTimebank" Src="~/ctrl/manual/ctrlManualTimebank.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualUser" Src="~/ctrl/manual/ctrlManualUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualUserGroup" Src="~/ctrl/manual/ctrlManualUserGroup.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualUserTimeReport" Src="~/ctrl/manual/ctrlManualUserTimeReport.ascx" %>
<div class="faqList">
<h3>Vanliga frågor</h3>
<asp:Repeater ID="repShortCut" runat="server">
    <HeaderTemplate><ul class="faqShortCuts"></HeaderTemplate><ItemTemplate><li style="display:<%# GetDisplayStatusTab((int)Eval("UserLevel")) %>"><a href="#faq<%# Eval("PkId") %>"><%# HttpUtility.HtmlEncode(Eval("Subject")) %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repFaq" runat="server">
    <ItemTemplate><div class="faq" id="faq<%# Eval("PkId") %>" style="display:<%# GetDisplayStatusTab((int)Eval("UserLevel")) %>"><h4><%# HttpUtility.HtmlEncode(Eval("Subject")) %></h4><div><%# Eval("Body") %></div></div></ItemTemplate>
</asp:Repeater>
</div>
<h3>Manual</h3>
<p><a href="javascript:OpenDialog('/Ajax/IFrame.aspx?src=support/schemaHelp.aspx&amp;dt=Schemat&amp;w=100%25&amp;h=360px', 'Hjälp', 640, 480);">Hjälp för schemat</a></p>
<ul class="manuals">
    <li style="display:<%= GetDisplayStatusTab(0) %>"><uc:ctrl_manual_ctrlManualForeword ID="ucctrlManualForeword" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(0) %>"><uc:ctrl_manual_ctrlManualSchema ID="ucctrlManualSchema" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(0) %>"><uc:ctrl_manual_ctrlManualSchemaUser ID="ucctrlManualSchemaUser" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(0) %>"><uc:ctrl_manual_ctrlManualUserTimeReport ID="ucctrlManualUserTimeReport" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(0) %>"><uc:ctrl_manual_ctrlManualSubscribeCalendar ID="ctrlManualSubscribeCalendar" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualSchemaAdmin ID="ucctrlManualSchemaAdmin" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualEditEventType ID="ucctrlManualEditEventType" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualRepeatEvent ID="ucctrlManualRepeatEvent" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualRepeatUser ID="ucctrlManualRepeatUser" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualUser ID="ucctrlManualUser" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualUserGroup ID="ucctrlManualUserGroup" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualStation ID="ucctrlManualStation" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualAttestTimes ID="ucctrlManualAttestTimes" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualSalary ID="ucctrlManualSalary" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualTimebank ID="ucctrlManualTimebank" runat="server" /></li>
    <li style="display:<%= GetDisplayStatusTab(400) %>"><uc:ctrl_manual_ctrlManualDynamicEconomy ID="ucctrlManualDynamicEconomy" runat="server" /></li>
</ul>
