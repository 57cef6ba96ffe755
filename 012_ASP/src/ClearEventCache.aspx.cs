/*
 * Deletes the cached events for one company through SchemaManager whenever the page is requested
 * with a non-empty cp query value. No output is produced beyond the page's own markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Web.SessionState;


/// <summary>
/// ClearEventCache is the common name of this class
/// </summary>
public partial class ClearEventCache : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The company id is read from the cp key. A missing or empty value skips the deletion, so
        // the request changes nothing.
        string cId = Request.QueryString["cp"];
        if(!string.IsNullOrEmpty(cId))
        ClearEventCacheForCompany(cId);
        
    }

    private void ClearEventCacheForCompany(string companyId)
    {        
        SchemaManager.Instance.PublicDeleteCacheEvent(companyId);
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
