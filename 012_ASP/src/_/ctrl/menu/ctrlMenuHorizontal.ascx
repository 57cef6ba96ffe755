<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlMenuHorizontal.ascx.cs" Inherits="ctrl_menu_ctrlMenuHorizontal" %>
<ul class="menuHorizontal">
<asp:Repeater ID="repMenu" runat="server">
    <ItemTemplate><li class="<%# GetMenuClassFromLinkName(((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName) %>"><a href="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>"><span class="<%# GetSpriteMenuClassFromLinkName(((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName) %>"></span><%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %></a>
        <ul><asp:Repeater ID="repChilds" runat="server" DataSource="<%# GetMenuChilds(((MELVALIN.Site.Structure.Menu)Container.DataItem).Id) %>"><ItemTemplate><li><a href="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>"><%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %></a></li></ItemTemplate></asp:Repeater></ul>
    </li></ItemTemplate>
</asp:Repeater>
</ul>
<div class="menuMini" style="display:<%= DisplayMiniMenu %>">
<asp:Repeater ID="repMenuMini" runat="server">
    <ItemTemplate><a href="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>" title="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %>"><span class="<%# GetSpriteMenuClassFromLinkName(((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName) %>"></span></a></ItemTemplate>
</asp:Repeater>
</div>
<select class="menuSelect" onchange="location.href = this.value;">
<asp:Repeater ID="repSelectMenu" runat="server">
    <ItemTemplate><option value="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>" <%# GetMenuSelectedClass(((MELVALIN.Site.Structure.Menu)Container.DataItem)) %>><%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %></option></ItemTemplate>
</asp:Repeater>
</select>
