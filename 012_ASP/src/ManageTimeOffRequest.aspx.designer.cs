//------------------------------------------------------------------------------
// Control fields of Ajax_ManageTimeOffRequest (the markup at ~/Ajax/ManageTimeOffRequest.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_ManageTimeOffRequest
{
    protected global::System.Web.UI.WebControls.PlaceHolder phSwapEventByUser;
    protected global::System.Web.UI.WebControls.PlaceHolder phTimeOff;
}
