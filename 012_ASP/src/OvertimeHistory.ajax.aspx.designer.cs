//------------------------------------------------------------------------------
// Control fields of Ajax_overtime_OvertimeHistory (the markup at ~/Ajax/overtime/OvertimeHistory.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_overtime_OvertimeHistory
{
    protected global::System.Web.UI.WebControls.Repeater overtimeHistory;
}
