/*
 * Main site master page. Page_Load fills public strings for the layout: company name, system
 * status message, mobile viewport tag and a versioned stylesheet href. For signed-in users it also
 * records an active-user entry in HttpRuntime.Cache. OnPreRender shows a one-time status message
 * from Context.Items or the msg cookies, adds the s=1 saved text, and toggles the info box and the
 * debug-only admin tools. In debug mode, btnUserLevel_Click changes the current user's level and
 * reissues the login ticket.
 */
using Ixnerix;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class masterpages_site : System.Web.UI.MasterPage
{
    public string con = "#Err";
    public string db = "#Err";
    public string companyName = "";
    public string MobileViewportTag = "";
    public string SystemMessage = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.IsAuthenticated)
        {
            // Any failure while resolving the user or company is swallowed, so the page still
            // renders.
            try
            {
                WebUser currentUser = IxbeDex.CurrentUser.User;
                if (currentUser != null)
                {
                    companyName = IxbeDex.CurrentCompany.GetCompany().Name;
                    // Cache.Add does not replace an existing entry. The 30-minute absolute expiry
                    // therefore counts from the request that first added the key, and NotRemovable
                    // keeps it from being evicted under memory pressure.
                    string key = "activeUsers_" + ((tblUsers)currentUser).pkId; System.Web.HttpRuntime.Cache.Add(key,
                       new { pkId = ((tblUsers)currentUser).pkId, FullName = currentUser.FullName, CompanyId = currentUser.CompanyId },
                            null, DateTime.Now.AddMinutes(30),
                            System.Web.Caching.Cache.NoSlidingExpiration,
                            System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
            catch (Exception)
            { }
        }
        this.SystemMessage = SystemSettingsManager.Instance.GetSystemSetting<string>("StatusMessage");
        MobileViewportTag = MobileViewport();
        this.EnableViewState = true;
        // The site version is part of the file name, so the stylesheet URL changes whenever the
        // version changes.
        css1.Href = "../static/css/css_" + IxbeDex.Application.SiteVersion + "_.css";
    }

    public string MobileViewport()
    {
        // Every page except those in NonMobilePages gets the viewport tag.
        if (CheckMobilePage())
            return "<meta name='viewport' id='viewport' content='width=device-width, initial-scale=1' />";
        return "";
    }

    public string[] NonMobilePages() { return new string[] { "schema.aspx", "schema2.aspx" }; }

    public bool CheckMobilePage()
    {
        // Slashes are removed and the query string is cut off, so /schema.aspx?x=1 becomes
        // schema.aspx and matches. A page in a subfolder, such as /a/schema.aspx, becomes
        // aschema.aspx and does not match.
        string url = Request.RawUrl.ToLower().Replace("/", "");
        if (url.IndexOf("?") > -1) url = url.Substring(0, url.IndexOf("?"));
        if (NonMobilePages().Contains(url))
            return false;
        return true;
    }

    protected override void  OnInit(EventArgs e)
    {
        base.OnInit(e);
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Context.Items, set during this request, wins over the cookies. The s=1 text is checked
        // afterwards and overwrites either one on non-postbacks.
        divStatusMsgContainer.Visible = false;
        if (Context.Items["msg"] != null)
        {
            string msgType = Context.Items["msgType"] as string;
            divStatusMsgInner.Attributes.Add("class", msgType);
            divStatusMsgInner.InnerHtml = Context.Items["msg"] as string;
            divStatusMsgContainer.Visible = true;
        }
        else
        {
            // A message set in this request is read from its response cookies, which ASP.NET (not Mono) also puts into Request.Cookies.
            HttpCookieCollection msgCookies = Response.Cookies.AllKeys.Contains("msg") ? Response.Cookies : Request.Cookies;
            HttpCookie cookie = msgCookies.Get("msg");
            HttpCookie cookieMsgType = msgCookies.Get("msgType");
            if (cookie != null && cookieMsgType != null)
            {
                string msgType = cookieMsgType.Value;
                divStatusMsgInner.Attributes.Add("class", msgType);
                divStatusMsgInner.InnerHtml = cookie.Value;
                divStatusMsgContainer.Visible = true;
                // Giving both cookies a past expiry and adding them back to the response deletes
                // them in the browser, so the message shows only once.
                cookie.Expires = DateTime.Now.AddDays(-10);
                cookieMsgType.Expires = DateTime.Now.AddDays(-10);
                Response.Cookies.Add(cookie);
                Response.Cookies.Add(cookieMsgType);
            }
        }
        if (!Page.IsPostBack)
        {
            string s = Request.QueryString["s"];
            if (s == "1")
            {
                divStatusMsgContainer.Visible = true;
                divStatusMsgInner.Attributes.Add("class", "success");
                divStatusMsgInner.InnerHtml = "Dina ändringar är nu sparade.";
            }
        }
        string errorMessageFromSystem = GlobalFunctions.GetSystemErrorMessage();
        if (errorMessageFromSystem != null)
            divInfoMsgContainer.Visible = true;
        else
            divInfoMsgContainer.Visible = false;

        phAdminTools.Visible = IxbeDex.Application.IsInDebugMode;
    }

    public string GetUserLevel()
    {
        // Returns "0" when no user is signed in.
        if (IxbeDex.CurrentUser.User != null)
            return ((tblUsers)IxbeDex.CurrentUser.User).UserLevel.ToString();
        else
            return "0";
    }

    protected void btnUserLevel_Click(object sender, EventArgs e)
    {
        // Works only in debug mode. CommandArgument must be an integer level, because
        // Convert.ToInt32 throws on non-numeric text.
        if (IxbeDex.Application.IsInDebugMode)
        {
            tblUsers user = IxbeDex.CurrentUser.User;
            if (user != null)
            {
                user.UserLevel = Convert.ToInt32(((Button)sender).CommandArgument);
                // Reissues the login ticket for 60 minutes with the changed user so the new level
                // takes effect, then reloads the page.
                new Ixnerix.BusinessLogic.UserManger()
                    .SaveUserTicket(1, user, DateTime.Now, DateTime.Now.AddMinutes(60), false, IxbeDex.CurrentCompany.GetCompany().pkId, user.canViewAllSchema);
                Response.Redirect(Request.RawUrl);
            }
        }
    }
}
