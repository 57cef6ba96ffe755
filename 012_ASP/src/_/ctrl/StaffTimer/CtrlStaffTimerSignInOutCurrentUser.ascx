<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerSignInOutCurrentUser.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser" %>
<div class="staffTimerSignInOut">
<asp:PlaceHolder ID="phStaffTimerButtons" runat="server">
    <asp:PlaceHolder ID="phNotLoggedIn" runat="server">
        <p>Du är inte instämplad.</p>
        <a href="#" class="btn btn-default" onclick="return OpenStaffTimer(false);">Stämpla in</a>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="phLoggedIn" runat="server">
        <p>Du är instämplad.</p>
        <a href="#" class="btn btn-default" onclick="return OpenStaffTimer(false);">Stämpla ut</a>
        <div id="divStaffTimerBreak" runat="server">
            <asp:PlaceHolder ID="phBreakStart" runat="server"><a href="#" class="btn btn-default" onclick="return StaffTimerBreak('<%= StaffTimeId %>', '<%= IxbeDex.CurrentUser.User.pkId %>');">Starta rast</a></asp:PlaceHolder>
            <asp:PlaceHolder ID="phBreakEnd" runat="server">Du har rast. <a href="#" class="btn btn-default" onclick="return StaffTimerBreak('<%= StaffTimeId %>', '<%= IxbeDex.CurrentUser.User.pkId %>');">Avsluta rast</a></asp:PlaceHolder>
        </div>
    </asp:PlaceHolder>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phQuickLogin" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phQuickLogout" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerAutoScripts" runat="server">
    <asp:PlaceHolder ID="phUserIsLoggedInScripts" runat="server"><script type="text/javascript">$(function () { OpenStaffTimer(true); });</script></asp:PlaceHolder>
    <asp:PlaceHolder ID="phUserNotLoggedInScripts" runat="server"><script type="text/javascript">$(function () { OpenStaffTimer(true); });</script></asp:PlaceHolder>
</asp:PlaceHolder>
</div>
