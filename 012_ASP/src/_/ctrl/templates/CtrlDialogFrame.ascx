<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlDialogFrame.ascx.cs" Inherits="ctrl_templates_CtrlDialogFrame" %>
<div class="dialogFrame">
    <div class="dialogTitle"><span><%= DialogTitle %></span><a href="#" class="dialogClose" onclick="<%= GetCloseMethode() %>">Stäng</a></div>
    <div class="dialogContent"><asp:PlaceHolder ID="phContent" runat="server"></asp:PlaceHolder></div>
</div>
