/*
 * Runs two staff scenarios between an admin and an employee he creates on the personnel page.
 * Employee makes that user and returns his name and id. LogInTo signs him in with the shared
 * password and sets the SelectedSchema cookie. The first test puts a need on the user that holds
 * staff needs, has the employee queue for it and the admin book him, and follows the rows in
 * tblNeedEventQueue and tblEvent. The second follows a request to be let off, from the SMS to the
 * admin through to the grant. SentSms lists the gateway's saved messages, and counting them first
 * means only later messages are searched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;
using static Jobs.Tests.ScheduleTests;

namespace Jobs.Tests
{
    /// <summary>
    /// Staff needs and an employee's requests, between a company admin and an employee he made: a need put on the
    /// schema, the employee queues for it and the admin books him; the employee asks to be let off a shift and the
    /// admin grants it (internal messages and SMS through the stand-in).
    /// </summary>
    public class StaffNeedTests
    {
        /// <summary>
        /// Every employee made here shares this password; ScheduleRuleTests logs in with the same
        /// literal.
        /// </summary>
        const string EmployeePassword = "Anst.lld1";
        /// <summary>
        /// This is the day after the shared Monday, in the yyyy-MM-dd form the page methods and
        /// queries take.
        /// </summary>
        static readonly string Tuesday = DateTime.Parse(Monday).AddDays(1).ToString("yyyy-MM-dd");

        /// <summary>An employee made by the admin on ~/personal.aspx; returns his user name and id.</summary>
        internal static (string userName, string id) Employee(Browser admin, string first, string cellPhone)
        {
            // A random eight-character hex suffix keeps the user name unique across runs, and it
            // also forms the e-mail address.
            string userName = first.ToLower() + "." + Guid.NewGuid().ToString("N").Substring(0, 8);
            // btnAdd opens an empty employee form, which the next post fills and saves at level
            // 100 as an active user.
            admin.Get("personal.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbFirstname", first), ("tbLastname", "Ek"), ("tbUsername", userName), ("tbPassword", EmployeePassword),
                ("tbEmail", userName + "@example.se"), ("tbCellPhone", cellPhone), ("tbPersonalNumber", "900101"), ("tbPersonalNumber2", "1234"),
                ("ddlLevel", "100"), ("rbUserActive", "rbUserActive"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            // The id is read back by the unique user name.
            return (userName, Id("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", userName)));
        }

        static Browser LogInTo(string schemaId, string userName)
        {
            var b = JobTests.LogIn(userName, EmployeePassword);
            b.SetCookie("SelectedSchema", schemaId);
            return b;
        }

        [Fact]
        public void EmployeeQueuesForANeedAndTheAdminBooksHim()
        {
            var (b, companyId, adminId) = Admin();
            var (evaUser, eva) = Employee(b, "Eva", "0709876543");
            string schemaId = NewSchema(b, companyId, "Lager", adminId, queueUserIds: eva);
            b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { eva, adminId } });
            var week = (Dictionary<string, object>)b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });
            // The week's answer names the user that carries staff needs, and a need is an event
            // created on that user.
            string needsUser = (string)((Dictionary<string, object>)week["staffNeedUserDynamic"])["id"];

            // The "ok_" prefix of the answer is cut off to leave the need's event id.
            string needId = ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(needsUser, Tuesday, "10:00", "14:00", "Inventering") })).Substring(3);
            // The need's event type is what the queue row and the booking are keyed on below.
            string typeId = Id("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @id AND fkUserId = @u", ("@id", needId), ("@u", needsUser));

            var e = LogInTo(schemaId, evaUser);
            var queued = (Dictionary<string, object>)e.PageMethod(Proxy + "StaffNeedsQueueUser", new { currentUser = eva, eventId = needId });
            // ret 0 means the employee was queued, and the queue row then holds the need with
            // booked false.
            Assert.Equal(0, queued["ret"]);
            Assert.Equal(new object[] { needId, false }, Db.Row("SELECT fkEventId, booked FROM tblNeedEventQueue WHERE fkUserId = @u AND fkEventTypeId = @t", ("@u", eva), ("@t", typeId)));

            // The admin's queue view for that day and need must list the queued employee.
            Assert.Contains("Eva Ek", b.Get("Ajax/V2/NeedEventQueue.aspx?d=" + Tuesday + "&eid=" + needId + "&etid=" + typeId + "&dc=0").Text);
            var booked = (Dictionary<string, object>)b.PageMethod(Proxy + "StaffNeedsQueueBookUser", new { userToBook = eva, eventTypeId = typeId, eventDate = Tuesday, eventId = needId });

            Assert.Equal("Användare bokad", booked["message"]);
            // The booked shift is found through its link back to the need, since the answer does
            // not carry its id.
            var shift = Db.Row("SELECT pkId, dateStart, fkEventTypeId, fkSchemaId FROM tblEvent WHERE fkUserId = @u AND fkOriginalNeedEventId = @n", ("@u", eva), ("@n", needId));
            // Skip(1) leaves out pkId, so the check covers the shift's date, type and schema.
            Assert.Equal(new object[] { DateTime.Parse(Tuesday), typeId, schemaId }, shift.Skip(1).ToArray());
            // The queue row now records the booking, the admin as booker and the new shift's id.
            Assert.Equal(new object[] { true, adminId, shift[0] }, Db.Row("SELECT booked, fkBookerId, fkBookedEventId FROM tblNeedEventQueue WHERE fkUserId = @u", ("@u", eva)));
            // The employee's own week must include the booked shift, matched on its id in the
            // JSON.
            Assert.Contains("\"id\":\"" + shift[0] + "\"", Json(e.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId = eva, startdate = Monday, enddate = DateTime.Parse(Monday).AddDays(6).ToString("yyyy-MM-dd") })));
        }

        [Fact]
        public void EmployeeAsksToBeLetOffAShiftAndTheAdminGrantsIt()
        {
            var (b, companyId, adminId) = Admin();
            // The admin's cell phone is used to pick out the SMS sent to him.
            string adminPhone = (string)Db.Row("SELECT cellPhone FROM tblUsersExtended WHERE fkUserId = @u", ("@u", adminId))[0];
            var (evaUser, eva) = Employee(b, "Eva", "0709876543");
            string schemaId = NewSchema(b, companyId, "Kassa", adminId);
            b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { eva, adminId } });
            b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });
            string shiftId = ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(eva, Tuesday, "16:00", "22:00", "Kväll") })).Substring(3);
            // Messages are counted before the request, so only newer ones are searched below.
            int smsBefore = SentSms().Count;

            var e = LogInTo(schemaId, evaUser);
            Assert.Equal("ok", e.PageMethod(Proxy + "SendUserChangeRequest", new { eventId = shiftId, msgBody = "Tandläkare" }));

            // The match uses the number without its first digit, and Single fails unless exactly
            // one new message holds it.
            var toAdmin = SentSms().Skip(smsBefore).Single(s => s.Contains(adminPhone.Substring(1)));
            Assert.Contains("Eva Ek vill avboka ett pass", toAdmin);
            // The code is taken from the reply instructions in the SMS, and it then finds the
            // admin's internal message by requestMapId.
            string code = Regex.Match(toAdmin, "Godkänn svara \"(\\w+) ja\"").Groups[1].Value;
            var mail = Db.Row("SELECT Subject, fkUserIdFrom FROM tblMsg WHERE fkUserIdTo = @a AND requestMapId = @c", ("@a", adminId), ("@c", code));
            Assert.Equal(new object[] { "Begäran om ledighet", eva }, mail);

            // allow = "0" grants the request here; with "1", as in ScheduleRuleTests, the shift
            // stays.
            string answer = (string)b.PageMethod("Ajax/ManageTimeOffRequest.aspx/AllowTimeOffByRequest", new { rCode = code, allow = "0" });

            Assert.Contains("color:green", answer);
            // Granting the request deletes the employee's shift.
            Assert.Null(Db.Row("SELECT pkId FROM tblEvent WHERE pkId = @id AND fkUserId = @u", ("@id", shiftId), ("@u", eva)));
            Assert.NotNull(Db.Row("SELECT pkId FROM tblMsg WHERE fkUserIdTo = @u AND Body LIKE '%är nu godkänd%'", ("@u", eva)));
            // The employee's SMS is matched on the number given to Employee without its leading 0.
            Assert.Contains(SentSms().Skip(smsBefore), s => s.Contains("709876543") && s.Contains("är nu godkänd"));
        }

        /// <summary>The SMS the gateway stand-in received, oldest first (./start.sh keeps them under $IXNERIX_RUN/outside/sms/sent).</summary>
        static List<string> SentSms()
        {
            // A missing directory makes Directory.GetFiles throw.
            string dir = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside", "sms", "sent");
            // File names are numbers, sorted as integers so that 10 comes after 9; a name that is
            // not an integer makes int.Parse throw. Each file is read as ISO-8859-1.
            return Directory.GetFiles(dir, "*.xml").OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f)))
                .Select(f => File.ReadAllText(f, Encoding.GetEncoding("ISO-8859-1"))).ToList();
        }
    }
}
