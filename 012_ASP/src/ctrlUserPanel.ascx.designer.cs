//------------------------------------------------------------------------------
// Control fields of ctrl_inner_ctrlUserPanel (the markup at ~/ctrl/inner/ctrlUserPanel.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_inner_ctrlUserPanel
{
    protected global::System.Web.UI.WebControls.PlaceHolder phUser;
    protected global::System.Web.UI.WebControls.Panel pnlSettings;
    protected global::System.Web.UI.WebControls.Button lBtnLogutMini;
    protected global::System.Web.UI.WebControls.Button lBtnLogut;
}
