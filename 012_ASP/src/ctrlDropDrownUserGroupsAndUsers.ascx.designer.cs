//------------------------------------------------------------------------------
// Control fields of ctrl_inner_ctrlDropDrownUserGroupsAndUsers (its markup: ctrlDropDrownUserGroupsAndUsers.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_inner_ctrlDropDrownUserGroupsAndUsers {
    protected global::System.Web.UI.WebControls.Repeater repGroups;
}
