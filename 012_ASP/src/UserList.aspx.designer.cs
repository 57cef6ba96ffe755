//------------------------------------------------------------------------------
// Control fields of Ajax_autocomplete_UserList (the markup at ~/Ajax/autocomplete/UserList.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_autocomplete_UserList
{
    protected global::System.Web.UI.WebControls.Repeater repUserList;
}
