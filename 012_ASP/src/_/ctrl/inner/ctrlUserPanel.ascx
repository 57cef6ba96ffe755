<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUserPanel.ascx.cs" Inherits="ctrl_inner_ctrlUserPanel" %>
<asp:PlaceHolder ID="phUser" runat="server" Visible="false"><span class="user"><%# HttpUtility.HtmlEncode(UserName) %></span> <span class="company"><%# HttpUtility.HtmlEncode(CompanyName) %></span></asp:PlaceHolder>
<asp:Panel ID="pnlSettings" runat="server"><a href="installningar.aspx">Mina inställningar</a></asp:Panel>
<asp:Button ID="lBtnLogutMini" runat="server" Text="Logga ut" OnClick="lBtnLogutMini_Click" />
<asp:Button ID="lBtnLogut" runat="server" Text="Logga ut" OnClick="lBtnLogut_Click" />
