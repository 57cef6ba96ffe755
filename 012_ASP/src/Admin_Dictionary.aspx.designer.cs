//------------------------------------------------------------------------------
// Control fields of Admin_Dictionary (the markup at ~/Admin/Dictionary.aspx).
//------------------------------------------------------------------------------

public partial class Admin_Dictionary
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDics;
    protected global::System.Web.UI.WebControls.TextBox tbTxt;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
