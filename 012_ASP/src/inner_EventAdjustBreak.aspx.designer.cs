//------------------------------------------------------------------------------
// Control fields of Ajax_V2_EventAdjustBreak (the markup at ~/Ajax/V2/EventAdjustBreak.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_EventAdjustBreak
{
    protected global::System.Web.UI.WebControls.PlaceHolder phEventExist;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoEvent;
    protected global::ctrl_inner_ctrlTimePicker tpBrakeStartTime;
}
