//------------------------------------------------------------------------------
// Control fields of Ajax_tidrapport_timeReportStatistics (its markup: Ajax_tidrapport_timeReportStatistics.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_tidrapport_timeReportStatistics {
    protected global::System.Web.UI.WebControls.Repeater repProjects;
}
