/*
 * User control that renders the level-3 menu into repMenu, repMenuMini and repSelectMenu. The list
 * keeps only items with no ModuleId or a ModuleId among the company's current products.
 * Markup-called helpers load child items with the same filter and build class names. IsSelected
 * decides which group starts expanded, and it only lets one group per control instance open.
 */
using MELVALIN.Site;
using MELVALIN.Site.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Menu = MELVALIN.Site.Structure.Menu;



public partial class ctrl_menu_ctrlMenuHorizontal : System.Web.UI.UserControl
{
    private SiteManager sm = new SiteManager();
    private List<string> _pList;

    /// <summary>
    /// Holds the result of the most recent IsSelected call; each call overwrites it.
    /// </summary>
    public string Expanded;

    public string DisplayMenu = "block";
    public string DisplayMiniMenu = "none";

    /// <summary>
    /// Becomes false once one item has been reported expanded, so later items stay closed.
    /// </summary>
    private bool _firstOpen = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        // _pList must be set here before the markup calls GetMenuChilds.
        _pList = IxbeDex.CurrentCompany.CurrentProducts();

        List<Menu> items = ((MELVALIN.Site.Page)this.Page).GetMenuFromLevel(3);
        if (items != null)
            items = items.Where(x => string.IsNullOrEmpty(x.ModuleId) || _pList.Contains(x.ModuleId)).ToList();

        repMenu.DataSource = items;
        repMenuMini.DataSource = items;
        repSelectMenu.DataSource = items;

        repMenu.DataBind();
        repMenuMini.DataBind();
        repSelectMenu.DataBind();
    }


    public string GetCurrentPageName(Menu menuItem)
    {
        return ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id) ? menuItem.LinkName : "";
    }

    public string GetMenuSelectedClass(Menu menuItem)
    {
        return ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id) ? "selected='selected'" : "";
    }

    public List<Menu> GetMenuChilds(int id)
    {
        int id_level = 0;
        // Level 0 is used when there is no current user or the user has no level.
        if (IxbeDex.CurrentUser.User != null)
        {
            if (IxbeDex.CurrentUser.User.UserLevel.HasValue)
                id_level = IxbeDex.CurrentUser.User.UserLevel.Value;
        }


        var childs = sm.GetChildMenuList(id, id_level);
        if (childs != null)
        {
            childs = childs.Where(x => string.IsNullOrEmpty(x.ModuleId) || _pList.Contains(x.ModuleId)).ToList();
        }


        return childs;
    }

    public string IsSelected(string menuId)
    {
        HttpCookie cookie = Request.Cookies.Get(menuId);

        // A menu counts as expanded only when its cookie exists with value "0".
        Expanded = (cookie != null && cookie.Value == "0") ? "true" : "false";

        // Example: cookies for menus A and B both hold "0"; A returns "true", while B returns
        // "false" because _firstOpen is already false.
        if (Expanded == "true" && _firstOpen)
        {
            _firstOpen = false;

        }
        else
        {
            Expanded = "false";
        }

        return Expanded;
    }

    public string GetMenuClassFromLinkName(string linkname)
    {
        return linkname.ToLower().Replace(' ', '_').Replace('ä', 'a').Replace('ö', 'o').Replace('å', 'a').Replace('/', '_'); ;
    }

    public string GetSpriteMenuClassFromLinkName(string linkname)
    {
        // Example: "Mina tider" becomes "mina_tider"; a missing key or a null value yields an
        // empty class.
        string modifiedLinkName = linkname.ToLower().Replace(' ', '_').Replace('ä', 'a').Replace('ö', 'o').Replace('å', 'a').Replace('/', '_');
        string cssClass = "";
        if (MenuHelper.ClassList.ContainsKey(modifiedLinkName) && MenuHelper.ClassList[modifiedLinkName] != null)
            cssClass = MenuHelper.ClassList[modifiedLinkName];

        return cssClass;
    }
}
