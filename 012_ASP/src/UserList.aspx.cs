/*
 * Feeds an autocomplete list. When a "q" query value is present, it loads every user in the
 * caller's company. It then binds the users whose full name contains q, lowercasing both sides so
 * case is ignored.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_autocomplete_UserList : System.Web.UI.Page
{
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

    protected void Page_Load(object sender, EventArgs e)
    {
        String search = Request.QueryString["q"];
        // An empty or missing q leaves the repeater unbound, so no rows are produced.
        if (!String.IsNullOrEmpty(search))
        {
            // Filters in memory after loading the whole company list; a null FullName would throw
            // here.
            repUserList.DataSource = (new Ixnerix.BusinessLogic.UserManger()).GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").FindAll(u => u.FullName.ToLower().Contains(search.ToLower()));
            repUserList.DataBind();
        }
    }
}
