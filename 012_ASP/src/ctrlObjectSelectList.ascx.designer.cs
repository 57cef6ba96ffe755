//------------------------------------------------------------------------------
// Control fields of ctrl_object_ctrlObjectSelectList (the markup at ~/ctrl/object/ctrlObjectSelectList.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_object_ctrlObjectSelectList
{
    protected global::System.Web.UI.WebControls.Repeater repGroups;
}
