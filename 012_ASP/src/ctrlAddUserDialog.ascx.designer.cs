//------------------------------------------------------------------------------
// Control fields of ctrl_inner_ctrlAddUserDialog (its markup: ctrlAddUserDialog.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_inner_ctrlAddUserDialog {
    protected global::System.Web.UI.WebControls.HiddenField hbUsersToAdd;
    protected global::System.Web.UI.WebControls.Repeater repUsers;
}
