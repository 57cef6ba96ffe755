//------------------------------------------------------------------------------
// Control fields of ctrl_StaffTimer_CtrlStaffTimerLoginWarning (the markup at ~/ctrl/StaffTimer/CtrlStaffTimerLoginWarning.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_StaffTimer_CtrlStaffTimerLoginWarning
{
    protected global::System.Web.UI.WebControls.Label lblWarning;
}
