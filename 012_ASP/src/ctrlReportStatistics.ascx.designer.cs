//------------------------------------------------------------------------------
// Control fields of ctrl_tidrapport_ctrlReportStatistics (the markup at ~/ctrl/tidrapport/ctrlReportStatistics.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_tidrapport_ctrlReportStatistics
{
    protected global::ctrl_ctrlListReportedTimes ctrlListReportedTimes;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
    protected global::System.Web.UI.WebControls.PlaceHolder phHasDates;
    protected global::System.Web.UI.WebControls.PlaceHolder phHasNoDates;
    protected global::System.Web.UI.WebControls.PlaceHolder phInvalidDate;
    protected global::System.Web.UI.WebControls.PlaceHolder phListLoaded;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
    protected global::System.Web.UI.WebControls.TextBox tbDateStart;
}
