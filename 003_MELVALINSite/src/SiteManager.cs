/*
 * Works out which site and page a request is for, and answers lookups over that site's menu tree
 * and pages. Every instance shares one static XML store read from ~/site.config. Each constructor
 * reloads that store and then picks the site by id. The site id and page id come from the "__s"
 * and "__p" query-string values. They are stored in HttpContext.Items so that every instance built
 * in one request sees the same values, and each instance then caches them. Menus form a tree
 * through ParentId, link to pages through PageId and mark defaults with IsDefault, and the
 * page-resolution methods follow these links to pick a fallback page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELVALIN.Data.XML;
using MELVALIN.Site.Structure;
using System.Web;

namespace MELVALIN.Site
{
    public class SiteManager
    {
        /// <summary>
        /// This path is worked out when the type is initialized, using HttpContext.Current. The
        /// class must therefore first be touched while a request is being handled; outside a
        /// request the static initializer throws a TypeInitializationException.
        /// </summary>
        private static readonly string path = HttpContext.Current.Server.MapPath("~/site.config");
        /// <summary>
        /// De XMLmanager die de site management behandeld
        /// </summary>
        private static XmlDataManager<Structure.Site> siteManager = new XmlDataManager<Structure.Site>(path);
        
        /// <summary>
        /// This is the site chosen at construction. The lookup methods below all search
        /// this.CurrentSite, so they answer for whichever site was selected.
        /// </summary>
        private Structure.Site _currentSite;
        /// <summary>
        /// Stays -1 until GetCurrentPageOrChildDefaultPage finds a default child menu; after that
        /// it holds that menu's Id.
        /// </summary>
        private int _currentDefaultMenu = -1;
        /// <summary>
        /// An empty string marks the value as not yet resolved, and the getter fills it on first
        /// read.
        /// </summary>
        private string _currentSiteId = "";
        /// <summary>
        /// -1 marks the value as not yet resolved, and the getter fills it on first read.
        /// </summary>
        private int _currentPageId = -1;


        #region instances

        public Structure.Site CurrentSite
        {
            get { return _currentSite; }
            set { _currentSite = value; }
        }

        public int CurrentDefaultMenu
        {
            get { return _currentDefaultMenu; }
            set { _currentDefaultMenu = value; }
        }

        public string CurrentSiteId
        {
            get
            {
                // The value is resolved in this order: the instance's cached value, then the
                // per-request HttpContext.Items entry, then the __s query value, then the fixed
                // fallback "sv". Writing the result to Items lets every SiteManager built during
                // the same request agree on the site.
                if (_currentSiteId == "")
                {
                    HttpContext context = HttpContext.Current;
                    if (context.Items["_currentSiteId"] == null)
                    {
                        if (context.Request.QueryString["__s"] != null)
                            context.Items["_currentSiteId"] = context.Request.QueryString["__s"];
                        else
                            context.Items["_currentSiteId"] = "sv";
                    }

                    _currentSiteId = context.Items["_currentSiteId"] as string;
                }

                return _currentSiteId;
            }
            set { _currentSiteId = value; }
        }

        public int CurrentPageId
        {
            get
            {
                if (_currentPageId == -1)
                {
                    HttpContext context = HttpContext.Current;
                    if (context.Items["_currentPageId"] == null)
                    {
                        // Convert.ToInt32 throws FormatException for a non-numeric __p and
                        // OverflowException for a value outside the int range. Example: ?__p=12
                        // stores 12, while no __p at all stores 0.
                        if (context.Request.QueryString["__p"] != null)
                            context.Items["_currentPageId"] = Convert.ToInt32(context.Request.QueryString["__p"]);
                        else
                            context.Items["_currentPageId"] = 0;
                    }

                    // The unboxing cast needs the Items entry to be a boxed int, which is how this
                    // getter stores it; an entry of any other type throws InvalidCastException.
                    _currentPageId = (int)context.Items["_currentPageId"];
                }

                return _currentPageId;
            }
            set { _currentPageId = value; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Sets the site id directly, so the query string and Items are never consulted. The
        /// explicit id is not written to Items either, so other instances in the same request still
        /// resolve their own id.
        /// </summary>
        public SiteManager(string siteId)
        {
            this.CurrentSiteId = siteId;
            // Calls LoadItems on the store shared by all instances before looking up the site.
            siteManager.LoadItems();
            
            this.CurrentSite = this.GetSiteStructure(this.CurrentSiteId);
        }

        public SiteManager()
        {
            siteManager.LoadItems();
            // Here the site id comes from the CurrentSiteId getter, which reads HttpContext and so
            // needs an active request.
            this.CurrentSite = this.GetSiteStructure(this.CurrentSiteId);
        }

        #endregion

        #region methods

        /// <summary>
        /// Geef de current site structure terug
        /// </summary>
        /// <returns></returns>
        public Structure.Site GetCurrentSiteStructure()
        {
            return this.CurrentSite;
        }

        /// <summary>
        /// Geef de structuur van de gegeven site terug 
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public Structure.Site GetSiteStructure(string siteId)
        {
            // Indexes the shared store by site id, and the result is returned unchecked. The other
            // methods treat a null CurrentSite as "no site".
            return siteManager[siteId];
        }

        /// <summary>
        /// Geef de structuur van de gegeven site terug based on the url / current siteId
        /// </summary>
        /// <returns></returns>
        public Structure.Site GetSiteStructure()
        {
            // Unlike GetCurrentSiteStructure, this does a fresh lookup by CurrentSiteId rather
            // than returning the site chosen at construction.
            return siteManager[this.CurrentSiteId];
        }

        public Structure.Page GetCurrentPageOrChildDefaultPage()
        { 
            // Finds the menu entry that points at the current page, then descends to its deepest
            // default child. Example: current page 5 belongs to menu 10, and menu 11 (ParentId 10,
            // IsDefault) and menu 12 (ParentId 11, IsDefault) exist. The page of menu 12 is
            // returned and CurrentDefaultMenu becomes 12.
            Menu currentMenu = this.CurrentSite == null ? null : this.CurrentSite.Menus.FirstOrDefault(x => x.PageId == this.CurrentPageId);

            if (currentMenu != null)
            {
                Menu childMenu = GetChildDefaultMenu(currentMenu.Id);
                if (childMenu != null)
                {
                    // This is recorded before the page lookup, so it stays set even when the
                    // child's page is missing and the method falls back.
                    this.CurrentDefaultMenu = childMenu.Id;
                    int pageId = childMenu.PageId;
                    Structure.Page p = this.GetPage(pageId);
                    if(p != null)
                        return p;
                }
            }
            // Reached when no menu matches the current page, when that menu has no default child,
            // or when the child's page is missing.
            return this.GetCurrentPage();
        }

        /// <summary>
        /// Returns the deepest menu reached by repeatedly taking the first IsDefault child, or null
        /// when mParentId has no default child. CurrentSite must be non-null.
        /// </summary>
        private Menu GetChildDefaultMenu(int mParentId)
        { 
            Menu x = null, p;
            x = this.CurrentSite.Menus.FirstOrDefault(m => m.ParentId == mParentId && m.IsDefault);
            if (x != null)
            {
                // The recursion stops at the first level with no default child, and the last menu
                // found is kept.
                p = GetChildDefaultMenu(x.Id);
                if (p != null)
                    x = p;
            }
            return x;
        }

        /// <summary>
        /// Geef de samenstelling van de huidige pagina terug
        /// </summary>
        /// <returns></returns>
        public Structure.Page GetCurrentPage()
        {
            Structure.Page page = null;
            // Site.Pages is never null because of its lazy getter, so only the site itself needs a
            // null check.
            if (this.CurrentSite == null || this.CurrentSite.Pages.Count == 0)
                return null;
            else
            {
                page = this.CurrentSite.Pages.FirstOrDefault(p => p.Id == this.CurrentPageId);
                if (page == null)
                {
                    // Fallback for when no page has the current id, for example page 0 when __p is
                    // absent: use the page of the first top-level default menu. The result is
                    // still null if that menu or its page is missing.
                    Menu m = this.CurrentSite.Menus.FirstOrDefault(x => x.Level == 0 && x.IsDefault);
                    if(m != null)
                        page = this.CurrentSite.Pages.FirstOrDefault(p => p.Id == m.PageId);
                }
                    
                return page;
            }
        }

        /// <summary>
        /// Geef de samenstelling van de pagina terug obv pagina id
        /// </summary>
        /// <returns></returns>
        public Structure.Page GetPage(int pageId)
        {
            if (this.CurrentSite == null || this.CurrentSite.Pages.Count == 0)
                return null;
            else
                return this.CurrentSite.Pages.FirstOrDefault(p => p.Id == pageId);
        }

        /// <summary>
        /// Geef de menu samenstelling terug obv pagina id
        /// </summary>
        /// <returns></returns>
        public Menu GetMenuFromPageId(int pageId)
        {
            // When several menus point at the same page, the first match wins.
            if (this.CurrentSite == null || this.CurrentSite.Menus.Count == 0)
                return null;
            else
                return this.CurrentSite.Menus.FirstOrDefault(m => m.PageId == pageId);
        }

        /// <summary>
        /// Geef de menu samenstelling terug obv menu id
        /// </summary>
        /// <returns></returns>
        public Menu GetMenuFromId(int menuId)
        {
            if (this.CurrentSite == null || this.CurrentSite.Menus.Count == 0)
                return null;
            else
                return this.CurrentSite.Menus.FirstOrDefault(m => m.Id == menuId);
        }

        /// <summary>
        /// Geef de menu parent terug obv menu id
        /// </summary>
        /// <returns></returns>
        public Menu GetMenuParentFromId(int menuId)
        {
            Menu m;
            if (this.CurrentSite == null || this.CurrentSite.Menus.Count == 0)
                return null;
            else
            {
                m = this.GetMenuFromId(menuId);
                if(m != null)
                   return this.CurrentSite.Menus.FirstOrDefault(mm => mm.Id == m.ParentId);
                else
                    return null;
            }
        }

        /// <summary>
        /// Geef de menu terug obv Url
        /// </summary>
        /// <returns></returns>
        public Menu GetMenuFromUrl(string url)
        {
            if (this.CurrentSite == null || this.CurrentSite.Menus.Count == 0)
                return null;
            else
                return this.CurrentSite.Menus.FirstOrDefault(m => m.Url.ToLower() == url.ToLower());
        }

        /// <summary>
        /// Geef het standaard menu terug
        /// </summary>
        /// <returns></returns>
        public Menu GetDefaultMenu()
        {
            if (this.CurrentSite == null || this.CurrentSite.Menus.Count == 0)
                return null;
            else
                return this.CurrentSite.Menus.FirstOrDefault(m => m.Level == 0 && m.IsDefault);
        }


        /// <summary>
        /// Geef de current menu list terug
        /// </summary>
        /// <returns></returns>
        public List<Menu> GetCurrentMenuList(int menuId)
        {
            // Returns the children of menuId, leaving out any menu listed as its own parent.
            // Unlike the lookups above there is no null check, so CurrentSite must be set.
            var q = from menu in this.CurrentSite.Menus
                    where (menu.Id != menu.ParentId && menu.ParentId == menuId)
                    select menu;

            return q.ToList<Menu>();
        }

        /// <summary>
        /// Geef de child menu list terug
        /// </summary>
        /// <returns></returns>
        public List<Menu> GetChildMenuList(int menuId)
        {
            // Unlike GetCurrentMenuList, this includes a menu whose ParentId equals its own Id
            // when menuId is that Id.
            var q = from menu in this.CurrentSite.Menus
                    where menu.ParentId == menuId
                    select menu;

            return q.ToList<Menu>();
        }

        /// <summary>
        /// Geef de child menu list terug obv access level
        /// </summary>
        /// <returns></returns>
        public List<Menu> GetChildMenuList(int menuId, int userAccessLevel)
        {
            // Keeps menus whose AccessLevel is at most userAccessLevel. Example: with level 2,
            // menus at levels 0, 1 and 2 stay and a menu at level 3 is dropped.
            var q = from menu in this.CurrentSite.Menus
                    where menu.ParentId == menuId && !(menu.AccessLevel > userAccessLevel)
                    select menu;

            return q.ToList<Menu>();
        }
        #endregion
    }
}
