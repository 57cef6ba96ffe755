<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlMenu.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.ctrlMenu" %>
    <div>
        Site: <asp:DropDownList ID="ddlSite" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlSite_SelectedIndexChanged"></asp:DropDownList>  <br />
        <div style="float:left;xwidth:200px;" >
            Meny
            <div id="divMenus" runat="server" style="border:solid 1px gray;"></div>
        </div>
    <div style="clear:both;" ></div>

    <div id="divAddMenu" runat="server" visible="false">
                <b>Menu</b><br />
                <asp:TextBox ID="tbMenuId" runat="server" ReadOnly="True" Visible="False"></asp:TextBox> 
                <asp:TextBox ID="tbMenuOrder" runat="server" Text="0" ReadOnly="True" Visible="False"></asp:TextBox>  
                <asp:TextBox ID="tbMenuParentId" runat="server" Text="0" ReadOnly="True" Visible="False"></asp:TextBox>  
                
                <div style="margin:3px;display:inline-table;width:200px;padding-right:10px;">Linkname:</div><asp:TextBox ID="tbMenuAlias" runat="server" Width="100%"></asp:TextBox>
                <div style="margin:3px;display:inline-table;width:200px;padding-right:10px">ExternalUrl:</div><asp:TextBox ID="tbMenuUrl" runat="server" Width="100%"></asp:TextBox>
                <div style="margin:3px;display:inline-table;width:200px;padding-right:10px">PageId:</div><asp:DropDownList ID="ddlMenuPageId" runat="server" Width="100%"></asp:DropDownList>
                <div style="margin:3px;float:left;width:200px;padding-right:10px;">IsActive: <asp:CheckBox ID="cbMenuIsActive" runat="server" /></div>
                <div style="margin:3px;float:left;width:200px;padding-right:10px;">IsDefault: <asp:CheckBox ID="cbMenuIsDefault" runat="server" /></div>
                <asp:Button ID="tbMenuUpdate" runat="server" Text="Update menu" OnClick="tbMenuUpdate_Click" />   
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />   
        </div>
    </div>
