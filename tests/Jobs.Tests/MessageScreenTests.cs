using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The screens of messages and support: a message written on ~/meddelanden.aspx (its send form calls the send
    /// dialog's page method Ajax/SendMessage.aspx/SendMail) and deleted from the inbox and the sent list (CtrlInbox); the SMS
    /// logs (~/smslogg.aspx CtrlSmsLog, ~/Ajax/taxi/SmsMsgLog.aspx); a question saved on the webb-admin's FAQ page and shown
    /// on ~/hjalp.aspx (ctrlFaq), then deleted.
    /// </summary>
    public class MessageScreenTests
    {
        static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 8);

        static bool SendMail(Browser b, string userId, string subject, string body, string sms) =>
            (bool)b.PageMethod("Ajax/SendMessage.aspx/SendMail", new { recipents = new[] { userId }, replyId = (string)null, subject, body, cbSendSms = sms, cbSendEmail = "" });

        [Fact]
        public void AMessageDeletedLeavesTheListOfTheSideThatDeletedIt()
        {
            var b = Company.LogIn();
            var (userName, userId) = UsersTests.NewEmployee(b, "Greta", "0707000111");
            Assert.Contains("Nytt meddelande", b.Get("meddelanden.aspx").Text);                  // the send form, with its recipients
            string subject = "Möte " + Unique();
            Assert.True(SendMail(b, userId, subject, "Kom kl 10.", ""));
            string id = (string)Db.Row("SELECT pkId FROM tblMsg WHERE fkUserIdTo = @u", ("@u", userId))[0];

            var u = JobTests.LogIn(userName, "Bertil.77").Get("meddelanden.aspx");
            Assert.Contains(subject, u.Text);
            UsersTests.Click(u, "mailDelete:" + id);
            Assert.DoesNotContain(subject, u.Text);
            Assert.DoesNotContain(subject, u.Get("meddelanden.aspx").Text);
            Assert.Contains(subject, b.Get("meddelanden.aspx").Text);                             // still in the sender's sent list

            UsersTests.Click(b, "mailDelete:" + id, ("hfctrlUserSelectUserIds", userId));        // Greta ticked as recipient
            Assert.DoesNotContain(subject, b.Text);
            Assert.DoesNotContain("Det finns ingen personal att välja.", b.Text);                 // the send form keeps its recipients over the postback
            Assert.Matches("class=\"cbUserToAdd\" value=\"" + userId + "\"[^>]* checked=", b.Html);    // and shows her ticked
            Assert.Null(Db.Row("SELECT pkId FROM tblMsg WHERE pkId = @id", ("@id", id)));        // deleted on both sides: gone
        }

        [Fact]
        public void AnSmsSentIsARowOfTheSmsLogs()
        {
            var b = Company.LogIn();
            string phone = "0708" + new Random().Next(100000, 999999), text = "Passet flyttas " + Unique();
            var (_, userId) = UsersTests.NewEmployee(b, "Greta", phone);
            Assert.True(SendMail(b, userId, "Ändrat pass", text, "on"));
            Assert.NotNull(SmsTests.SentSms(phone, text));

            Assert.Contains(phone.Substring(1) + " " + text, b.Get("smslogg.aspx").Text);      // the number as the log stores it
            Assert.Contains("tick.png\" alt=\"SMS skickat korrekt.\"", b.Html);
            string taxiLog = b.Get("Ajax/taxi/SmsMsgLog.aspx").Text;
            Assert.Contains("Till: Greta Berg " + phone + " " + DateTime.Now.ToString("yyyy-MM-dd"), taxiLog);
            Assert.Contains("openSendMsg('" + userId + "')", b.Html);                            // the link to the send dialog
        }

        [Fact]
        public void AReplyWithOnlyTheEmailBoxTickedIsMailed()
        {
            var b = Company.LogIn();
            var (userName, userId) = UsersTests.NewEmployee(b, "Greta", "0707000112");
            string subject = "Svar " + Unique();
            UsersTests.Click(b.Get("meddelanden.aspx"), "mailSend:1", ("hfRecipents", userId), ("tbSubject", subject), ("tbBody", "Kom kl 10."), ("cbSendEmailMsg", "on"));
            string outside = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside", "mail");
            Assert.Contains(Directory.GetFiles(outside, "*.eml").Select(File.ReadAllText), m => m.Contains("X-Envelope-To: " + userName + "@example.se") && m.Contains(subject));
        }

        [Fact]
        public void AQuestionSavedOnTheFaqAdminIsShownOnTheHelpPageAndCanBeDeleted()
        {
            string subject = "Hur byter jag lösenord? " + Unique();
            var admin = SiteAdminTests.SignIn().Get("Admin/FaqAdmin.aspx");
            admin.Post(("tbSubject", subject), ("tb1", "Under Mina inställningar."), ("btnSave", "Spara"));
            var id = Db.Row("SELECT PkId, Body FROM tblFaq WHERE Subject = @s", ("@s", subject));
            Assert.Equal("Under Mina inställningar.", id[1]);
            Assert.Contains(subject + " Under Mina inställningar.", Company.LogIn().Get("hjalp.aspx").Text);

            admin.Get("Admin/FaqAdmin.aspx?key=" + id[0]).Post(("btnDelete", "Ta bort"));
            Assert.Null(Db.Row("SELECT PkId FROM tblFaq WHERE Subject = @s", ("@s", subject)));
            Assert.DoesNotContain(subject, admin.Text);
        }
    }
}
