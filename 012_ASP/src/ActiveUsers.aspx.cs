/*
 * Lists the active users held in the ASP.NET cache, for web admins only. Page_Load ends the
 * response for any other caller. For admins it binds every cache value whose key starts with
 * "activeUsers_" to repUsers and puts the bound item count in Count for the markup. GetCompanyName
 * turns a company id into "name (id)".
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;

public partial class Admin_ActiveUsers : System.Web.UI.Page
{
    /// <summary>
    /// Keeps its "-" placeholder if the response ends before binding.
    /// </summary>
    public string Count = "-"; 

    Ixnerix.BusinessLogic.CompanyManager cm = Ixnerix.BusinessLogic.CompanyManager.Instance;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IxbeDex.Application.IsWebbAdmin)
            Response.End();

        string keyStart = "activeUsers_";

        // The query is deferred, so the cache is read when DataBind enumerates it and the key
        // match ignores case.
        var cachedUsers = from DictionaryEntry cache in Cache
                          where cache.Key.ToString().StartsWith(keyStart, StringComparison.CurrentCultureIgnoreCase)
                          select cache.Value;


        repUsers.DataSource = cachedUsers;
        repUsers.DataBind();

        Count = repUsers.Items.Count.ToString();
    }

    public string GetCompanyName(string companyId)
    {
        try
        {
            tblCompany company = cm.GetCompanyById(companyId);
            if (company != null)
                return company.Name + " ("+companyId+")";
        }
        catch (Exception)
        {
        }
        // Reached when no company is found or the lookup throws, so the caller gets the bare id.
        return companyId;
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
