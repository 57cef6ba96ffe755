//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlSchemaTypeFullDayView (the markup at ~/ctrl/schema/ctrlSchemaTypeFullDayView.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlSchemaTypeFullDayView
{
    protected global::System.Web.UI.WebControls.Repeater repStationUnit;
}
