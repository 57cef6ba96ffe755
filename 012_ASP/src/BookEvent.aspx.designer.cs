//------------------------------------------------------------------------------
// Control fields of Ajax_BookEvent (its markup: BookEvent.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_BookEvent {
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame1;
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame2;
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame3;
}
