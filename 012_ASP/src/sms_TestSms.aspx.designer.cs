//------------------------------------------------------------------------------
// Control fields of sms_TestSms (the markup at ~/sms/TestSms.aspx).
//------------------------------------------------------------------------------

public partial class sms_TestSms
{
    protected global::System.Web.UI.WebControls.TextBox tbMessage;
    protected global::System.Web.UI.WebControls.TextBox tbNr;
    protected global::System.Web.UI.WebControls.TextBox tbSms;
    protected global::System.Web.UI.WebControls.Button btnSend;
}
