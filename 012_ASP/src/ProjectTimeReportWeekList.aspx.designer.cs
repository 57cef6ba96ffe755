//------------------------------------------------------------------------------
// Control fields of Ajax_tidrapport_ProjectTimeReportWeekList (the markup at ~/Ajax/tidrapport/ProjectTimeReportWeekList.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_tidrapport_ProjectTimeReportWeekList
{
    protected global::System.Web.UI.WebControls.Repeater repDates;
}
