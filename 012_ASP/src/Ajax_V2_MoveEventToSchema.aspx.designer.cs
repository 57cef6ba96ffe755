//------------------------------------------------------------------------------
// Control fields of Ajax_V2_MoveEventToSchema (its markup: Ajax_V2_MoveEventToSchema.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_MoveEventToSchema {
    protected global::System.Web.UI.WebControls.DropDownList schemaDropDownList;
}
