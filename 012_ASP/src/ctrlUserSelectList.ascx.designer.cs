//------------------------------------------------------------------------------
// Control fields of ctrl_user_ctrlUserSelectList (the markup at ~/ctrl/user/ctrlUserSelectList.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_user_ctrlUserSelectList
{
    protected global::System.Web.UI.WebControls.HiddenField hfctrlUserSelectUserIds;
    protected global::System.Web.UI.WebControls.PlaceHolder phCheckboxAll;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
    protected global::System.Web.UI.WebControls.Repeater repGroups;
}
