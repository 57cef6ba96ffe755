//------------------------------------------------------------------------------
// Control fields of Admin_test_ClearTestData (its markup: ClearTestData.aspx).
//------------------------------------------------------------------------------

public partial class Admin_test_ClearTestData {
    protected global::System.Web.UI.WebControls.Button tbClear;
    protected global::System.Web.UI.WebControls.TextBox tbCmd;
    protected global::System.Web.UI.WebControls.TextBox tbPass1;
    protected global::System.Web.UI.WebControls.TextBox tbPass2;
}
