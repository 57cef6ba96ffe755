<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Setup.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.Setup" %>
<h1>Create database</h1>
Database:<asp:TextBox ID="tbDb" runat="server"></asp:TextBox> <br />
<asp:Button ID="btnCreateUserTbl" runat="server" Text="Create user tabel" OnClick="btnCreateUserTbl_Click" />  <br />
<asp:Label ID="lblStatus" runat="server"></asp:Label>  
