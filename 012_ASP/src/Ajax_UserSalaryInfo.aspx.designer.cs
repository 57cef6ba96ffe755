//------------------------------------------------------------------------------
// Control fields of Ajax_UserSalaryInfo (its markup: Ajax_UserSalaryInfo.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_UserSalaryInfo {
    protected global::System.Web.UI.WebControls.Repeater repEventList;
}
