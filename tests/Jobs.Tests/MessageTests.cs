using System;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Internal messages: the admin sends one from the message dialog (~/Ajax/SendMessage.aspx, page method SendMail,
    /// 007/011 MessageManager), the employee finds it in his inbox (~/meddelanden.aspx, CtrlInbox) and opens it.
    /// </summary>
    public class MessageTests
    {
        [Fact]
        public void AdminSendsAMessageTheEmployeeReadsInHisInbox()
        {
            var (b, _, adminId) = ScheduleTests.Admin();
            var (userName, userId) = UsersTests.NewEmployee(b, "Bertil", "0707654321");
            Assert.Contains("Bertil Berg", b.Get("Ajax/SendMessage.aspx").Text);       // a recipient to choose

            Assert.Equal(true, b.PageMethod("Ajax/SendMessage.aspx/SendMail", new { recipents = new[] { userId }, replyId = (string)null,
                subject = "Möte i morgon", body = "Kom till mötet kl 10.", cbSendSms = "", cbSendEmail = "" }));

            var mail = Db.Row("SELECT pkId, IsRead FROM tblMsg WHERE fkUserIdTo = @to AND fkUserIdFrom = @from", ("@to", userId), ("@from", adminId));
            Assert.Equal(false, mail[1]);
            var u = JobTests.LogIn(userName, "Bertil.77").Get("meddelanden.aspx");
            Assert.Contains("Möte i morgon", u.Text);
            Assert.Contains("AdminFörnamn AdminEfternamn", u.Text);
            Assert.DoesNotContain("Kom till mötet kl 10.", u.Text);

            UsersTests.Click(u, "mailClickInbox:" + mail[0]);

            Assert.Contains("Kom till mötet kl 10.", u.Text);
            Assert.Equal(true, Db.Row("SELECT IsRead FROM tblMsg WHERE pkId = @id", ("@id", mail[0]))[0]);
        }
    }
}
