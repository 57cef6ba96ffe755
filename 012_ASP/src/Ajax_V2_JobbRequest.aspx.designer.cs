//------------------------------------------------------------------------------
// Control fields of Ajax_V2_JobbRequest (its markup: Ajax_V2_JobbRequest.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_JobbRequest {
    protected global::ctrl_user_ctrlUserSelectList ctrlUserList1;
    protected global::System.Web.UI.WebControls.Repeater repEventTypes;
}
