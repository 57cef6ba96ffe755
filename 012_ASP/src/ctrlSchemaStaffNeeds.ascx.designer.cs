//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlSchemaStaffNeeds (the markup at ~/ctrl/schema/ctrlSchemaStaffNeeds.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlSchemaStaffNeeds
{
    protected global::ctrl_schema_ctrlSchemaType1 ctrlSchemaType11;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::System.Web.UI.WebControls.Button addUser;
}
