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
<uc:ctrl_manual_ctrlManualSchemaUser ID="ucctrlManualSchemaUser" runat="server" />
<uc:ctrl_manual_ctrlManualUserTimeReport ID="ucctrlManualUserTimeReport" runat="server" />
<uc:ctrl_manual_ctrlManualSubscribeCalendar ID="ctrlManualSubscribeCalendar" runat="server" />
<uc:ctrl_manual_ctrlManualForeword ID="ucctrlManualForeword2" runat="server" />
<uc:ctrl_manual_ctrlManualSchemaAdmin ID="ucctrlManualSchemaAdmin" runat="server" />
<uc:ctrl_manual_ctrlManualEditEventType ID="CtrlManualEditEventType1" runat="server" />
<uc:ctrl_manual_ctrlManualRepeatEvent ID="CtrlManualRepeatEvent1" runat="server" />
<uc:ctrl_manual_ctrlManualRepeatUser ID="CtrlManualRepeatUser1" runat="server" />
<uc:ctrl_manual_ctrlManualForeword ID="ucctrlManualForeword" runat="server" />
<uc:ctrl_manual_ctrlManualDynamicEconomy ID="ucctrlManualDynamicEconomy" runat="server" />
<uc:ctrl_manual_ctrlManualSalary ID="ucctrlManualSalary" runat="server" />
<uc:ctrl_manual_ctrlManualSchemaAdmin ID="ucctrlManualSchemaAdmin2" runat="server" />
<uc:ctrl_manual_ctrlManualEditEventType ID="ucctrlManualEditEventType" runat="server" />
<uc:ctrl_manual_ctrlManualUser ID="ucctrlManualUser" runat="server" />
<uc:ctrl_manual_ctrlManualUserGroup ID="ucctrlManualUserGroup" runat="server" />
<uc:ctrl_manual_ctrlManualStation ID="ucctrlManualStation" runat="server" />
<uc:ctrl_manual_ctrlManualSchema ID="ucctrlManualSchema" runat="server" />
<uc:ctrl_manual_ctrlManualRepeatEvent ID="ucctrlManualRepeatEvent" runat="server" />
<uc:ctrl_manual_ctrlManualRepeatUser ID="ucctrlManualRepeatUser" runat="server" />
<uc:ctrl_manual_ctrlManualTimebank ID="ucctrlManualTimebank" runat="server" />
<uc:ctrl_manual_ctrlManualAttestTimes ID="ucctrlManualAttestTimes" runat="server" />
<asp:Repeater ID="repShortCut" runat="server">
    <HeaderTemplate><ul class="faqShortCuts"></HeaderTemplate><ItemTemplate><li><a href="#faq<%# Eval("PkId") %>"><%# HttpUtility.HtmlEncode(Eval("Subject")) %></a></li></ItemTemplate><FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="repFaq" runat="server">
    <ItemTemplate><div class="faq" id="faq<%# Eval("PkId") %>" style="display:<%# GetDisplayStatusTab((int)Eval("UserLevel")) %>"><h4><%# HttpUtility.HtmlEncode(Eval("Subject")) %></h4><div><%# Eval("Body") %></div></div></ItemTemplate>
</asp:Repeater>
