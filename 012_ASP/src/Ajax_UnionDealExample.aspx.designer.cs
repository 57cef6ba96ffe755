//------------------------------------------------------------------------------
// Control fields of Ajax_UnionDealExample (its markup: Ajax_UnionDealExample.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_UnionDealExample {
    protected global::System.Web.UI.WebControls.Repeater repObValues;
}
