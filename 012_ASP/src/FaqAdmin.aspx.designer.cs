//------------------------------------------------------------------------------
// Control fields of Admin_FaqAdmin (the markup at ~/Admin/FaqAdmin.aspx).
//------------------------------------------------------------------------------

public partial class Admin_FaqAdmin
{
    protected global::System.Web.UI.WebControls.TextBox tbSubject;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDelete;
}
