<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlDialogFrame.ascx.cs" Inherits="ctrl_templates_CtrlDialogFrame" %>
<asp:PlaceHolder ID="phContent" runat="server"></asp:PlaceHolder>
