//------------------------------------------------------------------------------
// Control fields of ctrl_Messages_CtrlStartPageCurrentMail (the markup at ~/ctrl/Messages/CtrlStartPageCurrentMail.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_Messages_CtrlStartPageCurrentMail
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMsgDisabled;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMsgEnabled;
}
