//------------------------------------------------------------------------------
// Control fields of Ajax_SendMessage (its markup: Ajax_SendMessage.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_SendMessage {
    protected global::ctrl_Messages_CtrlSendMsg CtrlSendMsg1;
}
