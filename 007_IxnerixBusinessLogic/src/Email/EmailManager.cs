/*
 * Sends plain-text mail through one of two SMTP setups chosen by configuration, and also maps the
 * hour of day to a mailbox key. The single-recipient Send looks up the company to set the sender
 * display name and append a footer. It then uses either the relay host with no credentials or,
 * when SendViaGoogle is set, the GmailSmtp settings with a login and SSL flag. The bulk, robot and
 * invoice senders each build their own message and client. A failed SMTP send is logged through
 * DBErrorLog and returns false; true only means SmtpClient.Send returned without an exception.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Web;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using System.IO;

namespace Ixnerix.BusinessLogic.Email
{
    public static class EmailManager
    {
        /// <summary>
        /// One instance is shared by all calls. Only the Google branch of Send uses it, to run an
        /// address with no "@" through TryToDecryptString.
        /// </summary>
        static Common.SimpleAes TwoWay = new Common.SimpleAes();
        /// <summary>
        /// Maps the server's local hour (DateTime.Now) to a key name. The fifth branch tests time
        /// &lt;= 17, so hours 14 through 17 return "mail5" and only hours 18 to 23 reach "mail4".
        /// For example, 17:30 is hour 17 and gives "mail5". Every hour from 0 to 23 matches exactly
        /// one branch, so the result is never null.
        /// </summary>
        public static string EmailCredentialsSelector()
        {
            string cred;

            var time = DateTime.Now.Hour;
            //"is it is midnight to 8 am then use mail3"
            if (time >= 0 && time < 8)
            {
                cred = "mail3";
            }
            //"if it is 8 am to 10 am then use email 1"
            else if (time >= 8 && time < 10)
            {
                cred = "mail1";
            }
            //"if it is 10am to 12 am then use mail two"
            else if (time >= 10 && time < 12)
            {
                cred = "mail2";

            }
            //"if it is 12pm to 2pm use main mail"
            else if (time >= 12 && time < 14)
            {
                cred = "mail";

            }
            //"if it is 2pm to 5pm use mail5"
            else if (time >= 14 && time <= 17)
            {
                cred = "mail5";

            }
            //"if it is between 6pm and midnight use mail four"
            else
            {
                cred = "mail4";

            }
            return cred;
        }

        /// <summary>
        /// Send email with default sender name
        /// </summary>
        public static bool Send(string emailBody, string emailAddress, string subject, string companyId)
        {
            // Both flags are false, so the company footer is added without the current user's
            // name.
            return Send(emailBody, emailAddress, subject, companyId, false, false);
        }


        /// <summary>
        /// Send email with sender name, appends user's info to end of body if [includeUserInfoInFooter] is true
        /// </summary>
        public static bool Send(string emailBody, string emailAddress, string subject, string companyId, bool includeUserInfoInFooter, bool staticFooter = false)
        {
            // The fallback display name is kept when the company is null, is the global system
            // company, or the lookup throws.
            string senderName = "BookingPortal";

            // Any exception from the company lookup, the footer builder or reading the current web
            // user is swallowed here. The body is only changed after the footer has been built, so
            // after a failure the mail goes out with the body unchanged and the fallback name.
            try
            {
                tblCompany company = CompanyManager.Instance.GetCompanyById(companyId);

                // The global system company is treated like no company: there is no footer and the
                // fallback sender name is used.
                if (company != null && company.Name != "__Ixnerix System Global")
                {
                    if (staticFooter)
                    {
                        // The body ends in its own fixed greeting, so no footer is added; the
                        // fixed name is the subject only of a message that has none.
                        if (string.IsNullOrEmpty(subject))
                            subject = senderName;

                    }
                    else
                    {
                        if (includeUserInfoInFooter)
                        {
                            emailBody += Ixnerix.Common.Util.GetMessageFooter(company.Name, Util.RetriveCurrentWebUser().FullName);
                        }
                        else
                        {
                            emailBody += Ixnerix.Common.Util.GetMessageFooter(company.Name, null);
                        }
                    }


                    senderName = company.Name;

                }
            }
            catch
            {
            }
            // A blank or missing SendViaGoogle key selects the relay. Any non-blank value, even
            // "false", selects the Gmail settings.
            if (string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["SendViaGoogle"]))
            {

                // A null or empty address skips sending and falls through to the final return
                // false, with nothing logged.
                if (!string.IsNullOrEmpty(emailAddress))
                {
                    MailMessage msg = new MailMessage();
                    msg.To.Add(emailAddress);
                    msg.From = new MailAddress("noreply@booking-mail.example", senderName, System.Text.Encoding.GetEncoding("utf-8"));
                    msg.Subject = subject;
                    msg.Body = emailBody;

                    // int.Parse runs outside the try, so a missing or non-numeric SmtpRelayPort
                    // setting throws to the caller instead of returning false.
                    SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["SmtpRelayHost"], int.Parse(ConfigurationManager.AppSettings["SmtpRelayPort"]));

                    smtp.UseDefaultCredentials = false;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    try
                    {
                        smtp.Send(msg);
                        return true;
                    }
                    catch (Exception ex)
                    {

                        // The body, address and subject are stored with the error so the failed
                        // message can be found in the log.
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, ex, new object[] { emailBody, emailAddress, subject });
                        return false;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(emailAddress))
                {
                    MailMessage msg = new MailMessage();
                    // Only this branch accepts an address without "@". It is run through
                    // TryToDecryptString before being added, while the relay branch passes the
                    // address to To.Add unchanged.
                    if (!emailAddress.Contains("@"))
                    {

                        emailAddress = TwoWay.TryToDecryptString(emailAddress);

                    }
                    msg.To.Add(emailAddress);
                    msg.From = new MailAddress("noreply@booking-service.example", senderName, System.Text.Encoding.GetEncoding("utf-8"));
                    msg.Subject = subject;
                    msg.Body = emailBody;

                    SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["GmailSmtpHost"], int.Parse(ConfigurationManager.AppSettings["GmailSmtpPort"]));//gmail
                    // Logs in as the same mailbox used for the From address. bool.Parse also runs
                    // outside the try, so a missing or non-boolean GmailSmtpEnableSsl setting
                    // throws to the caller.
                    smtp.Credentials = new NetworkCredential("noreply@booking-service.example", ConfigurationManager.AppSettings["SmtpNoreplyPassword"]);//gmail

                    smtp.EnableSsl = bool.Parse(ConfigurationManager.AppSettings["GmailSmtpEnableSsl"]);
                    try
                    {
                        smtp.Send(msg);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, ex, new object[] { emailBody, emailAddress, subject });
                        return false;
                    }
                }

            }

            return false;
        }


        /// <summary>
        /// Send email to multiple addresses as BCC; "To" field is set to a fixed job request address
        /// </summary>
        public static bool Send(string emailBody, string[] emailAddress, string subject, string companyName)
        {
            // A null array passes this check and is rejected by the next test. Arrays of 99 or
            // more addresses return false at once, with nothing logged.
            if (emailAddress != null && emailAddress.Length > 98)
            {
                //Unable to process more than 98 emails per request
                return false;
            }
            if (emailAddress != null && !string.IsNullOrEmpty(emailBody))
            {
                MailMessage msg = new MailMessage();
                // Recipients go only into Bcc, so none of them sees the others.
                msg.To.Add("jobrequest@booking-service.example");
                foreach (string address in emailAddress)
                {
                    // Null or empty entries are skipped. An array holding only empty entries still
                    // sends, to the fixed To address alone.
                    if (!string.IsNullOrEmpty(address))
                    {
                        msg.Bcc.Add(address);
                    }
                }
                if (msg.To.Count > 0)
                {
                    // companyName is used as given for the display name; this path does no company
                    // lookup and adds no footer.
                    msg.From = new MailAddress("noreply@booking-mail.example", companyName, System.Text.Encoding.GetEncoding("utf-8"));
                    msg.Subject = subject;
                    msg.Body = emailBody;
                    SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["SmtpRelayHost"], int.Parse(ConfigurationManager.AppSettings["SmtpRelayPort"]));
                    smtp.UseDefaultCredentials = false;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    try
                    {
                        smtp.Send(msg);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, ex, new object[] { emailBody, emailAddress, subject });
                        return false;
                    }
                    finally
                    {
                        if (msg != null)
                            msg.Dispose();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Always uses the GmailSmtp settings with the robot mailbox login, whatever SendViaGoogle
        /// says, and sets no sender display name.
        /// </summary>
        public static bool SendMailViaGoogle(string emailBody, string emailAddress, string subject)
        {

            if (!string.IsNullOrEmpty(emailAddress))
            {
                MailMessage msg = new MailMessage();
                msg.To.Add(emailAddress);
                msg.From = new MailAddress("robot@booking-service.example");
                msg.Subject = subject;
                msg.Body = emailBody;

                SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["GmailSmtpHost"], int.Parse(ConfigurationManager.AppSettings["GmailSmtpPort"]));//gmail
                smtp.UseDefaultCredentials = false;
                smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtp.Credentials = new NetworkCredential("robot@booking-service.example", ConfigurationManager.AppSettings["SmtpRobotPassword"]);//gmail

                smtp.EnableSsl = bool.Parse(ConfigurationManager.AppSettings["GmailSmtpEnableSsl"]);
                try
                {
                    smtp.Send(msg);

                    return true;
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, ex, new object[] { emailBody, emailAddress, subject });
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public static bool SendInvoiceMailWithAttachment(string emailBody, string emailAddress, string subject, List<string> filePathList)
        {
            // Util.IsValidEmail gates the whole send, so an invalid address returns false before
            // any message is built.
            if ((Ixnerix.Common.Util.IsValidEmail(emailAddress)))
            {
                MailMessage msg = new MailMessage();
                msg.To.Add(emailAddress);
                msg.From = new MailAddress("faktura@booking-service.example");
                msg.Subject = subject;
                msg.Body = emailBody;
                msg.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                // Every invoice is also sent as Bcc to a fixed internal copy address.
                MailAddress bcc = new MailAddress("kundfaktura@booking-service.example", "BookingPortal");
                msg.Bcc.Add(bcc);

                // Paths that do not exist are skipped silently, so the mail can go out with fewer
                // attachments than listed, or none. A null list throws here, before the try.
                foreach (string filePath in filePathList)
                {
                    if (File.Exists(filePath))
                    {
                        Attachment attachment;
                        attachment = new Attachment(filePath);
                        // The file name is URL-encoded as UTF-8, so "faktura 12.pdf" becomes
                        // "faktura+12.pdf" and non-ASCII letters become %xx byte sequences.
                        attachment.Name = HttpUtility.UrlEncode(attachment.Name, System.Text.Encoding.UTF8);
                        msg.Attachments.Add(attachment);
                    }
                }
                SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["GmailSmtpHost"], int.Parse(ConfigurationManager.AppSettings["GmailSmtpPort"]));//gmail
                smtp.UseDefaultCredentials = false;
                smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtp.Credentials = new NetworkCredential("faktura@booking-service.example", ConfigurationManager.AppSettings["SmtpInvoicePassword"]);//gmail

                smtp.EnableSsl = bool.Parse(ConfigurationManager.AppSettings["GmailSmtpEnableSsl"]);
                try
                {
                    smtp.Send(msg);

                    return true;
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, ex, new object[] { emailBody, emailAddress, subject });
                    return false;
                }
                finally
                {
                    // The attachments are disposed before the message, so the file streams they
                    // opened are closed on both success and failure.
                    if (msg != null)
                    {
                        if (msg.Attachments != null)
                        {
                            msg.Attachments.Dispose();
                        }
                        msg.Dispose();
                    }
                }
            }
            else
            {
                return false;
            }
        }
    }
}
