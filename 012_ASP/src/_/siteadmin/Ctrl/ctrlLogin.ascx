<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLogin.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.ctrlLogin" %>
    <div>
        Username<asp:TextBox ID="tbUsername" runat="server"></asp:TextBox> <br />
        Password<asp:TextBox ID="tbPassword" runat="server" TextMode="Password"></asp:TextBox> <br />
        <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />      
    </div>
