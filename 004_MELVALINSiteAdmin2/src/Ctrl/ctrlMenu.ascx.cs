 /*
  * Edits the menus of one site from ~/site.config: a dropdown picks the site by key, and the menu
  * tree is rendered as HTML with add, remove, move and edit icons for each item. The icons post
  * back to this control as "command:id". Move and remove change siteManager.CurrentSite.Menus
  * directly, while add and edit fill a form whose Update button applies the change. Every change
  * ends in SaveMenu, which re-sorts the menus, recomputes each item's query string and level, and
  * writes and reloads the file. LoadMenu then redraws the tree.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Data.XML;
using MELVALIN.Site.Structure;
using Menu = MELVALIN.Site.Structure.Menu;
#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
using Page = MELVALIN.Site.Structure.Page;
public partial class ctrlMenu : System.Web.UI.UserControl,IPostBackEventHandler
{
    XmlDataManager<MELVALIN.Site.Structure.Site> siteStructure = null;
    SiteManager siteManager = null;

    List<Menu> CurrentMenuList = null;
    protected void Page_Load(object sender, EventArgs e)
    {

        string siteData = Server.MapPath("~/site.config");

        siteStructure = new XmlDataManager<MELVALIN.Site.Structure.Site>(siteData);
        // With no sites nothing else loads, and siteManager stays null.
        if (siteStructure.Items.Length == 0)
        {
            Response.Write("Site is missing");
        }
        else
        {
            LoadSiteStructure();
        }

    }

    private void LoadSiteStructure()
    {
        // The site list is filled only on the first request. On postbacks the restored dropdown
        // selection picks the site, so siteManager is rebuilt from the selected key on every
        // request.
        if (!IsPostBack) { LoadDropDown(); }
        if (ddlSite.SelectedItem != null) { siteManager = new SiteManager(ddlSite.SelectedItem.Text); }
        if (!IsPostBack)
        {
            LoadDropDownPages();
            LoadMenu();
        }
    }

    private void LoadDropDownPages()
    {
        ddlMenuPageId.Items.Clear();
        // The "-1" entry always comes first; tbMenuUpdate_Click treats "-1" as a request to create
        // a new page for the menu.
        ddlMenuPageId.Items.Add(new ListItem("#New page", "-1"));
        if (siteManager.GetSiteStructure().Pages.Count > 0)
        {
            foreach (Page page in siteManager.GetSiteStructure().Pages)
            {
                ListItem item = new ListItem(page.Id + " - " + page.Alias, page.Id.ToString());
                ddlMenuPageId.Items.Add(item);
            }
        }
    }

    private void LoadDropDown()
    {
        ddlSite.Items.Clear();
        if (siteStructure.Items.Length > 0)
        {
            for (int i = 0; i < siteStructure.Items.Length; i++)
            {
                ddlSite.Items.Add(new ListItem(siteStructure.Items[i].Key));
            }
        }
    }
    /// <summary>
    /// Page_Load has already rebuilt siteManager from the new selection before this event fires, so
    /// both reloads use the newly chosen site.
    /// </summary>
    protected void ddlSite_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadMenu();
        LoadDropDownPages();
    }
    private void LoadMenu()
    {
        // Roots are the menus whose parent id is 0, which is why the Root add icon posts
        // "addMenu:0".
        CurrentMenuList = siteManager.GetCurrentMenuList(0);
   
        string addRoot = string.Format("Root<img onclick=\"{0}\" src='png.ashx?f=ico.add' /><br>", Page.ClientScript.GetPostBackEventReference(this, "addMenu:0"));
        int level = 0;
        if (CurrentMenuList != null)
            divMenus.InnerHtml = addRoot + renderMenu(CurrentMenuList, ref level);
        else
            divMenus.InnerHtml = addRoot;
             

    }

  
    /// <summary>
    /// Builds the HTML depth-first. level goes up by one on entry and down on exit, so items are
    /// indented level*10 px: roots at 10 px, their children at 20 px. LinkName, Qstring and the
    /// page alias are HTML-encoded. A menu whose page isn't found gets a blank Page, so it shows
    /// "(-1-)".
    /// </summary>
    private string renderMenu(List<Menu> menus, ref int level)
    {
        System.Text.StringBuilder sbRender = new System.Text.StringBuilder();
        level++;
        foreach (Menu item in menus)
        {
            List<Menu> childMenu = siteManager.GetCurrentMenuList(item.Id);
            Page pageLink = siteManager.GetPage(item.PageId);
            if (pageLink == null)
                pageLink = new Page("", -1);

            string moveUp = string.Format("<img style='cursor:pointer;' onclick=\"{0}\" src='png.ashx?f=ico.arrow_up' />", Page.ClientScript.GetPostBackEventReference(this, "moveUpMenu:" + item.Id.ToString()));
            string moveDown = string.Format("<img style='cursor:pointer;'  onclick=\"{0}\" src='png.ashx?f=ico.arrow_down' />", Page.ClientScript.GetPostBackEventReference(this, "moveDownMenu:" + item.Id.ToString()));
            string remove = string.Format("<img style='cursor:pointer;'  onclick=\"{0}\" src='png.ashx?f=ico.delete' />", Page.ClientScript.GetPostBackEventReference(this, "removeMenu:" + item.Id.ToString()));
            string add = string.Format("<img style='cursor:pointer;'  onclick=\"{0}\" src='png.ashx?f=ico.add' />", Page.ClientScript.GetPostBackEventReference(this, "addMenu:" + item.Id.ToString()));
            string edit = Page.ClientScript.GetPostBackEventReference(this, "editMenu:" + item.Id.ToString());

            sbRender.AppendFormat("<div style='float:left;padding:2px;padding-left:{0}px;border-bottom:dotted 1px silver;' onmouseout=\"hideMenu('divMenu{1}')\" onmouseover=\"showMenu('divMenu{1}')\">", level * 10, item.Id);
            sbRender.AppendFormat("<span style='cursor:pointer;' onclick=\"{2}\" title='{1}'>{0}</span>",    HttpUtility.HtmlEncode(item.LinkName), HttpUtility.HtmlEncode(item.Qstring), edit);
            sbRender.Append("<br>");
            sbRender.AppendFormat("<div style='display:none;position:absolute;background:#fff;border:solid 1px silver;padding:1px;' id='divMenu{0}' >", item.Id);
            sbRender.AppendFormat("{0}&nbsp;{1}&nbsp;{2}&nbsp;{3}", add, remove, moveUp, moveDown);        
            sbRender.Append("</div>");
            sbRender.Append("</div>");
            sbRender.Append("<div style='float:left;border-bottom:dotted 1px silver;padding:2px;'>");
            sbRender.AppendFormat("<span style='padding-left:10px;'>({1}-{0})</span>", HttpUtility.HtmlEncode(pageLink.Alias), pageLink.Id);
            sbRender.Append("</div>");

            sbRender.Append("<div style='clear:both;'></div>");

            if (childMenu.Count > 0)
                sbRender.Append(renderMenu(childMenu, ref level));    
        }
        level--;
        return sbRender.ToString();
    }



    /// <summary>
    /// Add and edit also show the divAddMenu form; move and remove save straight away.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument)) return;
        string[] arg = eventArgument.Split(':');
        if (arg.Length != 2) return; 
        switch (arg[0])
        {
            case "moveUpMenu":
                MoveUpOrDown(arg[1], -1);
                break;
            case "moveDownMenu":
                MoveUpOrDown(arg[1], +1);
                break;
            case "editMenu":
                EditOrAddMenu(arg[1], cmdType.edit);
                divAddMenu.Visible = true;
                break;
            case "addMenu":
                EditOrAddMenu(arg[1], cmdType.add);
                divAddMenu.Visible = true;
                break;
            case "removeMenu":
                RemoveMenu(arg[1]);
                break;
        }
    }
 
    /// <summary>
    /// Swaps order values with the sibling at the target position; allowed targets run from 0 to
    /// maxPos-1. Example: with sibling orders 0, 1 and 2, maxPos is 3. Moving order 0 up gives -1,
    /// which is refused, and moving order 2 down gives 3, which is also refused. Moving order 1
    /// down sets it to 2 and gives the former holder of 2 the order 1.
    /// </summary>
    private void MoveUpOrDown(string _id, int pos)
    {
        int id = -1;
        int newPos = -1;
        int oldPos = -1;
        int minPos = -1;
        int maxPos = -1;
        if (!int.TryParse(_id, out id)) { return; }
        Menu menu = GetMenuFromId(id);
        if (menu == null) { return; };
        oldPos = menu.Order;
        newPos = oldPos + pos;
        // getMaxPosition returns one above the largest sibling order.
        maxPos = getMaxPosition(menu.ParentId);
        if (newPos >= maxPos) return;
        if (newPos <= minPos) return; ;

        menu.Order = newPos;
        // Looked up after the new order is set but excluding this menu's own id, so it finds the
        // sibling that held that order before. If no sibling holds it, only this menu changes.
        Menu oldPosMenuItem = GetMenuFromOrderAndParent(newPos, menu);
        if (oldPosMenuItem != null)
            oldPosMenuItem.Order = oldPos;

        SaveMenu();
        LoadMenu();
    }

    /// <summary>
    /// For an add, or an edit of an unknown id, the form is prefilled for a new child of id. The
    /// new item's id comes from getMaxId and its order is the next free position under that parent.
    /// Example: under menu 5 with children at orders 0 and 1, the order box gets 2. Nothing is
    /// saved here; tbMenuUpdate_Click does that.
    /// </summary>
    private void EditOrAddMenu(string _id, cmdType cmd)
    {
        int id = -1;
        if (!int.TryParse(_id, out id)) { return; }
        Menu menu = null;
        if (cmd == cmdType.edit)
            menu = GetMenuFromId(id);

        if (menu == null)
        {
            menu = new Menu();
            tbMenuParentId.Text = id.ToString();
            tbMenuId.Text = getMaxId().ToString();
            tbMenuAlias.Text = "#new";
            tbMenuOrder.Text = getMaxPosition(id).ToString();
            tbMenuUrl.Text = "";
            cbMenuIsActive.Checked = true;
            cbMenuIsDefault.Checked = true;
            ddlMenuPageId.SelectedIndex = -1;
        }
        else
        {
            tbMenuId.Text = menu.Id.ToString();
            tbMenuAlias.Text = menu.LinkName.ToString();
            tbMenuOrder.Text = menu.Order.ToString();
            tbMenuParentId.Text = menu.ParentId.ToString();
            tbMenuUrl.Text = menu.Url.ToString();
            cbMenuIsActive.Checked = menu.IsActive;
            cbMenuIsDefault.Checked = menu.IsDefault;
            // Setting SelectedValue throws when the page id is not among the dropdown's items; the
            // catch then clears the selection.
            try
            {
                ddlMenuPageId.SelectedValue = menu.PageId.ToString();
            }
            catch (Exception er)
            {
                ddlMenuPageId.SelectedIndex = -1;
        
            }

        }
    }

    /// <summary>
    /// Returns the largest menu id in the whole site plus one, or 1 when there are no menus.
    /// Example: ids 1, 2 and 7 give 8.
    /// </summary>
    private int getMaxId()
    {
        int id = 1;
        if (siteManager.CurrentSite.Menus.Count > 0)
            id = siteManager.CurrentSite.Menus.Select(mId => mId.Id).Max()+1;
        return id;
    }

    /// <summary>
    /// Returns one above the highest order among the children of parentId, or 0 when it has none.
    /// </summary>
    private int getMaxPosition(int parentId)
    {
        IEnumerable<int> idList;
        int max=0;
        if (siteManager.CurrentSite.Menus.Count > 0)
        {
           idList = siteManager.CurrentSite.Menus.Where(m=> m.ParentId==parentId)
                                                        .Select(m =>m.Order);
           if (idList.Count() > 0)
               max = idList.Max() + 1;
        }
        return max;
    }

    private Menu GetMenuFromOrderAndParent(int order, Menu oldMenu)
    {
       return siteManager.CurrentSite.Menus.FirstOrDefault(m => m.ParentId == oldMenu.ParentId && m.Order == order && m.Id != oldMenu.Id);
    }

    private Menu GetMenuFromId(int id)
    {
        return siteManager.CurrentSite.Menus.FirstOrDefault(m => m.Id == id);
    }


    protected void tbMenuUpdate_Click(object sender, EventArgs e)
    {
        divAddMenu.Visible = false;
        string pageId = ddlMenuPageId.SelectedValue;
        string alias = tbMenuAlias.Text;

        int menuId = -1;
        // A non-numeric id box returns without saving. The parent and order boxes go through
        // Convert.ToInt32, which throws on non-numeric text.
        if (!int.TryParse(tbMenuId.Text, out menuId)) { return; }
        int parentId = Convert.ToInt32(tbMenuParentId.Text);
        // Refuses a parent that is the item itself or one of its descendants. Such a parent would
        // form a cycle, and the recursive walks in getQstring, renderMenu and RemoveMenuChilds
        // would not end.
        if (isOwnDescendant(menuId, parentId)) { return; }

        Menu menu = GetMenuFromId(menuId);
        // An id not yet present adds a new Menu to CurrentSite.Menus before its fields are set
        // below.
        if (menu == null)
        {
            menu = new Menu();
            menu.Id = menuId;
            siteManager.CurrentSite.Menus.Add(menu);
        }


        // The "#New page" choice creates a Page named by the alias, with an id of the largest page
        // id plus one (1 when there are no pages), and links the menu to it. Example: pages 1, 2
        // and 4 give a new page 5.
        if (pageId == "-1")
        {
            int mx = 1;
            if (siteManager.GetSiteStructure().Pages.Count > 0)
            mx = siteManager.GetSiteStructure().Pages.Select(pId => pId.Id).Max() + 1;
           
            Page _page = new Page(alias, mx);
            siteManager.GetSiteStructure().Pages.Add(_page );

            pageId = mx.ToString();
        }
        

        menu.LinkName = alias;
        menu.Order = Convert.ToInt32(tbMenuOrder.Text);
        menu.ParentId = parentId;
        menu.Url = tbMenuUrl.Text;
        menu.PageId = Convert.ToInt32(pageId);
        menu.IsDefault = cbMenuIsDefault.Checked;
        menu.IsActive = cbMenuIsActive.Checked;

        SaveMenu();
        LoadMenu();
        LoadDropDownPages();
    }


    private void RemoveMenu(string _id)
    {
        int id = -99;
        // A non-numeric id removes nothing, but the menus are still saved and redrawn.
        if (int.TryParse(_id, out id))
        {
            RemoveMenuChilds(id);
        }

        SaveMenu();
        LoadMenu();

    }

    private void RemoveMenuItem(int id)
    {
        siteManager.CurrentSite.Menus.RemoveAll(obj => obj.Id == id);
    }

    /// <summary>
    /// Removes the item and then recurses into each child, so the whole subtree goes. The children
    /// are copied into a list first because the recursive RemoveAll calls change Menus during the
    /// walk.
    /// </summary>
    private void RemoveMenuChilds(int id)
    {
        RemoveMenuItem(id);

        List<Menu> childs = siteManager.CurrentSite.Menus.Where(li => li.ParentId == id).ToList();

        foreach (Menu item in childs)
        {
            int nId = item.Id;
            RemoveMenuChilds(nId);
        }


    }

    /// <summary>
    /// Sorts by parent id, then by order. Every Qstring and Level is recomputed, since a move or a
    /// new parent changes the path of all descendants.
    /// </summary>
    private void SaveMenu()
    {

        List<Menu> newMenu = siteManager.CurrentSite.Menus.OrderBy(li => li.ParentId).ThenBy(li => li.Order).ToList();
        
        List<Menu> newList = new List<Menu>();
        foreach (Menu item in newMenu)
        {
            item.Qstring = setQstring(item);
            newList.Add(item);
        }
        siteManager.CurrentSite.Menus = newList;

        siteStructure.SaveItems();
        siteStructure.LoadItems();
    }

    /// <summary>
    /// Example: menu 9 under root menu 4, where parent 0 has no menu of its own, gives
    /// "__m0=0&amp;__m1=4&amp;__m2=9&amp;__p=12" for page 12. Its Level is 3 - 2 = 1, so roots get
    /// level 0.
    /// </summary>
    private string setQstring(Menu menu)
    {
        List<string> qString = getQstring(menu);
        string _qstring = string.Concat(qString.ToArray());
        menu.Level = qString.Count()-2;

        return string.Format("{0}__p={1}", _qstring, menu.PageId);
    }

    /// <summary>
    /// Walks up from the proposed parent towards the root; meeting menuId means the change would
    /// form a cycle. The guard allows at most one step more than there are menus, so a cycle
    /// already in the data cannot loop forever.
    /// </summary>
    private bool isOwnDescendant(int menuId, int parentId)
    {
        if (parentId == menuId) return true;
        int guard = siteManager.CurrentSite.Menus.Count;
        Menu p = GetMenuFromId(parentId);
        while (p != null && guard-- >= 0)
        {
            if (p.Id == menuId) return true;
            p = getParentMenu(p);
        }
        return false;
    }

    private Menu getParentMenu(Menu menu)
    {
        return siteManager.CurrentSite.Menus.FirstOrDefault(m => m.Id == menu.ParentId);
    }


    /// <summary>
    /// Each key's number is its position in the path: __m0 holds the root's parent id, __m1 the
    /// root, and so on down to this menu.
    /// </summary>
    private List<string> getQstring(Menu menu)
    {
        List<string> list = new List<string>();

       Menu tmp = getParentMenu(menu);
       if (tmp != null) 
            list.AddRange(getQstring(tmp)); 
        else 
            list.Add(string.Format("__m0={0}&", menu.ParentId));

        list.Add(string.Format("__m{0}={1}&", list.Count, menu.Id));
       
   
        return list;

    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        divAddMenu.Visible = false;
    }



    enum cmdType
    {
        add,
        edit
    }
}

}
#pragma warning restore 1591
