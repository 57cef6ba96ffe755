/*
 * Lists the sites stored in ~/site.config and flattens each site's menu tree for display. It also
 * hosts one inline editor at a time: menu, page, settings, update or text. Client script posts
 * back to this control with "command:id" strings built from PostbackString. RaisePostBackEvent
 * turns each command into an editor path plus an "id,action" data string and calls LoadControl.
 * LoadControl stores that pair in view state, and Page_Load replays it on the next postback, so
 * the same editor is set up again before its own control events fire. The selected page and menu
 * ids come from cookies.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Data.XML;
using MELVALIN.Site.Admin2.Ctrl.inner;
using MELVALIN.Site.Structure;
using Menu = MELVALIN.Site.Structure.Menu;


#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlAdminTree : System.Web.UI.UserControl,IPostBackEventHandler
    {



        /// <summary>
        /// Created anew in every Page_Load and handed by LoadControl to whichever editor it
        /// activates, so the active editor and this control work on the same instance.
        /// </summary>
        public XmlDataManager<MELVALIN.Site.Structure.Site> siteData = null;
        public SiteManager siteManager = null;

        /// <summary>
        /// Script that posts back to this control with the argument "$data$". It is null until
        /// Page_Load sets it.
        /// </summary>
        public string PostbackString;


        /// <summary>
        /// Cookies are read only on postback, so both ids stay "-1" on the first request.
        /// </summary>
        public string selectedPageId = "-1";
        public string selectedMenuId = "-1";

        string _CurrentRenderSiteKey;
        public string CurrentRenderSiteKey
        {
            get { return _CurrentRenderSiteKey; }
            set { _CurrentRenderSiteKey = value; }
        }

        /// <summary>
        /// Load cms system
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            string siteStructData = Server.MapPath("~/site.config");
            siteData = new XmlDataManager<MELVALIN.Site.Structure.Site>(siteStructData);

            // On the first request a missing site.config is created by saving whatever items the
            // manager holds, so later requests find the file.
            if (!IsPostBack)
                if (!System.IO.File.Exists(siteStructData))
                    siteData.SaveItems();


            PostbackString = Page.ClientScript.GetPostBackEventReference(this, "$data$");

            if (IsPostBack)
            {
                 System.Web.HttpCookie cookie = Request.Cookies["selectedPageId"];
                 if (cookie != null)
                     selectedPageId = cookie.Value;

                 cookie = Request.Cookies["selectedMenuId"];
                if (cookie!=null)
                    selectedMenuId = cookie.Value;

                 // Replays the editor chosen on the previous request. Without this, the editor's
                 // fields and fixed ID would not be set up when its own postbacks are handled.
                 string currentControl = ViewState["currentCtrlPath"] as string;
                 string currentControlData = ViewState["currentCtrlData"] as string;

                if (!string.IsNullOrEmpty(currentControl))
                    LoadControl(currentControl,currentControlData);
            }
            // Bound on every request, postbacks included.
            RenderSites() ;
        }

        public void RenderSites() {
            repSites.DataSource = siteData.Items;
            repSites.DataBind();
        }



        /// <summary>
        /// Replaces the shared siteManager with one for the given site's key. It then flattens the
        /// menu tree from the roots (parent id 0) into one list in depth-first order, each menu
        /// followed directly by its descendants. Example: roots A and B, where C is a child of A,
        /// give the list A, C, B.
        /// </summary>
        public List<Menu> GetMenus(MELVALIN.Site.Structure.Site site)
        {
                siteManager = new SiteManager(site.Key);
                int level = 0;
                return BuildMenu(siteManager.GetCurrentMenuList(0),ref level);
        }


        /// <summary>
        /// Makes one GetCurrentMenuList call per item to fetch that item's children; the recursion
        /// stops at items with no children.
        /// </summary>
        private List<Menu> BuildMenu(List<Menu> menus,ref int level)
        {
            List<Menu> tmp = new List<Menu>();
            foreach (Menu item in menus)
            {
                List<Menu> childMenu = siteManager.GetCurrentMenuList(item.Id);
                tmp.Add(item);
                if (childMenu.Count > 0)
                    tmp.AddRange(BuildMenu(childMenu, ref level ));
            }
            return tmp;
        }

        /// <summary>
        /// Stores the key and returns an empty string, so nothing is written when its result is
        /// output.
        /// </summary>
        public string SetCurrentRenderSiteKey(string value)
        {
            CurrentRenderSiteKey = value;
            return "";

        }
           
        /// <summary>
        /// return based on cookie state
        /// </summary>
        /// <param name="cookieName"></param>
        /// <returns></returns>
        public string GetToggelState(string cookieName) {

            // Returns a CSS display value: "block" only when the cookie exists and its value is
            // exactly "1". A missing cookie, a null value or any other value gives "none".
            HttpCookie cookie = Request.Cookies[cookieName];

            if (cookie != null)
                if (cookie.Value != null)
                {
                    if (cookie.Value == "1")
                        return "block";
                }


            return "none";
        }

        public void RaisePostBackEvent(string eventArgument)
        {

            // Only arguments with exactly one colon are handled; anything else, including an id
            // that itself contains a colon, is ignored. Example: "editMenu:7" loads the "menu"
            // editor with data "7,e".
            if (string.IsNullOrEmpty(eventArgument)) return;
            string[] arg = eventArgument.Split(':');
            if (arg.Length != 2) return; 
        

            switch (arg[0])
            {
                case "addSite":
                    LoadControl("site", "");
                    break;
                case "editSite":
                    break;
                case "removeSite":
                    break;
                case "update":
                    LoadControl("update", "");
                    break;
                case "settings":
                    LoadControl("settings", "");
                    break;
                case "addMenu":
                    // The data string is the id, a comma, then the action code taken from the
                    // command: a, e, r, mu or md.
                    LoadControl("menu", arg[1] + ",a");
                    break;
                case "editMenu":
                    LoadControl("menu", arg[1] + ",e");
                    break;
                case "removeMenu":
                    LoadControl("menu", arg[1] + ",r");
                    break;
                case "moveUpMenu":
                    LoadControl("menu", arg[1] + ",mu");
                    break;
                case "moveDownMenu":
                    LoadControl("menu", arg[1] + ",md");
                    break;
                case "addPage":
                    LoadControl("page", arg[1] + ",a");
                    break;
                case "editPage":
                    LoadControl("page", arg[1] + ",e");
                    break;
                case "removePage":
                    LoadControl("page", arg[1] + ",r");
                    break;
                case "editText":
                    LoadControl("text", arg[1] + ",e");
                    break;
                case "addText":
                    LoadControl("text", arg[1] + ",a");
                    break;
            }
        
        
        }


        public bool addNewMenu()
        {
            return true;
        }




        /// <summary>
        /// Hides all five editors first, so at most one is visible afterwards. A matched editor
        /// gets this control as _parent, the shared siteData, the data string and a fixed ID before
        /// LoadCtrl runs, so LoadCtrl sees all of them. The path and data are stored even when no
        /// branch matches.
        /// </summary>
        public void LoadControl(string path,string data)
        {

            page1.Visible = false;
            menu1.Visible = false;
            settings1.Visible = false;
            update1.Visible = false;
            text1.Visible = false;

            if (path == "menu")
            {
                menu1.Visible = true;
                menu1._parent = this;
                menu1.siteData = siteData;
                menu1.CtrlData = data;
                menu1.ID = "ctrl_Menu";
                menu1.LoadCtrl();
            }

            if (path == "page")
            {
                page1.Visible = true;
                page1._parent = this;
                page1.siteData = siteData;
                page1.CtrlData = data;
                page1.ID = "ctrl_Page";
                page1.LoadCtrl();
            }
            if (path == "settings")
            {
                settings1.Visible = true;
                settings1._parent = this;
                settings1.siteData = siteData;
                settings1.CtrlData = data;
                settings1.ID = "ctrl_Settings";
                settings1.LoadCtrl();
            }
            if (path == "update")
            {
                update1.Visible = true;
                update1._parent = this;
                update1.siteData = siteData;
                update1.CtrlData = data;
                update1.ID = "ctrl_Update";
    
            }

            if (path == "text")
            {
                text1.Visible = true;
                text1._parent = this ;
                text1.siteData = siteData;
                text1.CtrlData = data;
                text1.ID = "ctrl_Text";
                text1.LoadCtrl();
            }

            // StateBag.Add replaces an existing entry, so only the latest path and data are
            // replayed by Page_Load.
            ViewState.Add("currentCtrlPath", path);
            ViewState.Add("currentCtrlData", data);
            // Mono keeps this control's FindControl table when an editor's ID changes above; adding a
            // control clears it, so the fields posted under the editor's new ID reach it.
            divEditPanel.Controls.Add(new LiteralControl());

        }
    
        /// <summary>
        /// Builds a new TextManager for the given language on each call and returns what GetAll
        /// gives.
        /// </summary>
        public TextManager.TextItem[] GetAllTextItems(string language)
        {
            TextManager tm = new TextManager(language);
            return tm.GetAll();
        }



        /// <summary>
        /// A plain string comparison with the cookie value, so "07" does not match "7".
        /// </summary>
        public bool IsMenuSelected(string id)
        { 
            return selectedMenuId == id;
        }
        public bool IsPageSelected(string id)
        {
            return selectedPageId == id;
        }
    }
}
#pragma warning restore 1591
