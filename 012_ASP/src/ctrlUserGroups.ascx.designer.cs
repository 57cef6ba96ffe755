//------------------------------------------------------------------------------
// Control fields of ctrl_inner_ctrlUserGroups (the markup at ~/ctrl/inner/ctrlUserGroups.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_inner_ctrlUserGroups
{
    protected global::System.Web.UI.WebControls.DropDownList ddlUserGroups;
}
