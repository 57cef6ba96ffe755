//------------------------------------------------------------------------------
// Control fields of Ajax_V2_NewActionDialog (its markup: Ajax_V2_NewActionDialog.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_NewActionDialog {
    protected global::System.Web.UI.WebControls.Repeater repActionTypes;
}
