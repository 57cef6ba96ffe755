//------------------------------------------------------------------------------
// Control fields of Ajax_schema_workLaw (its markup: Ajax_schema_workLaw.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_schema_workLaw {
    protected global::System.Web.UI.WebControls.Repeater repResult;
}
