//------------------------------------------------------------------------------
// Control fields of ctrl_Messages_CtrlInbox (its markup: ctrlMessage.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_Messages_CtrlInbox {
    protected global::System.Web.UI.HtmlControls.HtmlButton btnMailReply;
    protected global::System.Web.UI.WebControls.Label lblBody;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblNoMsg;
    protected global::System.Web.UI.WebControls.Label lblNoSentMsg;
    protected global::System.Web.UI.WebControls.Label lblToFrom;
    protected global::System.Web.UI.WebControls.Repeater repListMail;
    protected global::System.Web.UI.WebControls.Repeater repMailList;
}
