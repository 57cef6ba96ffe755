//------------------------------------------------------------------------------
// Control fields of ctrl_templates_CtrlDialogFrame (its markup: CtrlDialogFrame.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_templates_CtrlDialogFrame {
    protected global::System.Web.UI.WebControls.PlaceHolder phContent;
}
