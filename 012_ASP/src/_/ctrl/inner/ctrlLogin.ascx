<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLogin.ascx.cs" Inherits="ctrl_inner_ctrlLogin" %>
<%@ Register TagPrefix="uc" TagName="ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser" Src="~/ctrl/StaffTimer/CtrlStaffTimerSignInOutCurrentUser.ascx" %>
<div class="login">
    <asp:Label ID="lblError" runat="server" CssClass="error" />
    <div id="divLogin" runat="server">
        <p>Användarnamn<br /><asp:TextBox ID="tbUsername" runat="server" /></p>
        <p>Lösenord<br /><asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /></p>
        <asp:Button ID="btnLogin" runat="server" Text="Logga in" OnClick="btnLogin_Click" />
        <asp:LinkButton ID="linkPasswordReset" runat="server" OnClick="linkPasswordReset_Click" OnClientClick="OpenDialog('/Ajax/lostPass.aspx', 'Glömt lösenord', 420, 260); return false;">Glömt lösenordet?</asp:LinkButton>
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
    <div id="divNewPass" style="display:none">
        <p>Nytt lösenord<br /><input type="password" id="tbNewPass" /></p>
        <a href="#" onclick="return ctrlLoginChangePswrd();">Spara lösenord</a> <span id="lblNewPass"></span>
    </div>
</div>
<script type="text/javascript">
    // the link of the lost-password mail (resetPasswordUrl + token): Default.aspx ChangePswrd sets the new password
    var ctrlLoginToken = /[?&]token=([^&]+)/.exec(location.search);
    if (ctrlLoginToken) document.getElementById('divNewPass').style.display = 'block';
    function ctrlLoginChangePswrd() {
        var x = new XMLHttpRequest();
        x.open('POST', 'Default.aspx/ChangePswrd');
        x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        x.onload = function () { document.getElementById('lblNewPass').textContent = JSON.parse(x.responseText).d.Msg; };
        x.send(JSON.stringify({ token: decodeURIComponent(ctrlLoginToken[1]), password: document.getElementById('tbNewPass').value }));
        return false;
    }
</script>
