/*
 * Local test page that sends the typed text as one SMS to a fixed recipient through
 * SmsManager.Send. It then shows the send response and, after a six-second wait, the status looked
 * up by the response id. Non-local requests are redirected to the start page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using Ixnerix.BusinessLogic.Sms.Telenor;
using Ixnerix.BusinessLogic.Sms;

public partial class sms_testSendSms : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Request.IsLocal)
            Response.Redirect("~/default.aspx");
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        Sms sms = new Sms("IXNERIX", "<SMS_API_USER>", "<SMS_API_PASSWORD>", tbData.Text);
        sms.Recipient.Add("0700000000");

        if (SmsManager.Send(sms))
        {
            tbResponse.Text = sms.Response.Message;
            tbResponse.Text += Environment.NewLine;

            // Blocks the request thread for six seconds before the status query, so the page does
            // not answer during that time.
            Thread.Sleep(6000);
            
        tbResponse.Text += "------------------------------";

            SmsStatusResponse status = SmsManager.GetSendStatus(sms.Response.Id);

            // A null status shows a fixed notice instead of a message.
            if (status != null)
                tbResponse.Text += status.Message;
            else
                tbResponse.Text += "Status not available";
        }
        else
        {
            tbResponse.Text = "no response from server";
        }
    }
}
