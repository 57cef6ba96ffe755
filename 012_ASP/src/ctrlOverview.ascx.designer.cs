//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlOverview (the markup at ~/ctrl/reports/ctrlOverview.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlOverview
{
    protected global::System.Web.UI.WebControls.PlaceHolder phFullAccess;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoAccess;
    protected global::System.Web.UI.WebControls.Repeater redStation;
    protected global::System.Web.UI.WebControls.Button tbSaveTurnoverYesterday;
}
