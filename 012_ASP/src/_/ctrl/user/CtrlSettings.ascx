<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlSettings.ascx.cs" Inherits="ctrl_user_CtrlSettings" %>
<%@ Register TagPrefix="uc" TagName="ctrl_templates_CtrlTemplateMain" Src="~/ctrl/templates/CtrlTemplateMain.ascx" %>
<asp:TextBox ID="tbPass" runat="server" />
<asp:TextBox ID="tbPass1" runat="server" />
<asp:TextBox ID="tbPassOld" runat="server" />
<asp:TextBox ID="tbMail" runat="server" />
<asp:TextBox ID="tbMob" runat="server" />
<asp:Button ID="btnUpdate" runat="server" Text="btnUpdate" />
<uc:ctrl_templates_CtrlTemplateMain ID="tmpl1" runat="server" />
