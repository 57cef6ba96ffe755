//------------------------------------------------------------------------------
// Control fields of Ajax_V2_SplitEvent (its markup: Ajax_V2_SplitEvent.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_SplitEvent {
    protected global::ctrl_inner_ctrlTimePicker tpEventEndTime;
    protected global::ctrl_inner_ctrlTimePicker tpEventStartTime;
    protected global::ctrl_inner_ctrlTimePicker tpFirstEventEndTime;
    protected global::ctrl_inner_ctrlTimePicker tpSecondEventStartTime;
}
