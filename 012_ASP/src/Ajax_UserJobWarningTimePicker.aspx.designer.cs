//------------------------------------------------------------------------------
// Control fields of Ajax_UserJobWarningTimePicker (its markup: Ajax_UserJobWarningTimePicker.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_UserJobWarningTimePicker {
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::ctrl_inner_ctrlTimePicker endTimePickerCtrl;
    protected global::System.Web.UI.WebControls.HiddenField hfCurrentUserId;
    protected global::System.Web.UI.WebControls.Repeater repJobWarnings;
    protected global::ctrl_inner_ctrlTimePicker startTimePickerCtrl;
}
