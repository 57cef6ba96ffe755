//------------------------------------------------------------------------------
// Control fields of TextEditor (the markup at ~/TextEditor.aspx).
//------------------------------------------------------------------------------

public partial class TextEditor
{
    protected global::System.Web.UI.WebControls.Button btnSave;
}
