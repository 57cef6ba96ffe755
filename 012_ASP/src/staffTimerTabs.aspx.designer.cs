//------------------------------------------------------------------------------
// Control fields of Ajax_stafftimer_staffTimerTabs (the markup at ~/Ajax/stafftimer/staffTimerTabs.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_stafftimer_staffTimerTabs
{
    protected global::System.Web.UI.WebControls.PlaceHolder phDatepickers;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoEventsLoaded;
    protected global::System.Web.UI.WebControls.PlaceHolder phNotSignedInList;
    protected global::System.Web.UI.WebControls.PlaceHolder phPrint;
    protected global::System.Web.UI.WebControls.PlaceHolder phStaffTimerList;
    protected global::System.Web.UI.WebControls.Repeater repNotSignedIn;
    protected global::System.Web.UI.WebControls.Repeater repPresentStaff;
}
