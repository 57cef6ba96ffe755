//------------------------------------------------------------------------------
// Control fields of Ajax_UnionDealUpdate (its markup: Ajax_UnionDealUpdate.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_UnionDealUpdate {
    protected global::System.Web.UI.WebControls.DropDownList ddlCompanyUnionDeal;
}
