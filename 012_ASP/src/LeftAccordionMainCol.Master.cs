/*
 * Chooses between a full left menu and a narrow mini menu from the SchemaSetup cookie, and exposes
 * that choice as display values and a width. Page_Load asks ShowMiniMenu, which reads the cookie
 * once per request and caches the answer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;


public partial class masterpages_LeftAccordionMainCol : System.Web.UI.MasterPage
{
    public string DisplayMenu = "block";
    public string DisplayMiniMenu = "none";
    public string MenuWidth = "170";
    /// <summary>
    /// Stays null until ShowMiniMenu first runs, and then holds that request's answer.
    /// </summary>
    private bool? _ShowMiniMenu = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (ShowMiniMenu()) {
            DisplayMenu = "none";
            DisplayMiniMenu = "block";
            MenuWidth = "35";
        }
    }

    /// <summary>
    /// Parses the cookie value as a bool first, and a Mini subkey of "1" then forces true. A value
    /// such as "Mini=1" fails the bool parse and leaves false, so only the subkey turns the mini
    /// menu on.
    /// </summary>
    public bool ShowMiniMenu() {
        if (!_ShowMiniMenu.HasValue) {
            HttpCookie cookie = Request.Cookies["SchemaSetup"];
            bool result = false;
            if (cookie != null && cookie.Value != null) {
                bool.TryParse(cookie.Value, out result);
                string mini = cookie["Mini"];
                if (!string.IsNullOrEmpty(mini))
                {
                    if (mini == "1") result = true;
                }
            }
            _ShowMiniMenu=result;
        }
        return _ShowMiniMenu.Value;
    }
}
