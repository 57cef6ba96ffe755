<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserPanel.ascx.cs" Inherits="ctrl_inner_ctrlUserPanel" %>
<asp:PlaceHolder ID="phUser" runat="server"></asp:PlaceHolder>
<asp:Panel ID="pnlSettings" runat="server"></asp:Panel>
<asp:Button ID="lBtnLogutMini" runat="server" Text="Logga ut" OnClick="lBtnLogutMini_Click" />
<asp:Button ID="lBtnLogut" runat="server" Text="Logga ut" OnClick="lBtnLogut_Click" />
