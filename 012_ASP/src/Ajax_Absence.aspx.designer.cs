//------------------------------------------------------------------------------
// Control fields of Ajax_Absence (its markup: Ajax_Absence.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_Absence {
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame;
    protected global::System.Web.UI.WebControls.Repeater repAbsenceTypes;
    protected global::ctrl_inner_ctrlTimePicker tpAbsenceStartTime;
}
