/*
 * Handles an SMS posted in the request body. SmsIncoming.ParseResponse parses it, and the text is
 * URL-decoded and lower-cased. Stop words end processing. Otherwise the "ixnerix " text is
 * removed, and the rest goes with the sender number to MessageManager.HandleIncomingSmsCode. The
 * returned status chooses the action: most codes send a reply SMS to the sender, while 100 and 200
 * forward the message to schema owners. rId then takes the header's mobilectrl_id, and DataBind
 * exposes it to the markup.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Sms;
using Ixnerix.BusinessLogic.Sms.Telenor;

public partial class sms_in : System.Web.UI.Page
{
    /// <summary>
    /// Stays "-1" when the body does not parse.
    /// </summary>
    public string rId = "-1";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.InputStream != null)
        {
            SmsIncoming sms = SmsIncoming.ParseResponse(Request.InputStream);
            if (sms != null)
            {
                string receivedMessage = sms.payload.sms.message;

                if (!string.IsNullOrEmpty(receivedMessage))
                {
                    MessageManager m = MessageManager.Instance;
                    // The text is decoded with code page 1252, so "+" becomes a space and "%E4"
                    // becomes "ä".
                    Encoding encoding = System.Text.Encoding.GetEncoding(1252);
                    receivedMessage = System.Web.HttpUtility.UrlDecode(receivedMessage, encoding).ToLower();
                    // The check runs after lower-casing, so "STOP" and "Stopp" also match.
                    // Returning here sends no reply and skips both the rId assignment and
                    // DataBind.
                    if (receivedMessage == "stop" || receivedMessage == "stopp")
                        return;

                    // Replace removes every occurrence, not only a leading one. "ixnerix 1234"
                    // becomes "1234".
                    string message = receivedMessage.Replace("ixnerix ", "");
                    string fromNumber = sms.payload.sms.from_msisdn;


                    string p1 = "";
                    string p2 = "";
                    string replyMsg = "";
                    int status = m.HandleIncomingSmsCode(message, fromNumber, out p1, out p2, out replyMsg);

                    switch (status)
                    {
                        case (0):
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.booking.ok", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;
                        case (-1):
                            // The dictionary text is used as a format string. Its {0} receives the
                            // full decoded message, including any removed "ixnerix " text.
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", String.Format(DictionaryManager.GetDictionary("sms.reply.booking.error.codenotfound", "sv"), receivedMessage), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;
                        case (1):
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", "Koden du svarat med verkar inte ha skickats till dig. Kontrollera att du svarat med rätt kod.", MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;
                        case (-100):
                            // For -100 the handler supplies the reply text itself through
                            // replyMsg.
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", replyMsg, MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;

                        case (70001): // Booking cancelled
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.booking_cancel.ok", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;                        
                        case (70002): // Booking cancel denied
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.booking_change.denied", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;

                        case (10):
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.bookingQueue.ok", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;
                        case (11):
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.bookingQueue.inQueue", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;
                        case (12):
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.bookingQueue.booked", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;

                        case (9999):
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.booking.taken", "sv"), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;

                        case (100):
                            // Codes 100 and 200 send no SMS back to the sender. p1, replyMsg and
                            // the sender number are forwarded to the schema owners instead.
                            m.SendSmsAsMsgToTaxiSchemaOwners(p1, replyMsg ,fromNumber);
                            break;

                        case (200):
                            m.SendSmsAsMsgToTaxiSchemaOwnersFromObject(p1, replyMsg, fromNumber);
                            break;

                        default:
                            // An unknown status replies with the technical error text followed by
                            // " Kod: " and the number, for example " Kod: 42".
                            m.SendMessage(m.GenerateMessageObjectForSending(fromNumber, "", DictionaryManager.GetDictionary("sms.reply.booking.tech_error", "sv") + " Kod: " + status.ToString(), MessageManager.MessageTypesId.SMS, p1, p2), false, true);
                            break;
                    }
                }
                // rId is set whenever parsing succeeded, even if the message was empty.
                rId = sms.header.mobilectrl_id;
            }
        }

        DataBind();
    }
}
