//------------------------------------------------------------------------------
// Control fields of Ajax_AvailableManager (its markup: AvailableManager.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_AvailableManager {
    protected global::ctrl_templates_CtrlDialogFrame CtrlDialogFrame1;
    protected global::ctrl_inner_ctrlColorPicker ctrlColorPicker1;
    protected global::System.Web.UI.WebControls.PlaceHolder phAvaCheck;
    protected global::System.Web.UI.WebControls.PlaceHolder phHoliday;
    protected global::System.Web.UI.WebControls.PlaceHolder phTimes;
    protected global::ctrl_inner_ctrlTimePicker timePickerEnd;
    protected global::ctrl_inner_ctrlTimePicker timePickerStart;
}
