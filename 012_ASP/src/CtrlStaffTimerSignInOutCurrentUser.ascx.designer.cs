//------------------------------------------------------------------------------
// Control fields of ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser (the markup at ~/ctrl/StaffTimer/CtrlStaffTimerSignInOutCurrentUser.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_StaffTimer_CtrlStaffTimerSignInOutCurrentUser
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divStaffTimerBreak;
    protected global::System.Web.UI.WebControls.PlaceHolder phBreakEnd;
    protected global::System.Web.UI.WebControls.PlaceHolder phBreakStart;
    protected global::System.Web.UI.WebControls.PlaceHolder phLoggedIn;
    protected global::System.Web.UI.WebControls.PlaceHolder phNotLoggedIn;
    protected global::System.Web.UI.WebControls.PlaceHolder phQuickLogin;
    protected global::System.Web.UI.WebControls.PlaceHolder phQuickLogout;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerAutoScripts;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerButtons;
    protected global::System.Web.UI.WebControls.PlaceHolder phUserIsLoggedInScripts;
    protected global::System.Web.UI.WebControls.PlaceHolder phUserNotLoggedInScripts;
}
