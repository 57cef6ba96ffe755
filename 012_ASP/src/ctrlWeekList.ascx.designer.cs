//------------------------------------------------------------------------------
// Control fields of ctrl_ctrlWeekList (the markup at ~/ctrl/ctrlWeekList.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_ctrlWeekList
{
    protected global::System.Web.UI.WebControls.Repeater repReportedHours;
}
