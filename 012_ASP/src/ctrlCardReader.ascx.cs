/*
 * Calls UserManger.SignOutUser on every load of the control, on first requests and postbacks
 * alike. Any page hosting it therefore signs out the current user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_ctrlCardReader : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        UserManger userMgr = new UserManger();
        userMgr.SignOutUser();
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
