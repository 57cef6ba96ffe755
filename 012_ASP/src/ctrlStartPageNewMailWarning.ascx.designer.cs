//------------------------------------------------------------------------------
// Control fields of ctrl_Messages_ctrlStartPageNewMailWarning (the markup at ~/ctrl/Messages/ctrlStartPageNewMailWarning.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_Messages_ctrlStartPageNewMailWarning
{
    protected global::System.Web.UI.WebControls.PlaceHolder phMsgExist;
}
