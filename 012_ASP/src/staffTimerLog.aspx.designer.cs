//------------------------------------------------------------------------------
// Control fields of Ajax_stafftimer_staffTimerLog (the markup at ~/Ajax/stafftimer/staffTimerLog.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_stafftimer_staffTimerLog
{
    protected global::System.Web.UI.WebControls.PlaceHolder phNoEventsLoaded;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerList;
    protected global::System.Web.UI.WebControls.Repeater repLogg;
}
