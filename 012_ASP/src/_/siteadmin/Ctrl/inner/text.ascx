<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="text.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.text" %>
id:<br /><asp:TextBox ID="tbKey" runat="server" Width="400px"></asp:TextBox><br />
Alias:<br /><asp:TextBox ID="tbAlias" runat="server" Width="400px"></asp:TextBox><br />
<asp:TextBox ID="tbText" runat="server" TextMode="MultiLine" Width="400px" Height="200px"></asp:TextBox> <br /> 
<asp:Button ID="btnSave" runat="server" Text="Update" OnClick="btnSave_Click" />   
