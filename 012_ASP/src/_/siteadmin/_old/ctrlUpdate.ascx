<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlUpdate.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.ctrlUpdate" %>

Gui<br />
<asp:FileUpload ID="ulGui" runat="server" />  <br />
Code<br />
<asp:FileUpload ID="ulDll" runat="server" />  <br />
<asp:Button ID="btnUpload" runat="server" Text="Update" OnClick="btnUpload_Click" />  
