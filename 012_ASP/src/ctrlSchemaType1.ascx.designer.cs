//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlSchemaType1 (its markup: ctrlSchemaType1.ascx) that its code-behind does not declare.
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlSchemaType1 {
    protected global::ctrl_inner_ctrlAddUserDialog ctrlAddUserDialog1;
}
