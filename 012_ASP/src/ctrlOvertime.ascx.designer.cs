//------------------------------------------------------------------------------
// Control fields of ctrl_user_ctrlOvertime (the markup at ~/ctrl/user/ctrlOvertime.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_user_ctrlOvertime
{
    protected global::System.Web.UI.WebControls.Label lblOvertime;
    protected global::System.Web.UI.WebControls.PlaceHolder usingOvertime;
}
