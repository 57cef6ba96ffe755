/*
 * Code-behind for an Ajax component window page whose load handler does nothing. It only exposes
 * the request's profile and application instance as typed properties; each is cast with "as", so a
 * value of another type yields null instead of throwing.
 */
using System;
using System.Security.Policy;
using System.Web.Security;
using System.Web;

using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MELVALIN.Site;

using System.Web.SessionState;
using ClosedXML.Excel;

public partial class Ajax_V2_ComponentWindow : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as DefaultProfile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }
}
