<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlTaxiStartPageAdmin.ascx.cs" Inherits="ctrl_CtrlTaxiStartPageAdmin" %>
<asp:Panel ID="pnlAdmin" runat="server"></asp:Panel>
<asp:Panel ID="pnlBoss" runat="server"></asp:Panel>
<asp:Panel ID="pnlEditText" runat="server"></asp:Panel>
<asp:Panel ID="pnlEditText2" runat="server"></asp:Panel>
<asp:Panel ID="pnlNewsFromResursbokning" runat="server"></asp:Panel>
<asp:Panel ID="pnlUser" runat="server"></asp:Panel>
