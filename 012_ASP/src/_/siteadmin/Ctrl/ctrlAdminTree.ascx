<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ctrlAdminTree.ascx.cs" Inherits="MELVALIN.Site.Admin2.Ctrl.ctrlAdminTree" %>
<%@ Register Src="inner/page.ascx" TagName="page" TagPrefix="uc1" %>
<%@ Register Src="inner/menu.ascx" TagName="menu" TagPrefix="uc1" %>
<%@ Register Src="inner/settings.ascx" TagName="settings" TagPrefix="uc1" %>
<%@ Register Src="inner/update.ascx" TagName="update" TagPrefix="uc1" %>
<%@ Register Src="inner/text.ascx" TagName="text" TagPrefix="uc1" %>
<%@ Register Src="inner/Setup.ascx" TagName="Setup" TagPrefix="uc1" %>
<style type="text/css">
ul { list-style:none; padding-left:14px; }
.liMenu_True { font-weight:bold; }
.liMenu_True, .liMenu_False, .liPage, .liText { cursor:pointer; }
.contextMenu { display:none; position:absolute; background-color:#fff; border:solid 1px silver; padding:4px; }
.contextMenu div { cursor:pointer; padding:2px; }
</style>
<script type="text/javascript">
function toggel(id)
{
    var ul = document.getElementById(id);
    var open = ul.style.display != "block";
    ul.style.display = open ? "block" : "none";
    document.cookie = id + "=" + (open ? "1" : "0") + ";";
}

var hideTimer = null;
function showMenu(el, id)
{
    var div = document.getElementById(id);
    if (el == div) { clearTimeout(hideTimer); return; }
    var r = el.getBoundingClientRect();
    div.style.left = (r.left + window.pageXOffset + 20) + "px";
    div.style.top = (r.top + window.pageYOffset + 10) + "px";
    div.style.display = "block";
    clearTimeout(hideTimer);
}

function hideMenuTimer(id)
{
    clearTimeout(hideTimer);
    hideTimer = setTimeout(function () { hideMenu(id); }, 1500);
}

function hideMenu(id)
{
    document.getElementById(id).style.display = "none";
}

function loadCtrl(cmd)
{
    var postbackStr = "<%= PostbackString %>".replace("$data$",cmd+":"+postbackData)
    eval(postbackStr); 
}

var postbackData ="";
function setPostbackData(data)
{
    postbackData =data; 
}

function setMenuId(id)
{
    document.cookie ="selectedMenuId="+id+";" 
    document.cookie ="selectedPageId=-1;" 
}

function setPageId(id)
{
    document.cookie ="selectedPageId="+id+";" 
    document.cookie ="selectedMenuId=-1;" 
}

</script>

<div>
<div style="background-color:#fff;border:solid 2px silver;padding:10px;margin-bottom:10px;width:840px;" >
MELVALIN Site admin Version 0.7
</div> 
    <div style="background-color:#fff;border:solid 2px silver;float:left;width:400px;padding:10px;margin-right:10px;" >
        <ul>
            <li class="liServer" >
                <b  onclick="toggel('ulSites')" style="cursor:pointer;" oncontextmenu="showMenu(this,'divContextMenu_addSite');return false" onmouseout="hideMenuTimer('divContextMenu_addSite');"  >Sites</b>
                <ul id='ulSites' style='display:<%= GetToggelState("ulSites") %>;'  >
                    <asp:Repeater ID="repSites" runat="server">
                        <ItemTemplate><%# SetCurrentRenderSiteKey(((MELVALIN.Data.XML.XmlDataManagerItem)Container.DataItem).Key) %>
                            <li class="liSite"  >
                            <b onmousedown="setPostbackData('<%# CurrentRenderSiteKey %>')" onclick="toggel('ulSite<%# CurrentRenderSiteKey %>')" style="cursor:pointer;" oncontextmenu="showMenu(this,'divContextMenu_editSite');return false"  onmouseout="hideMenuTimer('divContextMenu_editSite');"    ><%# HttpUtility.HtmlEncode(((MELVALIN.Site.Structure.Site)Container.DataItem).Alias) %></b>
                                <ul id='ulSite<%# CurrentRenderSiteKey %>'  style='display:<%# GetToggelState("ulSite" + CurrentRenderSiteKey) %>;'   >
                                    <li class="liFolder" >
                                    <b onmousedown="setPostbackData('0,<%# CurrentRenderSiteKey %>')" onclick="toggel('ulSiteMenu<%# CurrentRenderSiteKey %>')" style="cursor:pointer;" oncontextmenu="showMenu(this,'divContextMenu_addNewMenu');return false"  onmouseout="hideMenuTimer('divContextMenu_addNewMenu');"    >Menu</b>
                                        <ul  id='ulSiteMenu<%# CurrentRenderSiteKey %>'   style='display:<%# GetToggelState("ulSiteMenu" + CurrentRenderSiteKey) %>;'   >
                                            <asp:Repeater ID="repMenus" runat="server" DataSource='<%# GetMenus((MELVALIN.Site.Structure.Site)Container.DataItem) %>'>
                                                <ItemTemplate>
                                                    <li class="liMenu_<%# IsMenuSelected(((MELVALIN.Site.Structure.Menu)Container.DataItem).Id.ToString()) %>" onclick='loadCtrl("editMenu")'  onmousedown="setMenuId(<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Id %>);setPostbackData('<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Id + "," + CurrentRenderSiteKey %>')"   oncontextmenu="showMenu(this,'divContextMenu_editMenu');return false"  onmouseout="hideMenuTimer('divContextMenu_editMenu');"   style='margin-left:<%# ((MELVALIN.Site.Structure.Menu)Container.DataItem).Level * 10 %>px;' >
                                                       <%# HttpUtility.HtmlEncode(((MELVALIN.Site.Structure.Menu)Container.DataItem).LinkName) %> 
                                                    </li>
                                                </ItemTemplate>
                                            </asp:Repeater>
                                        </ul>
                                    </li>    
                                    
                                    <li class="liFolder" >
                                    <b onmousedown="setPostbackData('0,<%# CurrentRenderSiteKey %>')"  onclick="toggel('ulSitePage<%# CurrentRenderSiteKey %>')" style="cursor:pointer;"  oncontextmenu="showMenu(this,'divContextMenu_addNewPage');return false"   onmouseout="hideMenuTimer('divContextMenu_addNewPage');"     >Pages</b>
                                        <ul  id='ulSitePage<%# CurrentRenderSiteKey %>'   style='display:<%# GetToggelState("ulSitePage" + CurrentRenderSiteKey) %>;' >
                                            <asp:Repeater ID="repPages" runat="server" DataSource='<%# ((MELVALIN.Site.Structure.Site)Container.DataItem).Pages %>'>
                                                <ItemTemplate>
                                                    <li class='liPage' onclick='loadCtrl("editPage")'   onmousedown="setPageId(<%# ((MELVALIN.Site.Structure.Page)Container.DataItem).Id %>);setPostbackData('<%# ((MELVALIN.Site.Structure.Page)Container.DataItem).Id + "," + CurrentRenderSiteKey %>')" oncontextmenu="showMenu(this,'divContextMenu_editPage');return false"   onmouseout="hideMenuTimer('divContextMenu_editPage');"    ><%# HttpUtility.HtmlEncode(((MELVALIN.Site.Structure.Page)Container.DataItem).Alias) %></li>
                                                </ItemTemplate>
                                            </asp:Repeater>
                                        </ul>                                
                                    </li>
                                    
                                    <li class="liFolder" >
                                        <b onmousedown="setPostbackData('0,<%# CurrentRenderSiteKey %>')" onclick="toggel('ulSiteText<%# CurrentRenderSiteKey %>')" style="cursor:pointer;" oncontextmenu="showMenu(this,'divContextMenu_addText');return false"  onmouseout="hideMenuTimer('divContextMenu_addText');"    >Text</b>
                                        <ul  id='ulSiteText<%# CurrentRenderSiteKey %>' style='display:<%# GetToggelState("ulSiteText" + CurrentRenderSiteKey) %>;'   >
                                            <asp:Repeater ID="repText" runat="server" DataSource='<%# GetAllTextItems(CurrentRenderSiteKey) %>'>
                                                <ItemTemplate>
                                                    <li class="liText" onclick='loadCtrl("editText")'  onmousedown="setPostbackData('<%# ((MELVALIN.Data.XML.XmlDataManagerItem)Container.DataItem).Key + "," + CurrentRenderSiteKey %>')"   oncontextmenu="showMenu(this,'divContextMenu_editText');return false"  onmouseout="hideMenuTimer('divContextMenu_editText');" >
                                                       <%# HttpUtility.HtmlEncode(((MELVALIN.Site.TextManager.TextItem)Container.DataItem).Alias) %>
                                                    </li>
                                                </ItemTemplate>
                                            </asp:Repeater>
                                        </ul>
                                    </li>
                                </ul>                                
                            </li>
                        </ItemTemplate>
                    </asp:Repeater>
                </ul>
            </li>
        </ul>
    </div>

<div id="divEditPanel" runat="server" style="background-color:#fff;border:solid 2px silver;float:left;width:400px;padding:10px; ">
    <uc1:page ID="page1" runat="server" Visible="false" />
    <uc1:menu ID="menu1" runat="server" Visible="false" />
    <uc1:settings ID="settings1" runat="server" Visible="false" />
    <uc1:update ID="update1" runat="server" Visible="false" />
    <uc1:text ID="text1" runat="server" Visible="false" />
    <uc1:Setup ID="Setup1" runat="server" Visible="false" />
</div>
<div style="clear:both;"></div>
</div>

<div id="divContextMenu_addSite" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_addSite')" onmouseout="hideMenuTimer('divContextMenu_addSite');">
    <div onclick="loadCtrl('addSite')"><img src="png.ashx?f=ico.add" alt="" /> Add site</div>
    <div onclick="loadCtrl('settings')"><img src="png.ashx?f=ico.page_white_edit" alt="" /> Settings</div>
    <div onclick="loadCtrl('update')"><img src="png.ashx?f=ico.yes" alt="" /> Update</div>
</div>
<div id="divContextMenu_editSite" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_editSite')" onmouseout="hideMenuTimer('divContextMenu_editSite');">
    <div onclick="loadCtrl('editSite')"><img src="png.ashx?f=ico.page_white_edit" alt="" /> Edit site</div>
    <div onclick="loadCtrl('removeSite')"><img src="png.ashx?f=ico.delete" alt="" /> Remove site</div>
</div>
<div id="divContextMenu_addNewMenu" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_addNewMenu')" onmouseout="hideMenuTimer('divContextMenu_addNewMenu');">
    <div onclick="loadCtrl('addMenu')"><img src="png.ashx?f=ico.add" alt="" /> Add menu</div>
</div>
<div id="divContextMenu_editMenu" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_editMenu')" onmouseout="hideMenuTimer('divContextMenu_editMenu');">
    <div onclick="loadCtrl('addMenu')"><img src="png.ashx?f=ico.add" alt="" /> Add sub menu</div>
    <div onclick="loadCtrl('editMenu')"><img src="png.ashx?f=ico.page_white_edit" alt="" /> Edit menu</div>
    <div onclick="loadCtrl('moveUpMenu')"><img src="png.ashx?f=ico.arrow_up" alt="" /> Move up</div>
    <div onclick="loadCtrl('moveDownMenu')"><img src="png.ashx?f=ico.arrow_down" alt="" /> Move down</div>
    <div onclick="loadCtrl('removeMenu')"><img src="png.ashx?f=ico.delete" alt="" /> Remove menu</div>
</div>
<div id="divContextMenu_addNewPage" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_addNewPage')" onmouseout="hideMenuTimer('divContextMenu_addNewPage');">
    <div onclick="loadCtrl('addPage')"><img src="png.ashx?f=ico.add" alt="" /> Add page</div>
</div>
<div id="divContextMenu_editPage" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_editPage')" onmouseout="hideMenuTimer('divContextMenu_editPage');">
    <div onclick="loadCtrl('editPage')"><img src="png.ashx?f=ico.page_white_edit" alt="" /> Edit page</div>
    <div onclick="loadCtrl('removePage')"><img src="png.ashx?f=ico.page_white_delete" alt="" /> Remove page</div>
</div>
<div id="divContextMenu_addText" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_addText')" onmouseout="hideMenuTimer('divContextMenu_addText');">
    <div onclick="loadCtrl('addText')"><img src="png.ashx?f=ico.add" alt="" /> Add text</div>
</div>
<div id="divContextMenu_editText" class="contextMenu" onmouseover="showMenu(this,'divContextMenu_editText')" onmouseout="hideMenuTimer('divContextMenu_editText');">
    <div onclick="loadCtrl('editText')"><img src="png.ashx?f=ico.page_white_edit" alt="" /> Edit text</div>
</div>
