//------------------------------------------------------------------------------
// Control fields of ctrl_object_ctrlObjectComboBox (the markup at ~/ctrl/object/ctrlObjectComboBox.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_object_ctrlObjectComboBox
{
    protected global::System.Web.UI.WebControls.Repeater repObjectGroup;
}
