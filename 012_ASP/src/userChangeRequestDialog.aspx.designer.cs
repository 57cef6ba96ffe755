//------------------------------------------------------------------------------
// Control fields of Ajax_userChangeRequestDialog (the markup at ~/Ajax/userChangeRequestDialog.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_userChangeRequestDialog
{
    protected global::System.Web.UI.WebControls.PlaceHolder phSendUserChangeRequest;
    protected global::System.Web.UI.WebControls.PlaceHolder phSendUserSwapEventRequest;
}
