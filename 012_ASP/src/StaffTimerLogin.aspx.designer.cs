//------------------------------------------------------------------------------
// Control fields of Ajax_StaffTimerLogin (the markup at ~/Ajax/StaffTimerLogin.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_StaffTimerLogin
{
    protected global::System.Web.UI.WebControls.PlaceHolder phLoggedIn;
    protected global::System.Web.UI.WebControls.PlaceHolder phNotLoggedIn;
}
