/*
 * Redirects signed-in users away from the login page: plain users go to time.aspx and higher
 * levels to taxischema.aspx. Anonymous visitors and levels below user stay.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix;
using Ixnerix.DataAccessLayer;
public partial class ctrl_CtrlTaxiLoginPage : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.IsAuthenticated)
        {

            if (IxbeDex.CurrentUser.User.UserLevel == (int)GlobalEnums.UserLevel.user)
            {
                // The return stops any further page-load work after the redirect call.
                Response.Redirect("time.aspx");
                return;
            }
            else if (IxbeDex.CurrentUser.User.UserLevel >= (int)GlobalEnums.UserLevel.user)
            {
                Response.Redirect("taxischema.aspx");
                return;
            }


        }
    }
}
