/*
 * Local test page for incoming SMS codes. Non-local requests are sent to the start page. The
 * button passes the typed text and number to HandleIncomingSmsCode and shows the reply in
 * tbMessage instead of sending an SMS. The returned status selects a dictionary text fetched for
 * "sv", a fixed text, or the handler's own reply.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Ixnerix.BusinessLogic;

public partial class sms_TestSms : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Request.IsLocal)
            Response.Redirect("~/default.aspx");
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        MessageManager m = MessageManager.Instance;
        string p1 = "";
        string p2 = "";
        string replyMsg = "";
        // Only the status and replyMsg are used here; p1 and p2 are ignored.
        int status = m.HandleIncomingSmsCode(tbSms.Text, tbNr.Text, out p1, out p2, out replyMsg);
        switch (status)
        {
            case (0):
                tbMessage.Text = DictionaryManager.GetDictionary("sms.reply.booking.ok", "sv");
                break;
            case (-1):
                tbMessage.Text = DictionaryManager.GetDictionary("sms.reply.booking.error.codenotfound", "sv");
                break;
            case (1):
                tbMessage.Text = "Koden du svarat med verkar inte ha skickats till dig. Kontrollera att du svarat med rätt kod.";
                break;

            case (-100):
                // For -100, and for 70001 below, the handler's own reply text is shown.
                tbMessage.Text = replyMsg;
                break;

            case (70001): // Booking cancelled
                tbMessage.Text = replyMsg;
                break;
            case (70002): // Booking cancel denied
                tbMessage.Text = DictionaryManager.GetDictionary("sms.reply.booking_change.denied", "sv");
                break;

            case (9999):
                tbMessage.Text = DictionaryManager.GetDictionary("sms.reply.booking.taken", "sv");
                break;

            default:
                // Any other status, such as 10 or 100, shows the technical error text followed by
                // the number.
                tbMessage.Text = DictionaryManager.GetDictionary("sms.reply.booking.tech_error", "sv") + " " + status.ToString();
                break;
        }
    }
}
