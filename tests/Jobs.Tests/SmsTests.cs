using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// SMS: the admin's message to an employee sent as SMS (SendMail with "Skicka som sms") reaches the SMS gateway
    /// stand-in; an employee's request to cancel a shift goes as SMS to the schema owner, whose reply "&lt;code&gt; ja|nej"
    /// comes in through the gateway (~/sms/in.aspx) and accepts (shift deleted) or denies (shift kept) the request.
    /// </summary>
    public class SmsTests
    {
        static readonly string outside = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside");

        /// <summary>The text of the SMS the gateway stand-in received for the number that holds the given text.</summary>
        internal static string SentSms(string number, string holds)
        {
            for (int i = 0; i < 20; i++)
            {
                var found = Directory.GetFiles(Path.Combine(outside, "sms", "sent"), "*.xml")
                    .Select(f => File.ReadAllText(f, Encoding.GetEncoding("ISO-8859-1")))
                    .FirstOrDefault(x => x.Contains("<to_msisdn>" + number + "</to_msisdn>") && x.Contains(holds));
                if (found != null)
                    return found;
                System.Threading.Thread.Sleep(500);
            }
            return null;
        }

        static void Reply(string from, string text)
        {
            using (var web = new WebClient())
                web.DownloadString("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("IXNERIX_SMS_PORT") ?? "9081") + "/receive?from=" + Uri.EscapeDataString(from) + "&text=" + Uri.EscapeDataString(text));
        }

        [Fact]
        public void AdminSendsAnSmsToAnEmployee()
        {
            var (b, _, _) = ScheduleTests.Admin();
            string phone = "0708" + new Random().Next(100000, 999999);
            var (_, userId) = UsersTests.NewEmployee(b, "Bertil", phone);
            string text = "Passet i morgon börjar 08:00 " + Guid.NewGuid().ToString("N").Substring(0, 6);

            Assert.Equal(true, b.PageMethod("Ajax/SendMessage.aspx/SendMail", new { recipents = new[] { userId }, replyId = (string)null,
                subject = "Ändrat pass", body = text, cbSendSms = "on", cbSendEmail = "" }));

            string sms = SentSms(phone, text);
            Assert.NotNull(sms);
            Assert.Contains("<customer_id>ixnerix</customer_id>", sms);
            Assert.Contains("<message><![CDATA[" + text, sms);
            Assert.Contains("AdminFörnamn AdminEfternamn", sms);                 // the sender's footer
        }

        /// <summary>An employee's shift on a schema the admin owns; the employee asks to cancel it. Returns the event, the request code and the employee's phone.</summary>
        static (string eventId, string code, string phone) CancelRequest()
        {
            var (b, companyId, adminId) = ScheduleTests.Admin();
            string phone = "0709" + new Random().Next(100000, 999999);
            var (userName, userId) = UsersTests.NewEmployee(b, "Bertil", phone);
            string schemaId = ScheduleTests.NewSchema(b, companyId, "Kassa", adminId);
            Assert.True((bool)b.PageMethod(ScheduleTests.Proxy + "SetUsersOnSchema", new { newUsers = new[] { userId, adminId } }));
            string created = (string)b.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent", new { eventInfo = ScheduleTests.Shift(userId, ScheduleTests.Monday, "08:00", "17:00", "Dag") });
            Assert.StartsWith("ok_", created);
            b.PageMethod(ScheduleTests.Proxy + "GetEventsFromDate", new { startdate = ScheduleTests.Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });

            var u = JobTests.LogIn(userName, "Bertil.77");
            u.SetCookie("SelectedSchema", schemaId);
            string eventId = created.Substring(3);
            Assert.Equal("ok", u.PageMethod(ScheduleTests.Proxy + "SendUserChangeRequest", new { eventId, msgBody = "Sjuk" }));

            string code = (string)Db.Row("SELECT requestCode FROM tblRequestEventMapping WHERE fkEventId = @e", ("@e", eventId))[0];
            Assert.NotNull(SentSms("0701234567", "Godkänn svara \"" + code + " ja\". Neka svara \"" + code + " nej\"."));   // to the schema owner
            return (eventId, code, phone);
        }

        [Fact]
        public void SchemaOwnerAcceptsAShiftCancellationBySmsReply()
        {
            var (eventId, code, phone) = CancelRequest();

            Reply("+46701234567", code + " ja");

            Assert.NotNull(SentSms(phone, "är nu godkänd"));
            Assert.Null(Db.Row("SELECT pkId FROM tblRequestEventMapping WHERE requestCode = @c", ("@c", code)));
            Assert.Null(Db.Row("SELECT pkId FROM tblEvent WHERE pkId = @e", ("@e", eventId)));
        }

        [Fact]
        public void AReplyWithAnUnknownCodeIsAnsweredThatTheCodeIsMissing()
        {
            string from = "+46705" + new Random().Next(100000, 999999), code = "Q" + new Random().Next(10000, 99999);

            Reply(from, code + " ja");

            Assert.NotNull(SentSms(from, "Koden i ditt svar \"" + code.ToLower() + " ja\" finns inte."));     // the dictionary's text, the reply as sms/in.aspx read it
        }

        [Fact]
        public void SchemaOwnerDeniesAShiftCancellationBySmsReply()
        {
            var (eventId, code, phone) = CancelRequest();

            Reply("0701234567", code + " nej");

            Assert.NotNull(SentSms(phone, "är tyvärr nekad"));
            Assert.Null(Db.Row("SELECT pkId FROM tblRequestEventMapping WHERE requestCode = @c", ("@c", code)));
            Assert.NotNull(Db.Row("SELECT pkId FROM tblEvent WHERE pkId = @e", ("@e", eventId)));
        }
    }
}
