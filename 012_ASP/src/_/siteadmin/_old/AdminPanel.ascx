<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AdminPanel.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.AdminPanel" %>
<%@ Register Src="ctrlSettings.ascx" TagName="ctrlSettings" TagPrefix="uc1" %>
<%@ Register Src="ctrlSite.ascx" TagName="ctrlSite" TagPrefix="uc1" %>
<%@ Register Src="ctrlMenu.ascx" TagName="ctrlMenu" TagPrefix="uc1" %>
<%@ Register Src="ctrlPage.ascx" TagName="ctrlPage" TagPrefix="uc1" %>
<%@ Register Src="ctrlUpdate.ascx" TagName="ctrlUpdate" TagPrefix="uc1" %>
<div>
<asp:LinkButton ID="lBtnSettings" runat="server" OnClick="lBtnSettings_Click">Settings</asp:LinkButton>  
<asp:LinkButton ID="lBtnSite" runat="server" OnClick="lBtnSite_Click">Site</asp:LinkButton>  
<asp:LinkButton ID="lBtnMenu" runat="server" OnClick="lBtnMenu_Click">Menu</asp:LinkButton>  
<asp:LinkButton ID="lBtnPage" runat="server" OnClick="lBtnPage_Click">Page</asp:LinkButton>  
<asp:LinkButton ID="lBtnUpdate" runat="server" OnClick="lBtnUpdate_Click">Update</asp:LinkButton>  
 Version:0.1.1
</div>

<asp:Panel ID="pnlSettings" runat="server" Visible="false"><uc1:ctrlSettings ID="ctrlSettings" runat="server" /></asp:Panel>
<asp:Panel ID="pnlSite" runat="server" Visible="false"><uc1:ctrlSite ID="ctrlSite1" runat="server" /></asp:Panel>
<asp:Panel ID="pnlMenu" runat="server" Visible="false"><uc1:ctrlMenu ID="ctrlMenu1" runat="server" /></asp:Panel>
<asp:Panel ID="pnlPage" runat="server" Visible="false"><uc1:ctrlPage ID="ctrlPage" runat="server" /></asp:Panel>
<asp:Panel ID="pnlUpdate" runat="server" Visible="false"><uc1:ctrlUpdate ID="ctrlUpdate1" runat="server" /></asp:Panel>
