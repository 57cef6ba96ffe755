//------------------------------------------------------------------------------
// Control fields of ctrl_Components_EventAddonComponent (the markup at ~/ctrl/Components/EventAddonComponent.aspx).
//------------------------------------------------------------------------------

public partial class ctrl_Components_EventAddonComponent
{
    protected global::System.Web.UI.WebControls.Repeater repEventAddon;
}
