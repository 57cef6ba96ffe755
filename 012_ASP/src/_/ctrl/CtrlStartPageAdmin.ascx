<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStartPageAdmin.ascx.cs" Inherits="ctrl_CtrlStartPageAdmin" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlFlexTime" Src="~/ctrl/user/ctrlFlexTime.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_user_ctrlOvertime" Src="~/ctrl/user/ctrlOvertime.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_Messages_ctrlStartPageNewMailWarning" Src="~/ctrl/Messages/ctrlStartPageNewMailWarning.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_StaffTimer_CtrlStaffTimerLoginWarning" Src="~/ctrl/StaffTimer/CtrlStaffTimerLoginWarning.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser" Src="~/ctrl/StaffTimer/CtrlStaffTimerSignInOutCurrentUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_schema_ctrlStartPageCurrentEvents" Src="~/ctrl/schema/ctrlStartPageCurrentEvents.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_Messages_CtrlStartPageCurrentMail" Src="~/ctrl/Messages/CtrlStartPageCurrentMail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_manual_ctrlManualForeword" Src="~/ctrl/manual/ctrlManualForeword.ascx" %>
<%@ Register TagPrefix="uc" TagName="ctrl_news_ctrlNewsFromIxnerix" Src="~/ctrl/news/ctrlNewsFromIxnerix.ascx" %>
<uc:ctrl_user_ctrlFlexTime ID="ctrlFlexTime" runat="server" />
<uc:ctrl_user_ctrlOvertime ID="ctrlOvertime" runat="server" />
<uc:ctrl_Messages_ctrlStartPageNewMailWarning ID="ctrlStartPageNewMailWarning" runat="server" />
<uc:ctrl_StaffTimer_CtrlStaffTimerLoginWarning ID="CtrlStaffTimerLoginWarning1" runat="server" />
<uc:ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser ID="CtrlStaffTimerSignInOutCurrentUser2" runat="server" />
<uc:ctrl_schema_ctrlStartPageCurrentEvents ID="ctrlStartPageCurrentEvents1" runat="server" />
<div id="linkTimereport" runat="server"><a href="tidrapport.aspx">Tidrapport</a></div>
<uc:ctrl_Messages_CtrlStartPageCurrentMail ID="CtrlStartPageCurrentMail1" runat="server" />
<div id="divEconomyLinkContainer" runat="server"><a href="ekonomi.aspx">Ekonomi</a></div>
<asp:PlaceHolder ID="pnlEconomy" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="pnlAdmin" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="pnlBoss" runat="server"></asp:PlaceHolder>
<uc:ctrl_manual_ctrlManualForeword ID="ucctrlManualForeword" runat="server" />
<asp:Panel ID="pnlManualForeword" runat="server"></asp:Panel>
<asp:PlaceHolder ID="phUserDetails" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phAutoStartGuide" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phWizardCompanyInfo" runat="server" Visible="false"><p>Er testperiod gäller i <%= ActiveDays %> dagar till.</p></asp:PlaceHolder>
<uc:ctrl_news_ctrlNewsFromIxnerix ID="ctrlNewsFromIxnerix1" runat="server" />
<asp:Panel ID="pnlNewsFromResursbokning" runat="server"></asp:Panel>
<script type="text/javascript">
    // nya villkor som företagets administratör ännu inte har accepterat
    if (<%= DisplayTermsAndCondition() %>) $(function () { OpenDialog('/Ajax/V2/TermsAndConditionDialog.aspx', 'Villkor', 480, 260); });
</script>
