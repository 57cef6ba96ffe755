//------------------------------------------------------------------------------
// Control fields of Ajax_Event (the markup at ~/Ajax/Event.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_Event
{
    protected global::ctrl_inner_ctrlColorPicker ctrlColorPicker1;
    protected global::System.Web.UI.WebControls.PlaceHolder phOptionRemove;
    protected global::ctrl_inner_ctrlTimePicker timePickerEnd;
    protected global::ctrl_inner_ctrlTimePicker timePickerStart;
    protected global::ctrl_inner_ctrlTimePicker tpBrakeStartTime;
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame1;
    protected global::System.Web.UI.WebControls.PlaceHolder phAccountable;
    protected global::System.Web.UI.WebControls.PlaceHolder phSaveButton;
    protected global::System.Web.UI.WebControls.PlaceHolder phSaveOnAllSchema;
}
