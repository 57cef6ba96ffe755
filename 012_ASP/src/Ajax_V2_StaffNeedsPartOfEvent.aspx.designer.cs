//------------------------------------------------------------------------------
// Control fields of Ajax_V2_StaffNeedsPartOfEvent (its markup: Ajax_V2_StaffNeedsPartOfEvent.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_StaffNeedsPartOfEvent {
    protected global::ctrl_inner_ctrlTimePicker tpNewEventEndTime;
    protected global::ctrl_inner_ctrlTimePicker tpNewEventStartTime;
}
