<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlStaffTimerSignInOutCurrentUser.ascx.cs" Inherits="ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser" %>
<div id="divStaffTimerBreak" runat="server"></div>
<asp:PlaceHolder ID="phBreakEnd" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phBreakStart" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLoggedIn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phNotLoggedIn" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phQuickLogin" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phQuickLogout" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerAutoScripts" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phStaffTimerButtons" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phUserIsLoggedInScripts" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phUserNotLoggedInScripts" runat="server"></asp:PlaceHolder>
