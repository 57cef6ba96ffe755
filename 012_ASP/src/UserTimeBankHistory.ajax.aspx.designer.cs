//------------------------------------------------------------------------------
// Control fields of Ajax_timebank_UserTimeBankHistory (the markup at ~/Ajax/timebank/UserTimeBankHistory.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_timebank_UserTimeBankHistory
{
    protected global::System.Web.UI.WebControls.Repeater repTimeBankSummary;
}
