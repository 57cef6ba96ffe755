<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="settings.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.settings" %>
    
<div >
<b>User controls</b>
<asp:TextBox ID="tbCtrls" runat="server" TextMode="MultiLine" Height="100px" Width="98%"></asp:TextBox>  
<asp:Button ID="btnScan" runat="server" Text="Scan" OnClick="btnScan_Click" />  
<asp:Button ID="btnSaveCtrl" runat="server" Text="Save" OnClick="btnSaveCtrl_Click" />  
</div>

<div >
<br />
<b>Containers</b>
<asp:TextBox ID="tbContainers" runat="server" TextMode="MultiLine" Height="100px" Width="98%"></asp:TextBox>  
<asp:Button ID="btnSaveContainer" runat="server" Text="Save" OnClick="btnSaveContainer_Click" />  
</div>
