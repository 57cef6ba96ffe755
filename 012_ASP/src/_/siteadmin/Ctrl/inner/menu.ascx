<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="menu.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.inner.menu" %>
<div id="divEdit" runat="server"> 

        <input type="button" value="Edit page" onclick="setPostbackData('<%= PageId %>,<%= SiteId %>');loadCtrl('editPage')"  />   
        <asp:TextBox ID="tbMenuId" runat="server" ReadOnly="True" Visible="False"></asp:TextBox> 
        <asp:TextBox ID="tbMenuOrder" runat="server" Text="0" ReadOnly="True" Visible="False"></asp:TextBox>  
        <asp:TextBox ID="tbMenuParentId" runat="server" Text="0" ReadOnly="True" Visible="False"></asp:TextBox>  
        <div style="margin:3px;display:inline-table;width:200px;padding-right:10px;">Linkname:</div><asp:TextBox ID="tbMenuAlias" runat="server" Width="100%"></asp:TextBox>
        <div style="margin:3px;display:inline-table;width:200px;padding-right:10px">ExternalUrl:</div><asp:TextBox ID="tbMenuUrl" runat="server" Width="100%"></asp:TextBox>
        <div style="margin:3px;display:inline-table;width:200px;padding-right:10px">AccessLevel:</div><asp:TextBox ID="tbAccessLevel" runat="server" Width="100%"></asp:TextBox>                
        <div style="margin:3px;display:inline-table;width:200px;padding-right:10px">Module Id:</div><asp:TextBox ID="tbModule" runat="server" Width="100%"></asp:TextBox>                
        <div style="margin:3px;display:inline-table;width:200px;padding-right:10px">PageId:</div><asp:DropDownList ID="ddlMenuPageId" runat="server" Width="100%"></asp:DropDownList>
        <div style="margin:3px;float:left;width:200px;padding-right:10px;">IsActive: <asp:CheckBox ID="cbMenuIsActive" runat="server" /></div>
        <div style="margin:3px;float:left;width:200px;padding-right:10px;">IsDefault: <asp:CheckBox ID="cbMenuIsDefault" runat="server" /></div>
        <asp:Button ID="tbMenuUpdate" runat="server" Text="Update menu" style="float:right;" OnClick="tbMenuUpdate_Click" />   
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" style="float:left;" OnClick="btnCancel_Click" />   
</div>

<div id="divDelete" runat="server"> 
    Confirm delete<br />
    <asp:Button ID="btnDelete" runat="server" Text="Delete menu and sub menus" OnClick="btnDelete_Click" />  
</div> 

<div id="divConfirm" runat="server" visible="false"> 
    Item is now deleted
</div> 
