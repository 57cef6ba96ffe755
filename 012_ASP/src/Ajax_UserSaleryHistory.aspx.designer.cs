//------------------------------------------------------------------------------
// Control fields of Ajax_UserSaleryHistory (its markup: Ajax_UserSaleryHistory.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_UserSaleryHistory {
    protected global::System.Web.UI.WebControls.Repeater repSalary;
}
