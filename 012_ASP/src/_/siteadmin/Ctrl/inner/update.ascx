<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="update.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.update" %>
Gui<br />
<asp:FileUpload ID="ulGui" runat="server" Width="98%" />  <br />
Code<br />
<asp:FileUpload ID="ulDll" runat="server" Width="98%" />  <br />
<asp:Button ID="btnUpload" runat="server" Text="Update" OnClick="btnUpload_Click" />  
