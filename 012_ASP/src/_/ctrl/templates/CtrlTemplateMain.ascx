<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTemplateMain.ascx.cs" Inherits="ctrl_templates_CtrlTemplateMain" %>
<asp:PlaceHolder ID="phButtons" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phMain" runat="server"></asp:PlaceHolder>
