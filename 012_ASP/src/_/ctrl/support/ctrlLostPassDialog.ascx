<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLostPassDialog.ascx.cs" Inherits="ctrl_support_ctrlLostPassDialog" %>
<asp:TextBox ID="tbUsername" runat="server" />
