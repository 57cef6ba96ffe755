<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTemplateLeftAndMain.ascx.cs" Inherits="ctrl_templates_CtrlTemplateLeftAndMain" %>
<asp:PlaceHolder ID="phButtons" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phLeft" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder ID="phMain" runat="server"></asp:PlaceHolder>
