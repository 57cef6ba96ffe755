using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.BusinessLogic;

public partial class CompanyCache : System.Web.UI.Page
{
    public string companyId = "";

    #region Event Handlers
    protected void Page_Load(object sender, EventArgs e)
    {
        companyId = Request.QueryString["companyId"];

        // A missing or empty companyId skips the cache clear but still yields a reply, with an
        // empty id.
        if (!string.IsNullOrEmpty(companyId))
            ClearCompanyInfoCacheByCompanyId(companyId);

        // The id is escaped so quotes or backslashes from the query string cannot close the
        // JavaScript string literal.
        string jsonString = "{companyId:\"" + HttpUtility.JavaScriptStringEncode(companyId) + "\"}";

        // The JSON-P reply is written only for a callback name that passes IsValidCallbackName.
        // Any other request renders the page normally.
        if (Request.QueryString["callback"] != null && IsValidCallbackName(Request.QueryString["callback"]))
        {
            //#### Callback method
            // Gets the name of the callback from the query string
            string callback = Request.QueryString["callback"];

            // Clears previous headers
            Response.ClearHeaders();

            // Clears previous content
            Response.ClearContent();

            // Clears all the content output so far
            Response.Clear();

            // Sets the no cache header. In this case, it corresponds
            // to 'Cache-Control: no-cache, must-revalidate'.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);

            // Sets the content type header
            Response.ContentType = "application/json";

            // Sends the JSON string with the callback as JSON-P
            Response.Write(callback + "(" + jsonString + ")");

            // Ends the response
            Response.End();
        }
    }

    private void ClearCompanyInfoCacheByCompanyId(string companyId)
    {
        // Removes only the entry keyed "GetCompanyById_" plus the id, e.g. "GetCompanyById_abc".
        CacheManager.DeleteCache("GetCompanyById_" + companyId);
        return;
    }

    /// <summary>
    /// Accepts dotted names such as "app.cb_1$". Every dot-separated part must be non-empty, must
    /// not start with a digit and may hold only letters, digits, '_' or '$', so "a..b", "1x" and
    /// "a-b" fail.
    /// </summary>
    private static bool IsValidCallbackName(string callback)
    {
        if (string.IsNullOrEmpty(callback))
            return false;

        foreach (string part in callback.Split('.'))
        {
            if (part.Length == 0 || char.IsDigit(part[0]))
                return false;

            if (!part.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '$'))
                return false;
        }

        return true;
    }
    #endregion

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
