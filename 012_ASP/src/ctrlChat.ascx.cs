/*
 * The control does no work of its own: Page_Load is empty. It only exposes the Profile and
 * ApplicationInstance accessors cast from the current HttpContext.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;

public partial class ctrl_support_ctrlChat : System.Web.UI.UserControl
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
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
