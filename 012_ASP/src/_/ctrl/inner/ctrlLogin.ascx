<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLogin.ascx.cs" Inherits="ctrl_inner_ctrlLogin" %>
<%@ Register TagPrefix="uc" TagName="ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser" Src="~/ctrl/StaffTimer/CtrlStaffTimerSignInOutCurrentUser.ascx" %>
<div class="login">
    <asp:Label ID="lblError" runat="server" CssClass="error" />
    <div id="divLogin" runat="server">
        <p>Användarnamn<br /><asp:TextBox ID="tbUsername" runat="server" /></p>
        <p>Lösenord<br /><asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /></p>
        <asp:Button ID="btnLogin" runat="server" Text="Logga in" OnClick="btnLogin_Click" />
        <asp:LinkButton ID="linkPasswordReset" runat="server" OnClick="linkPasswordReset_Click">Glömt lösenordet?</asp:LinkButton>
        <p>Personnummer<br /><asp:TextBox ID="tbUserSSN1" runat="server" MaxLength="6" /> - <asp:TextBox ID="tbUserSSN2" runat="server" MaxLength="4" /></p>
        <asp:Button ID="btnStaffTimeLogin" runat="server" Text="Stämpla in/ut" OnClick="btnStaffTimeLogin_Click" Visible="false" />
        <asp:Button ID="btnStaffTimeBreak" runat="server" Text="Rast in/ut" OnClick="breakInOut_Click" Visible="false" />
        <div id="divUserSSN" runat="server" visible="false">Saknas du i systemet skapas du med ditt personnummer.</div>
    </div>
    <div id="divLogout" runat="server" visible="false">
        <asp:Button ID="btnLogout" runat="server" Text="Logga ut" OnClick="btn_Click" />
    </div>
    <div id="divStaffTimerLogin" runat="server" visible="false">
        <uc:ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser ID="CtrlStaffTimerSignInOutCurrentUser" runat="server" />
    </div>
    <div id="divNewUser" runat="server" visible="false">
        Ny användare: personnummer <%= HttpUtility.HtmlEncode(Request.QueryString["ssn"]) %>
    </div>
    <div id="divLostPass" runat="server" visible="false">
        <p>Användarnamn eller mobilnummer<br /><input type="text" name="tbUsernameOrTele" /></p>
        <a href="<%= Page.ClientScript.GetPostBackClientHyperlink(this, "getLostPass:1") %>">Skicka inloggningsuppgifter</a>
    </div>
</div>
