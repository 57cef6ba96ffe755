/*
 * Hosts an eSKD validation control and does nothing on load. The page only declares that control
 * and typed accessors for the profile and the application instance.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.Security;
using System.Web.Profile;
using Ixnerix.BusinessLogic;

public partial class Ajax_salary_eSKD_validate_eSKD : System.Web.UI.Page, IRequiresSessionState
{
    protected ctrl_salary_eSKD_ctrlValidateeSKD ctrlValidateeSKD;

    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
