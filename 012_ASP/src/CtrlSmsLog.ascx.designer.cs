//------------------------------------------------------------------------------
// Control fields of ctrl_Log_CtrlSmsLog (the markup at ~/ctrl/Log/CtrlSmsLog.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_Log_CtrlSmsLog
{
    protected global::System.Web.UI.WebControls.Repeater repLog;
}
