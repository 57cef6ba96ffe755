/*
 * Top menu control. For authenticated requests it shows the user menu and navigator. On first load
 * only, it binds the level-2 menu to repSelect and repMenu, keeping items with no ModuleId or a
 * ModuleId among the company's products. Markup-called helpers load each item's children through
 * SiteManager, using the same product filter plus IsActive, to build class strings and submenus.
 * UserLevel is read once per control instance and cached.
 */
using MELVALIN.Site;
using Menu = MELVALIN.Site.Structure.Menu;
using MELVALIN.Site.Structure;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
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



public partial class ctrl_CtrlMenuTop : System.Web.UI.UserControl
{
	public string StrNewMessages = "";
	public string CompanyName = "";
	/// <summary>
	/// Set when the control is constructed, so it is ready before Page_Load and any binding.
	/// </summary>
	private List<string> pList = IxbeDex.CurrentCompany.CurrentProducts();
	private SiteManager sm = new SiteManager();
	private int? _userLevel;

	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.IsAuthenticated)
		{
			phUserMenu.Visible = true;
			divMainMenuNavigator.Visible = true;
			menuLabel.Visible = true;
		}

		// On postbacks the repeaters are not rebound here.
		if (!IsPostBack)
		{
			List<Menu> items = ((MELVALIN.Site.Page)this.Page).GetMenuFromLevel(2);
			if (items != null)
				items = items.Where(x => string.IsNullOrEmpty(x.ModuleId) || pList.Contains(x.ModuleId)).ToList();

			repSelect.DataSource = items;
			repSelect.DataBind();

			repMenu.DataSource = items;
			repMenu.DataBind();
		}

	}

	/// <summary>
	/// Example: a selected item with active children gives "active hasChild"; an unselected one
	/// with children gives " hasChild", with a leading space.
	/// </summary>
	public string GetMenuActiveClass(Menu menuItem)
	{
		bool currentPage = ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id);

		// Each call queries the children again, so rendering runs one lookup per menu item.
		List<Menu> currentSubPages = sm.GetChildMenuList(menuItem.Id, UserLevel);

		if (currentSubPages != null)
		{
			currentSubPages = currentSubPages.Where(x => string.IsNullOrEmpty(x.ModuleId) || pList.Contains(x.ModuleId)).Where(x => x.IsActive).ToList();
		}

		bool subPageActive = false;

		if (currentSubPages != null)
			subPageActive = currentSubPages.Any();

		string cssClass = "";

		if (currentPage)
			cssClass += "active";

		if (subPageActive)
			cssClass += " hasChild";

		return cssClass;
	}

	public string GetCurrentPageName(Menu menuItem)
	{
		return ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id) ? menuItem.LinkName : "";
	}

	/// <summary>
	/// Same rule as GetMenuActiveClass but emits "selected='selected'", giving "selected='selected'
	/// hasChild" when both apply.
	/// </summary>
	public string GetMenuSelectedClass(Menu menuItem)
	{
		bool currentPage = ((MELVALIN.Site.Page)this.Page).IsMenySelected(menuItem.Id);

		List<Menu> currentSubPages = sm.GetChildMenuList(menuItem.Id, UserLevel);

		if (currentSubPages != null)
		{
			currentSubPages = currentSubPages.Where(x => string.IsNullOrEmpty(x.ModuleId) || pList.Contains(x.ModuleId)).Where(x => x.IsActive).ToList();
		}

		bool subPageActive = false;

		if (currentSubPages != null)
			subPageActive = currentSubPages.Any();

		string cssClass = "";

		if (currentPage)
			cssClass += "selected='selected'";

		if (subPageActive)
			cssClass += " hasChild";

		return cssClass;
	}

	public string GetSpriteMenuClassFromLinkName(string linkname)
	{
		string modifiedLinkName = linkname.ToLower().Replace(' ', '_').Replace('ä', 'a').Replace('ö', 'o').Replace('å', 'a').Replace('/', '_');

		if (MenuHelper.ClassList.ContainsKey(modifiedLinkName))
			return MenuHelper.ClassList[modifiedLinkName];

		return "";
	}

	public List<Menu> GetMenuCategories(int id)
	{
		List<Menu> items = sm.GetChildMenuList(id, UserLevel);
		if (items != null)
		{
			items = items.Where(x => string.IsNullOrEmpty(x.ModuleId) || pList.Contains(x.ModuleId)).Where(x => x.IsActive).ToList();
		}
		return items;
	}

	public List<Menu> GetMenuChilds(int id)
	{
		List<Menu> items = sm.GetChildMenuList(id, UserLevel);
		if (items != null)
		{
			items = items.Where(x => string.IsNullOrEmpty(x.ModuleId) || pList.Contains(x.ModuleId)).Where(x => x.IsActive).ToList();
		}
		return items;
	}

	/// <summary>
	/// The first read caches the level in _userLevel; it is 0 when there is no user or the user has
	/// no level.
	/// </summary>
	public int UserLevel
	{
		get
		{
			if (_userLevel.HasValue) return _userLevel.Value;

			if (IxbeDex.CurrentUser.User != null)
			{
				_userLevel = IxbeDex.CurrentUser.User.UserLevel.HasValue ? (int)IxbeDex.CurrentUser.User.UserLevel.Value : 0;
			}
			else
			{
				_userLevel = 0;
			}

			return _userLevel.Value;

		}
	}
}
