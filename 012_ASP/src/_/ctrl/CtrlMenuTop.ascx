<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlTop.ascx.cs" Inherits="ctrl_CtrlMenuTop" %>
<div id="divMainMenuNavigator" runat="server" visible="false" class="mainmenu">
    <span id="menuLabel" runat="server" visible="false">Meny</span>
    <ul>
    <asp:Repeater ID="repMenu" runat="server">
        <ItemTemplate><li class="<%# GetMenuActiveClass((MELVALIN.Site.Structure.Menu)Container.DataItem) %>"><a href="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>"><%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %></a></li></ItemTemplate>
    </asp:Repeater>
    </ul>
    <select onchange="location.href = this.value;">
    <asp:Repeater ID="repSelect" runat="server">
        <ItemTemplate><option value="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>" <%# GetMenuSelectedClass((MELVALIN.Site.Structure.Menu)Container.DataItem) %>><%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %></option></ItemTemplate>
    </asp:Repeater>
    </select>
</div>
<asp:PlaceHolder ID="phUserMenu" runat="server" Visible="false"><a href="default.aspx?signout=1">Logga ut</a></asp:PlaceHolder>
