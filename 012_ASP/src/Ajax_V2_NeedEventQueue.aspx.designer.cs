//------------------------------------------------------------------------------
// Control fields of Ajax_V2_NeedEventQueue (its markup: Ajax_V2_NeedEventQueue.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_NeedEventQueue {
    protected global::System.Web.UI.WebControls.Repeater userQueue;
}
