//------------------------------------------------------------------------------
// Control fields of ctrl_Messages_CtrlSendMsg (the markup at ~/ctrl/Messages/CtrlSendMsg.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_Messages_CtrlSendMsg
{
    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox1;
    protected global::ctrl_user_ctrlUserSelectList ctrlUserList1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRecipents;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSendAsAjax;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSendRegular;
}
