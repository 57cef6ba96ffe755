//------------------------------------------------------------------------------
// Control fields of sms_testSendSms (the markup at ~/sms/testSendSms.aspx).
//------------------------------------------------------------------------------

public partial class sms_testSendSms
{
    protected global::System.Web.UI.WebControls.TextBox tbData;
    protected global::System.Web.UI.WebControls.TextBox tbResponse;
    protected global::System.Web.UI.WebControls.Button btnSend;
}
