<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlSettings.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.ctrlSettings" %>
crud gruper<br />
crud admin Users<br />

<div style="border:solid 1px gray; " >
<b>User controls</b>
<asp:TextBox ID="tbCtrls" runat="server" TextMode="MultiLine" Height="100px" Width="100%"></asp:TextBox>  
<asp:Button ID="btnScan" runat="server" Text="Scan" OnClick="btnScan_Click" />  
<asp:Button ID="btnSaveCtrl" runat="server" Text="Save" OnClick="btnSaveCtrl_Click" />  
</div>

<div style="border:solid 1px gray; " >
<b>Containers</b>
<asp:TextBox ID="tbContainers" runat="server" TextMode="MultiLine" Height="100px" Width="100%"></asp:TextBox>  
<asp:Button ID="btnSaveContainer" runat="server" Text="Save" OnClick="btnSaveContainer_Click" />  
</div>
