/*
 * Sends an authenticated user from the start page straight to a role page: level 50 goes to
 * time.aspx, and level 100 or above goes to adminStart.aspx. The redirect is skipped when the
 * request asks for staff-timer sign-in and the staff timer is active for this computer and
 * company. Anonymous users, and levels between 51 and 99, stay on the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.Common;

public partial class ctrl_CtrlStartPage : System.Web.UI.UserControl
{
    protected ctrl_inner_ctrlLogin ctrlLogin1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Any non-empty StaffTimerSignIn value sets the flag, such as the =1 that
        // Default.LoginNewUser appends.
        bool signingInToStaffTimer = !string.IsNullOrEmpty(Request.QueryString["StaffTimerSignIn"]);
        if (Request.IsAuthenticated)
        {
            // Role redirects happen unless both conditions hold: a sign-in request and an active
            // staff timer.
            if (!signingInToStaffTimer || !StaffTimerActiveOnComputerAndCompany())
            {
                if (IxbeDex.CurrentUser.User.UserLevel == 50 && IxbeDex.CurrentUser.User.UserLevel != null)
                {
                    Response.Redirect("time.aspx");
                    return;
                }

                if (IxbeDex.CurrentUser.User.UserLevel >= 100 && IxbeDex.CurrentUser.User.UserLevel != null)
                {
                    Response.Redirect("adminStart.aspx");
                    return;
                }
            }

        }
    }

    /// <summary>
    /// Returns true only when the company's DisplayStaffTimer is true and the staff-timer cookie is
    /// present. A null setting counts as off.
    /// </summary>
    private bool StaffTimerActiveOnComputerAndCompany()
    {
        bool returnValue = false;
        bool cookieExists = (Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME) != null);
        bool? staffTimerEnabled = IxbeDex.CurrentCompany.DisplayStaffTimer;
        if (staffTimerEnabled == true)
        {
            if (cookieExists) returnValue = true;
        }

        return returnValue;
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
