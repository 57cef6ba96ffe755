//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlOvertimeReport (the markup at ~/ctrl/reports/ctrlOvertimeReport.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlOvertimeReport
{
    protected global::System.Web.UI.WebControls.HiddenField hfLoadUser;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
    protected global::System.Web.UI.WebControls.PlaceHolder phHasDate;
    protected global::System.Web.UI.WebControls.Repeater repCurrentUserList;
    protected global::System.Web.UI.WebControls.Repeater repEventList;
}
