//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlEditSchemaTaxi (its markup: ctrlEditSchemaTaxi.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlEditSchemaTaxi {
    protected global::ctrl_schema_ctrlEditSchema2 CtrlEditSchema1;
}
