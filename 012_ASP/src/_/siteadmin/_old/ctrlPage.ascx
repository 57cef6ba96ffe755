<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlPage.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.ctrlPage" %>
<div>
    Site: <asp:DropDownList ID="ddlSite" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlSite_SelectedIndexChanged"></asp:DropDownList><br />
    <div style="border:solid 1px gray;">
    <asp:Repeater ID="repPages" runat="server">
        <ItemTemplate>
            <div style="border-bottom:solid 1px silver;padding:1px;">
                <img src="png.ashx?f=ico.page_white_edit" alt="Edit" style="cursor:pointer" onclick="<%# Page.ClientScript.GetPostBackEventReference(this, "editPage:" + ((MELVALIN.Site.Structure.Page)Container.DataItem).Id) %>" />
                <img src="png.ashx?f=ico.page_white_delete" alt="Delete" style="cursor:pointer" onclick="<%# Page.ClientScript.GetPostBackEventReference(this, "deletePage:" + ((MELVALIN.Site.Structure.Page)Container.DataItem).Id) %>" />
                <%# ((MELVALIN.Site.Structure.Page)Container.DataItem).Id %> - <%# HttpUtility.HtmlEncode(((MELVALIN.Site.Structure.Page)Container.DataItem).Alias) %><%# IsInUse(((MELVALIN.Site.Structure.Page)Container.DataItem).Id) %>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    </div>
    <img src="png.ashx?f=ico.add" alt="Add" style="cursor:pointer" onclick="<%= Page.ClientScript.GetPostBackEventReference(this, "editPage:0") %>" />

    <div id="divAddPage" runat="server" visible="false">
        <b>Page</b><br />
        <div style="float:left;width:140px;" >Alias:</div><asp:TextBox ID="tbAlias" runat="server" Width="400px"></asp:TextBox>
        <div style="clear:both;" ></div>
        <div style="float:left;width:140px;" >Titel:</div><asp:TextBox ID="tbTitel" runat="server" Width="400px"></asp:TextBox>
        <div style="clear:both;" ></div>
        <asp:TextBox ID="tbPageId" runat="server" ReadOnly="True" Visible="False"></asp:TextBox>
        <br /><hr />
        <b>Controls</b><br />
        Path: <asp:DropDownList ID="ddlControls" runat="server" Width="100%"></asp:DropDownList>
        Pos: <asp:DropDownList ID="ddlContainer" runat="server" Width="100%"></asp:DropDownList>
        <asp:HiddenField ID="tbCtrlId" runat="server" />
        <asp:Button ID="btnAddControl" runat="server" Text="Add/Update control" OnClick="btnAddControl_Click" />
        <div>
        <asp:Repeater ID="repCtrl" runat="server">
            <ItemTemplate>
                <div style="border-bottom:solid 1px silver;padding:1px;">
                    <img src="png.ashx?f=ico.page_white_edit" alt="Edit" style="cursor:pointer" onclick="<%# Page.ClientScript.GetPostBackEventReference(this, "editCtrl:" + ((MELVALIN.Site.Structure.Control)Container.DataItem).Id) %>" />
                    <img src="png.ashx?f=ico.page_white_delete" alt="Delete" style="cursor:pointer" onclick="<%# Page.ClientScript.GetPostBackEventReference(this, "deleteCtrl:" + ((MELVALIN.Site.Structure.Control)Container.DataItem).Id) %>" />
                    <%# ((MELVALIN.Site.Structure.Control)Container.DataItem).Container %> <%# ((MELVALIN.Site.Structure.Control)Container.DataItem).Path %>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        </div>
        <asp:Button ID="tbAdd" runat="server" Text="Save page" OnClick="tbAdd_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </div>
</div>
