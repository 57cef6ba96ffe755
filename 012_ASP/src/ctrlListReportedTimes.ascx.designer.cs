//------------------------------------------------------------------------------
// Control fields of ctrl_ctrlListReportedTimes (its markup: ctrlListReportedTimes.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_ctrlListReportedTimes {
    protected global::System.Web.UI.WebControls.Repeater repUserList;
}
