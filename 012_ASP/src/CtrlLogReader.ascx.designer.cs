//------------------------------------------------------------------------------
// Control fields of ctrl_Log_CtrlLogReader (its markup: CtrlLogReader.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_Log_CtrlLogReader {
    protected global::System.Web.UI.WebControls.Repeater repLog;
}
