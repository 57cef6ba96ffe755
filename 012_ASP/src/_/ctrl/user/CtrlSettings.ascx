<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlSettings.ascx.cs" Inherits="ctrl_user_CtrlSettings" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateMain" Src="~/ctrl/templates/CtrlTemplateMain.ascx" %>
<div class="settings">
    <h3>Mina inställningar</h3>
    <p>Nytt lösenord<br /><asp:TextBox ID="tbPass" runat="server" TextMode="Password" /></p>
    <p>Upprepa nytt lösenord<br /><asp:TextBox ID="tbPass1" runat="server" TextMode="Password" /> <asp:CompareValidator ID="cvPass1" runat="server" ControlToValidate="tbPass" ControlToCompare="tbPass1" ErrorMessage="Lösenorden matchar inte." Display="Dynamic" EnableClientScript="false" /></p>
    <p>Nuvarande lösenord<br /><asp:TextBox ID="tbPassOld" runat="server" TextMode="Password" /></p>
    <p>E-post<br /><asp:TextBox ID="tbMail" runat="server" /></p>
    <p>Mobilnummer<br /><asp:TextBox ID="tbMob" runat="server" /></p>
    <asp:Button ID="btnUpdate" runat="server" Text="Spara" OnClick="btnUpdate_Click" />
</div>
<uc:ctrl_templates_CtrlTemplateMain ID="tmpl1" runat="server" />
