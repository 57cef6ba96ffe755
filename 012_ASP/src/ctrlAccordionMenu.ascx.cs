/*
 * User control that renders the level-3 menu in three forms (repMenu, repSelectMenu, repMenuMini),
 * all from one list. That list keeps only items with no ModuleId or a ModuleId among the company's
 * current products. A "SchemaSetup" cookie whose "Mini" value is "1" swaps DisplayMenu and
 * DisplayMiniMenu, so the markup shows the mini menu instead. Markup-called helpers load child
 * items with the same filter, derive CSS class names from link names, and mark the selected item.
 */
using MELVALIN.Site;
using MELVALIN.Site.Structure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Menu = MELVALIN.Site.Structure.Menu;

public partial class ctrl_inner_ctrlAccordionMenu : System.Web.UI.UserControl
{
	private SiteManager sm = new SiteManager();

	/// <summary>
	/// CSS display values read by the markup; only Page_Load changes them.
	/// </summary>
	public string DisplayMenu = "block";
	public string DisplayMiniMenu = "none";

	private List<string> _pList;
	private Dictionary<string, string> _classList;

	protected void Page_Load(object sender, EventArgs e)
	{
		HttpCookie cookie = Request.Cookies["SchemaSetup"];

		if (cookie != null)
		{
			string minimized = cookie["Mini"];
			if (!string.IsNullOrEmpty(minimized))
			{
				if (minimized == "1")
				{
					DisplayMenu = "none";
					DisplayMiniMenu = "block";
				}
			}
		}

		// Page_Load sets _pList before GetMenuChilds runs from the bound markup, and GetMenuChilds
		// reuses it for its product filter.
		_pList = IxbeDex.CurrentCompany.CurrentProducts();

		// The cast requires the hosting page to derive from MELVALIN.Site.Page.
		List<Menu> items = ((MELVALIN.Site.Page)this.Page).GetMenuFromLevel(3);
		if (items != null)
			items = items.Where(x => string.IsNullOrEmpty(x.ModuleId) || _pList.Contains(x.ModuleId)).ToList();
		
		repMenu.DataSource = items;
		repMenu.DataBind();

		repSelectMenu.DataSource = items;
		repSelectMenu.DataBind();

		repMenuMini.DataSource = items;
		repMenuMini.DataBind();
	}

	public List<Menu> GetMenuChilds(int id)
	{
		// Level 0 is used when there is no current user or the user has no level.
		int id_level = 0;
		if (IxbeDex.CurrentUser.User != null)
		{
			if (IxbeDex.CurrentUser.User.UserLevel.HasValue) id_level = IxbeDex.CurrentUser.User.UserLevel.Value;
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
		// Returns lower-case "true" or "false"; any cookie named after the menu id counts,
		// whatever its value.
		return (Request.Cookies.Get(menuId) != null).ToString().ToLower();
	}

	public string GetSpriteMenuClassFromLinkName(string linkname)
	{
		// Example: "Lön/Frånvaro" becomes "lon_franvaro", which is then looked up in ClassList; a
		// missing key yields an empty class.
		string modifiedLinkName = linkname.ToLower().Replace(' ', '_').Replace('ä', 'a').Replace('ö', 'o').Replace('å', 'a').Replace('/', '_');
		string cssClass = "";
		if (ClassList != null && ClassList.ContainsKey(modifiedLinkName))
			cssClass = ClassList[modifiedLinkName];

		return cssClass;
	}

	public string GetMenuClassFromLinkName(string linkname)
	{
		return linkname.ToLower().Replace(' ', '_').Replace('ä', 'a').Replace('ö', 'o').Replace('å', 'a').Replace('/', '_'); ;
	}

	public string GetCurrentPageName(Menu menuItem)
	{
		return ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id) ? menuItem.LinkName : "";
	}

	public string GetMenuSelectedClass(Menu menuItem)
	{
		return ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id) ? "selected='selected'" : "";
	}

	/// <summary>
	/// Loaded lazily from MenuHelper.ClassList on first read, unless the setter assigned a
	/// dictionary first.
	/// </summary>
	public Dictionary<string, string> ClassList
	{
		get
		{
			if (_classList == null) _classList = Ixnerix.Common.MenuHelper.ClassList;
			return _classList;
		}
		set { _classList = value; }
	}
}
