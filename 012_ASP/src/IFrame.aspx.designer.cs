//------------------------------------------------------------------------------
// Control fields of Ajax_IFrame (the markup at ~/Ajax/IFrame.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_IFrame
{
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl iFrame;
}
