//------------------------------------------------------------------------------
// Control fields of ctrl_reporttimes_ctrlReportTimesMain (the markup at ~/ctrl/reporttimes/ctrlReportTimesMain.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reporttimes_ctrlReportTimesMain
{
    protected global::System.Web.UI.WebControls.Repeater repDates;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
}
