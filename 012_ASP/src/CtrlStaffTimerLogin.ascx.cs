/*
 * Handles sign-out for the staff-timer login control. When the query carries a non-empty logout
 * value, it clears the current state, signs the user out and redirects.
 */
using System;
using System.Web;
using System.Web.Profile;
using Ixnerix.BusinessLogic;

public partial class ctrl_StaffTimer_CtrlStaffTimerLogin : System.Web.UI.UserControl
{
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        var logout = Request.QueryString["logout"];

        if (!String.IsNullOrEmpty(logout))
        {
            CurrentState.ClearState();
            new UserManger().SignOutUser();
            // Redirecting to "?" reloads the same path with an empty query, so the logout value is
            // gone and a refresh does not sign out again.
            Response.Redirect("?");
        }
    }
}
