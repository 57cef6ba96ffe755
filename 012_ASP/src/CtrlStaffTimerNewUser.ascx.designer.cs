//------------------------------------------------------------------------------
// Control fields of ctrl_StaffTimer_CtrlStaffTimerNewUser (the markup at ~/ctrl/StaffTimer/CtrlStaffTimerNewUser.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_StaffTimer_CtrlStaffTimerNewUser
{
    protected global::System.Web.UI.WebControls.TextBox tbSSN;
}
