/*
 * Page with no load logic of its own; it only exposes the profile and the application instance as
 * the site's concrete types.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.Security;
using System.Web.Profile;

public partial class Ajax_taxi_StatisticsOther : System.Web.UI.Page, IRequiresSessionState
{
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
