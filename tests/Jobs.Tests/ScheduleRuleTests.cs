/*
 * Tests schedule rules through the page methods at ScheduleTests.Proxy, using that class's Admin,
 * NewSchema, Shift, Id and Monday, which the static import brings in unqualified. Each test starts
 * from Admin(), makes a schema, puts users on it and loads the week with GetEventsFromDate before
 * any event is made. Outcomes are checked both in the page method answers and in the rows of
 * tblEvent, tblEventType and tblMsg.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static Jobs.Tests.ScheduleTests;

namespace Jobs.Tests
{
    /// <summary>The rules the schedule jobs rest on, through the same page methods: what is refused, and a request that is denied.</summary>
    public class ScheduleRuleTests
    {
        /// <summary>
        /// These are the weekdays after the shared Monday, as yyyy-MM-dd strings; DateTime.Parse
        /// reads Monday in that form.
        /// </summary>
        static readonly string Tuesday = DateTime.Parse(Monday).AddDays(1).ToString("yyyy-MM-dd"), Wednesday = DateTime.Parse(Monday).AddDays(2).ToString("yyyy-MM-dd");

        /// <summary>
        /// Counts a user's events that start on a date, passed as a DateTime at midnight of that
        /// day.
        /// </summary>
        static int ShiftsOn(string userId, string date) =>
            Convert.ToInt32(Db.Row("SELECT COUNT(*) FROM tblEvent WHERE fkUserId = @u AND dateStart = @d", ("@u", userId), ("@d", DateTime.Parse(date)))[0]);

        [Fact]
        public void DoubleBookingsAndABreakOutsideTheShiftAreRefused()
        {
            var (b, companyId, adminId) = Admin();
            // The first level-100 user by user name is taken as the employee, so the company must
            // already hold one.
            string anna = Id("SELECT pkId FROM tblUsers WHERE fkCompanyId = @c AND UserLevel = 100 ORDER BY UserName", ("@c", companyId));
            NewSchema(b, companyId, "Café", adminId);
            b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { anna, adminId } });
            b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });
            Assert.StartsWith("ok_", (string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(anna, Tuesday, "08:00", "17:00", "Dag") }));
            // A successful create answers "ok_" followed by the event id, and Substring(3) cuts
            // off those three characters.
            string late = ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(anna, Wednesday, "12:00", "20:00", "Sen") })).Substring(3);

            // A second Tuesday shift from 12:00 overlaps the 08:00 to 17:00 one, so the answer
            // must not start with ok.
            Assert.DoesNotMatch("^ok", (string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(anna, Tuesday, "12:00", "20:00", "Sen") }));
            // Moving Wednesday's late shift onto Tuesday with doubleBookCheck set is refused as
            // well. The counts below show that neither attempt added or moved a row.
            Assert.NotEqual("ok", b.PageMethod(Proxy + "MoveEvent", new { date = Tuesday, eventId = late, userId = anna, isStaffNeeds = false, isWorkRequest = false, doubleBookCheck = true }));
            Assert.Equal(1, ShiftsOn(anna, Tuesday));
            Assert.Equal(1, ShiftsOn(anna, Wednesday));

            // The template has no user. Its 30-minute break starts at 18:00, after the end of the
            // 07:00 to 16:00 span, which brings the placement message.
            var template = Shift("", Monday, "07:00", "16:00", "Rastfel");
            template["saveAsTemplate"] = "on";
            template["breakInMin"] = 30;
            template["breakStart"] = "18:00";
            Assert.Equal("Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.", b.PageMethod(Proxy + "CreateEventTypeFromWeb", new { eventInfo = template }));
            // The refused template leaves no event type of that name in the company.
            Assert.Null(Db.Row("SELECT pkId FROM tblEventType WHERE Name = 'Rastfel' AND fkCompanyId = @c", ("@c", companyId)));
        }

        [Fact]
        public void ADeniedRequestToBeLetOffKeepsTheShiftAndTellsTheEmployee()
        {
            var (b, companyId, adminId) = Admin();
            var (evaUser, eva) = StaffNeedTests.Employee(b, "Eva", "0709876543");
            string schemaId = NewSchema(b, companyId, "Bar", adminId);
            b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { eva, adminId } });
            b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });
            string shiftId = ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(eva, Tuesday, "16:00", "22:00", "Kväll") })).Substring(3);
            var e = JobTests.LogIn(evaUser, "Anst.lld1");
            e.SetCookie("SelectedSchema", schemaId);
            // The request names only the event; the schema comes from the SelectedSchema cookie,
            // and an empty message body is accepted.
            Assert.Equal("ok", e.PageMethod(Proxy + "SendUserChangeRequest", new { eventId = shiftId, msgBody = "" }));
            // The request code is read from the message sent to the admin and passed on as rCode.
            string code = Id("SELECT requestMapId FROM tblMsg WHERE fkUserIdTo = @a AND fkUserIdFrom = @u", ("@a", adminId), ("@u", eva));

            // Here allow = "1" denies the request and the shift stays. StaffNeedTests sends "0",
            // which grants it and deletes the shift.
            string answer = (string)b.PageMethod("Ajax/ManageTimeOffRequest.aspx/AllowTimeOffByRequest", new { rCode = code, allow = "1" });

            Assert.Contains("color:green", answer);
            Assert.Equal(1, ShiftsOn(eva, Tuesday));
            Assert.NotNull(Db.Row("SELECT pkId FROM tblMsg WHERE fkUserIdTo = @u AND Body LIKE '%är nekad%'", ("@u", eva)));
            // Once handled, the request message's subject ends in "(behandlad)".
            Assert.Equal("Begäran om ledighet (behandlad)", Db.Row("SELECT Subject FROM tblMsg WHERE requestMapId = @c", ("@c", code))[0]);
        }
    }
}
