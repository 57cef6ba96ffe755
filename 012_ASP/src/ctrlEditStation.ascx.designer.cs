//------------------------------------------------------------------------------
// Control fields of ctrl_schema_ctrlEditStation (its markup: ctrlEditStation.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_schema_ctrlEditStation {
    protected global::System.Web.UI.WebControls.Button btnAddUnitMapping;
}
