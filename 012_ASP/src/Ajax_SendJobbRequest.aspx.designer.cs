//------------------------------------------------------------------------------
// Control fields of Ajax_SendJobbRequest (its markup: Ajax_SendJobbRequest.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_SendJobbRequest {
    protected global::ctrl_user_ctrlUserSelectList ctrlUserList1;
    protected global::System.Web.UI.WebControls.Repeater repEventTypes;
    protected global::System.Web.UI.WebControls.Repeater repWeekDays;
}
