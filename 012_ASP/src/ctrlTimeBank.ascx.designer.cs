//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlTimeBank (the markup at ~/ctrl/reports/ctrlTimeBank.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlTimeBank
{
    protected global::System.Web.UI.WebControls.Repeater repTimeBankSummary;
    protected global::System.Web.UI.WebControls.Repeater repTimeBankSummaryAllStaff;
    protected global::System.Web.UI.WebControls.TextBox tbDateStart;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
}
