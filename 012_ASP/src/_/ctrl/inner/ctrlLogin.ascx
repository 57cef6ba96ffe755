<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLogin.ascx.cs" Inherits="ctrl_inner_ctrlLogin" %>
<%@ Register TagPrefix="uc" TagName="ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser" Src="~/ctrl/StaffTimer/CtrlStaffTimerSignInOutCurrentUser.ascx" %>
<uc:ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser ID="CtrlStaffTimerSignInOutCurrentUser" runat="server" />
<asp:Button ID="btnLogin" runat="server" Text="OK" OnClick="btnLogin_Click" />
<asp:Button ID="btnStaffTimeBreak" runat="server" Text="OK" />
<asp:Button ID="btnStaffTimeLogin" runat="server" Text="OK" OnClick="btnStaffTimeLogin_Click" />
<div id="divLogin" runat="server"></div>
<div id="divLogout" runat="server"></div>
<div id="divLostPass" runat="server"></div>
<div id="divNewUser" runat="server"></div>
<div id="divStaffTimerLogin" runat="server"></div>
<div id="divUserSSN" runat="server"></div>
<asp:Label ID="lblError" runat="server" />
<asp:LinkButton ID="linkPasswordReset" runat="server" OnClick="linkPasswordReset_Click"></asp:LinkButton>
<asp:TextBox ID="tbPassword" runat="server" />
<asp:TextBox ID="tbUserSSN1" runat="server" />
<asp:TextBox ID="tbUserSSN2" runat="server" />
<asp:TextBox ID="tbUsername" runat="server" />
