//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlEditEventTypeTaxi (its markup: ctrlEditEventTypeTaxi.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlEditEventTypeTaxi {
    protected global::ctrl_schema_ctrlEditEventType CtrlEditEventType1;
}
