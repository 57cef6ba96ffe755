//------------------------------------------------------------------------------
// Control fields of Admin_ActiveUsers (its markup: ActiveUsers.aspx).
//------------------------------------------------------------------------------

public partial class Admin_ActiveUsers {
    protected global::System.Web.UI.WebControls.Repeater repUsers;
}
