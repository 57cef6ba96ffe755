<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlLostPassDialog.ascx.cs" Inherits="ctrl_support_ctrlLostPassDialog" %>
<div class="lostPass">
    <p>Ange ditt användarnamn så skickas dina inloggningsuppgifter till dig.</p>
    <asp:TextBox ID="tbUsername" runat="server" />
</div>
