/*
 * Serves as the base page for the site. Before init it builds a SiteManager, transfers requests
 * lacking __m0 to the default menu's URL when a default menu exists, and picks the master page
 * from the current structure page. During Load it enforces the page's access level, turns the
 * __m1, __m2… query values and the default menu's parent chain into selected-menu state, and adds
 * each permitted user control to its named container. Rendering buffers the output, moves the
 * __VIEWSTATE hidden input to just before the closing form tag, and can collapse whitespace. The
 * menu helpers read state that LoadMenuIds fills, so they only give meaningful answers after
 * OnLoad has run.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using MELVALIN.Site.Structure;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Control = System.Web.UI.Control;

namespace MELVALIN.Site
{
    public class Page : System.Web.UI.Page
    {
        /// <summary>
        /// Created fresh in OnPreInit, and the menu and content code depends on it, so none of that
        /// code can run earlier.
        /// </summary>
        public SiteManager SiteManager = null;
        public MELVALIN.Site.Structure.Page CurrentPage = null;

        /// <summary>
        /// The list and the ids below are filled by LoadMenuIds during OnLoad, and -1 means no menu
        /// was selected.
        /// </summary>
        public List<int> CurrentMenuIds = new List<int>();
        public int CurrentMenuId = -1;
        public int CurrentDefaultMenuId = -1;
        public int  CurrentMenuLevel = 0;

        bool trimWhitespace = false;
        public bool TrimWhitespace
        {
            get { return trimWhitespace; }
            set { trimWhitespace = value; }
        }
        /// <summary>
        /// Stays 0 unless something sets it before OnLoad, so any page or control with a positive
        /// AccessLevel is then denied or skipped.
        /// </summary>
        int currentAccessLevel = 0;
        public int CurrentAccessLevel
        {
            get { return currentAccessLevel; }
            set { currentAccessLevel = value; }
        }

        protected override void OnPreInit(EventArgs e)
        {
            this.SiteManager = new SiteManager();
            // A missing __m0 gives -1, while a present but non-numeric one gives 0 (see
            // GetIntQuerystring) and so skips the transfer.
            int m0 = GetIntQuerystring("__m0", -1);
            if (m0 == -1)
            {
                // check for welcome page
                string qStr = Request.QueryString.ToString();
                Menu medataDefaultMenu = this.SiteManager.GetDefaultMenu();
                if (medataDefaultMenu != null)
                {
                    // The default menu's query string comes first and the original query follows
                    // after '&', so an empty original query leaves the path ending in '&'.
                    string path = "~/default.aspx?" + medataDefaultMenu.Qstring + "&" + qStr;
                    Server.Transfer(path, true);
                }
            }

            CurrentPage = this.SiteManager.GetCurrentPageOrChildDefaultPage();
            
            // MasterPageFile can only be set in PreInit, which is why the page lookup happens
            // here; when no page is found, the master page file is left unchanged.
            if(CurrentPage != null)
                if (!String.IsNullOrEmpty(CurrentPage.MasterPage))
                    this.MasterPageFile = CurrentPage.MasterPage;
                else
                    this.MasterPageFile = "~/masterpages/site.master";

            base.OnPreInit(e);

        }

        /// <summary>
        /// A post to the welcome page reaches the page it is transferred to (OnPreInit) as a postback, as on IIS;
        /// Mono runs a Server.Transfer as an include and would drop the post.
        /// </summary>
        protected override System.Collections.Specialized.NameValueCollection DeterminePostBackMode()
        {
            var postBack = base.DeterminePostBackMode();
            // Only a POST that carries a __VIEWSTATE field, arriving from a previous handler of
            // this page type, is treated as a postback.
            if (postBack == null && Context.PreviousHandler is Page && Request.HttpMethod == "POST" && Request.Form["__VIEWSTATE"] != null)
                return Request.Form;
            return postBack;
        }

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            // page
            if (CurrentPage != null && CurrentPage.Titel != "")
                this.Title = CurrentPage.Titel;
            // A denied request is redirected to the site root with the response ended, so menu and
            // control loading never run for it.
            if(CurrentPage != null)
            if (CurrentPage.AccessLevel > CurrentAccessLevel)
            {
                Debug.WriteLine("Page Access denied");
                Response.Write("Access denied");
                Response.Redirect("~/?", true);
                return;
            }
            
            LoadMenuIds();
            LoadPageControls();
            base.OnLoad(e); // must be here for title override to work



        }

        protected override void OnPreRender(EventArgs e)
        {
            // rewrite url
            string url = Request.RawUrl;

            // Ensures the path always has a query part: '/news/item.aspx' becomes
            // '/news/item.aspx?', while '/a.aspx?x=1' is left unchanged.
            if (url.IndexOf("?") == -1) url = url + "?";

            Context.RewritePath(url, false);
            base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Children are rendered into a buffer instead of through base.Render, so the markup
            // can be edited as a string before it reaches the real writer.
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

            base.RenderChildren(htmlWriter);
            string html = sb.ToString();
            // The hidden field is cut out before trimming and put back by setViewState afterwards,
            // so the whitespace regexes never touch it.
            string viewState = removeViewState(ref html);

            if (TrimWhitespace == true)
            {

                // Collapses each run of CR, LF and tab that holds a line break into one line break,
                // then removes the remaining tabs; "a\r\n\tb" becomes "a", a line break and "b".
                html = Regex.Replace(html, "[\\r\\n\\t]*[\\r\\n][\\r\\n\\t]*", Environment.NewLine);
                html = Regex.Replace(html, "\\t+", "");
                html = Regex.Replace(html, "<!--", "<!--" + Environment.NewLine);
                // Matches one or more spaces followed by two more, so a run of three or more
                // spaces becomes one space while exactly two spaces are kept: 'a   b' becomes 'a
                // b', but 'a  b' stays.
                html = Regex.Replace(html, "[ ]{1,}  ", " ");
            }

            setViewState(ref html, ref viewState);

            writer.Write(html);
        }
        string removeViewState(ref string html)
        {
            // Only an input whose type attribute comes before name="__VIEWSTATE" is matched, and
            // with no match the returned string is empty and html is left as it is.
            Match vsMatch = Regex.Match(html, "<input type=\"hidden\" name=\"__VIEWSTATE\" [^>]*>", RegexOptions.IgnoreCase);
            string viewState = vsMatch.ToString();

            if (viewState != String.Empty)
            {

                html = html.Remove(html.IndexOf("<input type=\"hidden\" name=\"__VIEWSTATE\""), viewState.Length);
            }

            return viewState;
        }

        void setViewState(ref string html, ref string viewState)
        {
            if (viewState != String.Empty)
            {
                // The field goes immediately before the first closing form tag in the output.
                html = html.Insert(html.IndexOf("</form>"), viewState);
            }
        }

        #endregion

        #region Menu Selection


        /// <summary>
        /// Checks if a menu item is selected
        /// </summary>
        /// <param name="id">Id of menu item</param>
        /// <returns>True if selected</returns>
        public bool IsMenySelected(int id)
        {
            // The default menu counts as selected even when it is not among CurrentMenuIds.
            if (id == CurrentDefaultMenuId)
                return true;

            return CurrentMenuIds.Contains(id);
        }


        
        void LoadMenuIds()
        {
            CurrentDefaultMenuId = this.SiteManager.CurrentDefaultMenu;
            // The bound is the count of all query keys, not just __m keys: for
            // '__m0=1&__m1=5&__m2=9' it reads __m1 and __m2, leaving CurrentMenuId 9,
            // CurrentMenuLevel 2 and CurrentMenuIds [5, 9]. The scan stops at the first missing,
            // zero or non-numeric value.
            for (int i = 1; i < Request.QueryString.Count; i++)
            {
                
                int menuId = GetIntQuerystring("__m" + i.ToString(), -1);
                if (menuId > 0)
                {
                    CurrentMenuId = menuId;
                    CurrentMenuLevel = i;
                    CurrentMenuIds.Add(menuId);
                }
                else
                {
                    break;
                }
            }


            // system menu selection - Query.__m(n) must be zero!
            if (CurrentDefaultMenuId > 0)
            {
                // Climbs by feeding each returned menu's Id back into GetMenuParentFromId and
                // adding every Id to CurrentMenuIds; the loop ends only when SiteManager returns
                // null or an Id below 1.
                int mId = CurrentDefaultMenuId; // start id
                while (true)
                {
                    Menu menu = this.SiteManager.GetMenuParentFromId(mId);
                    if (menu == null || menu.Id < 1)
                    {
                        break;
                    }
                    // The current id and level are taken from the chain only where a returned menu
                    // is the default menu itself, and they overwrite any values from the __m scan.
                    if (menu.Id==CurrentDefaultMenuId)
                    {
                        CurrentMenuId = menu.Id;
                        CurrentMenuLevel = menu.Level;
                    }
                    mId = menu.Id;
                    CurrentMenuIds.Add(mId);
                }
            }
        }

        private Control FindControlRecursive(string id)
        {
            return FindControlRecursive(this, id);
        }

        /// <summary>
        /// Depth-first search that checks the root first and returns the first control whose ID
        /// matches, or null when none does.
        /// </summary>
        private Control FindControlRecursive(Control root, string id)
        {
            if (root.ID == id)
            {
                return root;
            }

            foreach (Control control in root.Controls)
            {
                Control foundControl = FindControlRecursive(control, id);
                if (foundControl != null)
                {
                    return foundControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to defaultValue only when the key is absent; an empty value is returned as it
        /// is.
        /// </summary>
        string GetStrQuerystring(string qName, string defaultValue)
        {
            string retVal = defaultValue;
            string qVal = Request.QueryString[qName];
            if (qVal != null) retVal = qVal;
            return retVal;
        }

        int GetIntQuerystring(string qName, int defaultValue)
        {
            int retVal = defaultValue;
            string qVal = Request.QueryString[qName];
            // TryParse writes 0 on failure, so a present but unparsable value yields 0 rather than
            // defaultValue.
            if (qVal != null) int.TryParse(qVal, out retVal);
            return retVal;
        }
        public List<Menu> GetMenuCurrentLevel()
        {
            // Relies on CurrentMenuId from LoadMenuIds; before OnLoad it is still -1, so null is
            // returned.
            int ParentMenuId = CurrentMenuId;
            if (ParentMenuId > -1)
                return SiteManager.GetChildMenuList(ParentMenuId, CurrentAccessLevel);
            else
                return null;
        }


        public List<Menu> GetMenuFromLevel(int level)
        {
            // Reads the query directly rather than CurrentMenuIds, so a selection made through the
            // default menu is not seen here; a non-numeric value gives 0, which passes the check.
            int ParentMenuId = GetIntQuerystring("__m" + level.ToString(), -1);
            if (ParentMenuId > -1)
                return SiteManager.GetChildMenuList(ParentMenuId, CurrentAccessLevel);
            else
                return null;
        }

        #endregion

        #region Content

        void LoadPageControls()
        {
            if (CurrentPage != null)
            {
                foreach (MELVALIN.Site.Structure.Control control in CurrentPage.Controls)
                {
                    // Controls above the current access level are skipped without any message.
                    if (control.AccessLevel > CurrentAccessLevel) continue;
                    // FindControl searches only the current naming container, so the recursive
                    // walk covers IDs nested in child naming containers, such as master page
                    // content.
                    Control container = this.FindControl(control.Container);
                    if (container == null) container = FindControlRecursive(control.Container);
                    if (container != null)
                    {
                        // A control that fails to load is written to debug output and skipped, so
                        // one bad path does not stop the rest from loading.
                        try
                        {
                            Control uc = this.Page.LoadControl(control.Path);
                            if (uc != null) container.Controls.Add(uc);
                        }
                        catch (Exception ex)
                        {
                            Debug.WriteLine("#ERR MELVALIN.Site.Page.LoadPageControls :" + ex.Message);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
