/*
 * Exercises the rules held in the database through the data-access and business-logic managers
 * that call them. Most tests build their own rows with a new Seed, call the managers in a set
 * order, and then check what the managers return or what the tables now hold. Together they cover
 * the staff-need queue, flex and overtime balances, the Easter rule mapping, the stamp clock's
 * break toggle, competences needed by future events, moving and swapping events, and request
 * codes. Every test is in the "database" collection, so xUnit does not run them in parallel with
 * the other tests of that collection.
 */
using System;
using System.Linq;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.Database.Tests
{
    /// <summary>The rules the stored functions carry, through their callers in 010 and 007.</summary>
    [Collection("database")]
    public class RuleTests
    {
        /// <summary>
        /// xUnit injects the collection's fixture. The constructor only calls the static
        /// LoadConfig, and it runs before every test because xUnit makes a new instance per test.
        /// </summary>
        public RuleTests(DatabaseFixture db) { DatabaseFixture.LoadConfig(); }

        [Fact]
        public void StaffNeedQueueIsJoinedLeftAndBooked()
        {
            // A fresh Seed gives this test its own users, event type and schema, so the queue
            // lists below hold only the requests made here.
            var s = new Seed();
            // The queue is later listed by event type and day rather than by the need's id, so
            // this day is what ties the calls together.
            var day = DateTime.Today.AddDays(10);
            var need = s.AddEvent(s.NeedsUser, day.AddHours(8), day.AddHours(16));
            var events = EventDB.Instance;
            // The order of the two requests matters: the list below is expected in request order,
            // first user then second.
            Assert.True(events.NeedEventQueueUserRequest(s.EventTypeId, s.Anna, day.AddHours(8), s.NeedsUser, s.SchemaId));
            Assert.True(events.NeedEventQueueUserRequest(s.EventTypeId, s.Bo, day.AddHours(8), s.NeedsUser, s.SchemaId));
            Assert.Equal(new[] { s.Anna, s.Bo }, events.NeedEventListQueues(s.EventTypeId, day, s.SchemaId).Select(q => q.fkUserId));

            // The fourth argument links the second user's new event to the need before the queue
            // entry is booked onto it.
            var booked = s.AddEvent(s.Bo, day.AddHours(8), day.AddHours(16), need);
            // NeedEventQueueBookUser is handed the need, the first and second users, and the
            // booked event.
            Assert.True(events.NeedEventQueueBookUser(need, s.Anna, s.Bo, booked));
            var schemas = Ixnerix.BusinessLogic.SchemaManager.Instance;
            // The status is read back per user: the booked second user gives "2" and the first
            // user, still queued, gives "1".
            Assert.Equal("2", schemas.GetBookingStatus(s.EventTypeId, day, s.Bo, s.SchemaId));
            Assert.Equal("1", schemas.GetBookingStatus(s.EventTypeId, day, s.Anna, s.SchemaId));

            // The cancel goes by user, event type and day, not by the need, and afterwards the
            // first user's status reads "0".
            Assert.True(events.NeedEventQueueUserRequestCancel(s.Anna, s.EventTypeId, day));
            Assert.Equal("0", schemas.GetBookingStatus(s.EventTypeId, day, s.Anna, s.SchemaId));
            // Deleting the need's queue removes every remaining entry, so the day's list comes
            // back empty.
            Assert.True(events.DeleteEventQueue(need));
            Assert.Empty(events.NeedEventListQueues(s.EventTypeId, day, s.SchemaId));
        }

        [Fact]
        public void StaffNeedQueueMovesToAnotherNeed()
        {
            var s = new Seed();
            var day = DateTime.Today.AddDays(11);
            var need = s.AddEvent(s.NeedsUser, day.AddHours(8), day.AddHours(16));
            // The second need is on the following day, so a listing for that day only shows what
            // MoveQueueToEvent carried over.
            var next = s.AddEvent(s.NeedsUser, day.AddDays(1).AddHours(8), day.AddDays(1).AddHours(16));
            var events = EventDB.Instance;
            Assert.True(events.NeedEventQueueUserRequest(s.EventTypeId, s.Anna, day.AddHours(8), s.NeedsUser, s.SchemaId));

            Assert.True(events.MoveQueueToEvent(need, next));
            // The request made against the first need is now listed under the next day's need.
            Assert.Equal(new[] { s.Anna }, events.NeedEventListQueues(s.EventTypeId, day.AddDays(1), s.SchemaId).Select(q => q.fkUserId));
        }

        [Fact]
        public void FlexAndOvertimeSaldoAddUpChanges()
        {
            var s = new Seed();
            var ev = s.AddEvent(s.Anna, DateTime.Today.AddHours(8), DateTime.Today.AddHours(17));
            var users = UserManager.Instance;
            // UpdateFlexUsers is checked directly through the entities below: only the first user
            // of the company has HasFlex set.
            Assert.True(users.UpdateFlexUsers(s.Anna, s.CompanyId));
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                Assert.Equal(new[] { s.Anna }, db.tblUsers.Where(u => u.tblCompany.pkId == s.CompanyId && u.HasFlex).Select(u => u.pkId).ToList());
            // Worked balance: +45 from this call, then −15 from the next one (which has no event
            // id), gives the 30 asserted below.
            users.CreateOrUpdateFlexTime(s.Anna, ev, 45, DateTime.Now, s.Anna, (int)Constants.FlexTimeTrigger.StämplatUt);
            users.CreateOrUpdateFlexTime(s.Anna, "", -15, DateTime.Now, s.Anna, (int)Constants.FlexTimeTrigger.Ändrat);
            // Single shows that both changes land in one flex row for the user, while the history
            // keeps one row per change.
            var flex = users.ListFlexTimes().Single(f => f.fkUserId == s.Anna);
            Assert.Equal(30, flex.flexSaldo);
            Assert.Equal(2, users.ListFlexTimeHistoryByFlexId(flex.pkId).Count);

            // Overtime follows the same sum: +60 then −20 gives 40.
            Assert.True(users.CreateOrUpdateOvertime(s.Anna, ev, 60, s.Anna, (int)Constants.OvertimeTrigger.ÖvertidKomptid));
            Assert.True(users.CreateOrUpdateOvertime(s.Anna, ev, -20, s.Anna, (int)Constants.OvertimeTrigger.Kompledighet));
            Assert.Equal(40, users.RetrieveOvertimeByUserId(s.Anna, 0).saldo);
            // Returning the absence adds the 20 back, giving 60. Deleting by the event id then
            // brings the balance to 0, and the delete call itself returns 0.
            Assert.True(users.RemoveAbsenceAndReturnOvertime(ev, s.Anna, s.Anna, DateTime.Now));
            Assert.Equal(60, users.RetrieveOvertimeByUserId(s.Anna, 0).saldo);
            Assert.Equal(0, users.DeleteOvertimeByEventId(ev, s.Anna, s.Anna));
            Assert.Equal(0, users.RetrieveOvertimeByUserId(s.Anna, 0).saldo);
            // Skip(1) drops the leading 0, leaving the changes 60, −20, 20, −60 in history-id
            // order, whose running sums are 60, 40, 60, 0.
            Assert.Equal(new[] { 0, 60, -20, 20, -60 }.Skip(1), users.ListOvertimeByCompanyId(s.CompanyId, 0).OrderBy(o => o.overtimeHistoryPkId).Select(o => o.overtimeHistorySaldo));
        }

        [Fact]
        public void AnAbsencesEarlierKomptidIsFoundBehindFiftyNewerEntries()
        {
            var s = new Seed();
            var ev = s.AddEvent(s.Anna, DateTime.Today.AddHours(8), DateTime.Today.AddHours(17));
            var users = UserManager.Instance;
            // The −60 is recorded against the event; the fifty +10 entries of the second user,
            // written after it, are newer rows.
            Assert.True(users.CreateOrUpdateOvertime(s.Anna, ev, -60, s.Anna, (int)Constants.OvertimeTrigger.Kompledighet));
            for (int i = 0; i < 50; i++)
                Assert.True(users.CreateOrUpdateOvertime(s.Bo, "", 10, s.Bo, (int)Constants.OvertimeTrigger.Ändrat));

            // ReturnOvertimeToUser is private and static, so it is reached through reflection.
            var returned = typeof(Ixnerix.BusinessLogic.SchemaManager).GetMethod("ReturnOvertimeToUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Type.Missing makes reflection use the default of the optional last parameter. The
            // −60 must be found even though fifty newer history rows come after it.
            Assert.Equal(-60, returned.Invoke(null, new object[] { s.Anna, ev, s.CompanyId, Type.Missing }));
        }

        [Fact]
        public void EasterHolidaysAreMappedToTheBigHolidayRules()
        {
            var s = new Seed();
            // One fresh Guid per rule; only the count of the name array is used.
            var rules = new[] { "OB A", "OB B", "OB C", "OB D" }.Select(n => Guid.NewGuid().ToString()).ToArray();
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var company = db.tblCompany.First(c => c.pkId == s.CompanyId);
                for (int i = 0; i < 4; i++)
                    db.AddTotblRules(new tblRules { pkId = rules[i], Name = "OB " + "ABCD"[i], DateValidFrom = DateTime.Today, DateValidTo = DateTime.Today.AddYears(1), tblCompany = company });
                db.SaveChanges();
            }
            // The four rule ids are passed in A to D order, together with the company and the date
            // of the first holiday.
            HolidaysDB.Instance.CreateHolidaysAndRuleMappingForPask(rules[0], rules[1], rules[2], rules[3], s.CompanyId, new DateTime(2030, 4, 18));
            var mapped = HolidaysDB.Instance.AdmListAllHolidaysMapping(s.CompanyId);
            // Twenty rows for five holiday names and four rules.
            Assert.Equal(20, mapped.Count);
            Assert.Equal(new[] { "Skärtorsdag", "Långfredag", "Påskafton", "Påskdagen", "Annandag påsk" }, mapped.Select(m => m.name).Distinct());
            // The first row starts at 18:00 on the given date and the last row ends at 07:00 five
            // days later, so the list's order is part of the check.
            Assert.Equal(new DateTime(2030, 4, 18, 18, 0, 0), mapped.First().startDateTime);
            Assert.Equal(new DateTime(2030, 4, 23, 7, 0, 0), mapped.Last().endDateTime);
        }

        [Fact]
        public void StampClockBreakStartsAndEnds()
        {
            var s = new Seed();
            var stampId = Guid.NewGuid().ToString();
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var stamp = new tblStaffTime { pkId = stampId, PersonalNumbers = "19800101-0000", DateIn = DateTime.Now, CreateDate = DateTime.Now };
                // Setting the reference's EntityKey fills the user foreign key without loading
                // that user.
                stamp.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", s.Anna);
                db.AddTotblStaffTime(stamp);
                db.SaveChanges();
            }
            var clock = Ixnerix.DataAccessLayer.StaffTimer.Manager.Instance;
            // A new row holding only the id is enough for AddBreakOnStaffTimer, which finds the
            // stamp by that id.
            var stampRow = new tblStaffTime { pkId = stampId };
            Assert.Equal(0, clock.IsOnStaffTimerBreak(stampId));
            // The same call toggles the break: it returns 0 and starts a break, then returns 1 and
            // ends it, and the status follows as 0, 1, 0.
            Assert.Equal(0, clock.AddBreakOnStaffTimer(stampRow, s.Anna));
            Assert.Equal(1, clock.IsOnStaffTimerBreak(stampId));
            Assert.Equal(1, clock.AddBreakOnStaffTimer(stampRow, s.Anna));
            Assert.Equal(0, clock.IsOnStaffTimerBreak(stampId));
        }

        [Fact]
        public void FutureEventsNeedTheirTypesCompetences()
        {
            var s = new Seed();
            var ev = s.AddEvent(s.Bo, DateTime.Today.AddDays(3).AddHours(8), DateTime.Today.AddDays(3).AddHours(16));
            var competence = new tblCompetence { competenceName = "Truckkort", fkCompanyId = s.CompanyId, active = true, createdDate = DateTime.Now, createdBy = s.Anna, modifiedDate = DateTime.Now, modifiedBy = s.Anna };
            // The competence's pkId is read after CreateCompetence, which fills it in.
            Assert.True(CompetenceDB.CreateCompetence(competence));
            // The id-list parameters take strings, so the id is passed as text.
            var id = competence.pkId.ToString();
            Assert.True(CompetenceDB.AddCompetencesToEventType(s.EventTypeId, id, s.Anna));
            Assert.Equal(new[] { competence.pkId }, CompetenceDB.ListEventTypeCompetences(s.EventTypeId).Select(c => c.fkCompetenceId));
            Assert.Equal(new[] { ev }, CompetenceDB.ListFutureEventsWhereUserLacksCompetence(s.Bo, id).Select(e => e.pkId));   // the competences taken away

            Assert.True(CompetenceDB.AddCompetencesToUsers(s.Bo, id, s.Anna));
            // With a single competence held, the comma-joined list equals that one id.
            var held = string.Join(",", CompetenceDB.ListUserCompetence(s.Bo).Select(c => c.fkCompetenceId));
            Assert.Equal(id, held);
            // With an empty list nothing is taken away, so no future event is returned.
            Assert.Empty(CompetenceDB.ListFutureEventsWhereUserLacksCompetence(s.Bo, ""));
            Assert.Equal(1, CompetenceDB.ListUsersWithFutureEventTypeCounter(s.EventTypeId).Single(u => u.userId == s.Bo).totalEvents);

            // After UpdateUserCompetence for this competence, no competence row of the second user
            // is marked as held.
            Assert.True(CompetenceDB.UpdateUserCompetence(s.Anna, competence.pkId, s.CompanyId, s.Anna));
            Assert.DoesNotContain(CompetenceDB.ListUserCompetence(s.Bo), c => c.hasCompetence);
        }

        [Fact]
        public void EventsMoveSwapAndAreBookedByRequestCode()
        {
            var s = new Seed();
            var day = DateTime.Today.AddDays(5);
            var first = s.AddEvent(s.Anna, day.AddHours(8), day.AddHours(16));
            // The two shifts overlap on the same day, one for each user.
            var second = s.AddEvent(s.Bo, day.AddHours(12), day.AddHours(20));
            var events = EventDB.Instance;
            // EventChangeUser hands the second event to the first event's user while the first
            // event keeps its own user, as the checks below show.
            Assert.True(events.EventChangeUser(first, second));
            // The move keeps the hours of day, 08:00–16:00, and only shifts the date by one day.
            Assert.True(events.EventMove(first, day.AddDays(1), s.Anna));
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var moved = db.tblEvent.Include("tblUsers").Single(e => e.pkId == first);
                Assert.Equal(s.Anna, moved.tblUsers.pkId);
                Assert.Equal(day.AddDays(1).AddHours(8), moved.dateStart);
                Assert.Equal(day.AddDays(1).AddHours(16), moved.dateEnd);
                Assert.Equal(s.Anna, db.tblEvent.Include("tblUsers").Single(e => e.pkId == second).tblUsers.pkId);
            }

            // A four-digit random code, so repeated runs make new mappings.
            var code = "Q" + new Random().Next(1000, 9999);
            Assert.NotNull(RequestEventMappingDB.Instance.CreateRequestEventMapping(code, second, s.Bo, Constants.RequestEventMappingType.RequestGiveEvent, null));
            // The first booking by the code returns 0, a second use of the same code returns 9999,
            // and an unknown code returns −101.
            Assert.Equal(0, events.BookEventByRequest(code));
            Assert.Equal(9999, events.BookEventByRequest(code));
            Assert.Equal(-101, events.BookEventByRequest("nosuchcode"));
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                Assert.Equal(s.Bo, db.tblEvent.Include("tblUsers").Single(e => e.pkId == second).tblUsers.pkId);
        }

        [Fact]
        public void RequestCodesFollowEachOther()
        {
            var first = RequestEventMappingDB.Instance.CreateNewRequestCode();
            var second = RequestEventMappingDB.Instance.CreateNewRequestCode();
            Assert.Equal(first.currentLetter, second.currentLetter);
            // Two codes taken one after another share their letter, and the second number is one
            // above the first.
            Assert.Equal(first.currentNumber + 1, second.currentNumber);
        }
    }
}
