<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CtrlMenuLeftLevel3.ascx.cs" Inherits="ctrl_CtrlMenuLeftLevel3" %>
<ul class="menuLeft">
<asp:Repeater ID="repMenu" runat="server">
    <ItemTemplate><li><a href="<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Url %>"><%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName %></a></li></ItemTemplate>
</asp:Repeater>
</ul>
