/*
 * Sends SMS messages and checks their delivery status by POSTing to gateway URLs read from the
 * application settings. Send posts the message's byte form to the send URL and stores the parsed
 * reply on the message. GetSendStatus fills an embedded XML template with the message id, posts it
 * to the status URL and parses the reply. Both methods log any exception's message and report
 * failure as false or null instead of rethrowing.
 */
using System;
using System.Net;
using System.Text;
using Ixnerix.BusinessLogic.Sms.Telenor;

namespace Ixnerix.BusinessLogic.Sms
{
    public class SmsManager
    {
        public static bool Send(Telenor.Sms sms)
        {
            string url = System.Configuration.ConfigurationManager.AppSettings["SmsGatewaySendUrl"];
            bool retval = false;

            // A message with no recipients is never posted, so Send returns false without
            // contacting the gateway.
            if (sms.Recipient.Count > 0)
            {
                using (WebClient client = new WebClient())
                {
                    try
                    {
                        byte[] response;
                        response = client.UploadData(url, "POST", sms.toByteArray());
                        if (response != null)
                        {
                            // retval becomes true before the reply is parsed, so if ParseResponse
                            // throws, the exception is logged and Send still returns true.
                            retval = true;
                            sms.Response = SmsSendResponse.ParseResponse(response);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLogManager.Instance.Log("#ERR Ixnerix.BusinessLogic.Sms.SmsManager.Send: +", ex.Message);
                    }
                }
            }
            return retval;
        }

        public static SmsStatusResponse GetSendStatus(string smsId)
        {
            SmsStatusResponse responseObj = null;
            string url = System.Configuration.ConfigurationManager.AppSettings["SmsGatewayStatusUrl"];

            string req = Util.GetTextTemplate("Ixnerix.BusinessLogic.Sms.Telenor.Xml.SmsStatus.xml");
            // Every "$Id$" placeholder in the template is replaced by the given id before the
            // request is sent.
            req = req.Replace("$Id$", smsId);

            using (WebClient client = new WebClient())
            {
                try
                {
                    // The request body is encoded as ISO-8859-1 bytes, unlike Send, which takes
                    // its bytes from toByteArray.
                    byte[] response = client.UploadData(url, "POST", Encoding.GetEncoding("iso-8859-1").GetBytes(req));
                    if (response != null)
                    {
                        responseObj = SmsStatusResponse.ParseResponse(response);
                    }

                }
                catch (Exception ex)
                {
                    ErrorLogManager.Instance.Log("#ERR Ixnerix.BusinessLogic.Sms.SmsManager.GetSendStatus: +", ex.Message);
                }
            }

            // Stays null when the upload throws or the response is null.
            return responseObj;
        }

    }
}
