/*
 * Tests that drive the schedule's shift and message dialogs through the page methods their scripts
 * call, then check each result in the database or in the rendered page. Each test first calls
 * Schema, which logs in as admin, creates a uniquely named schema and a new employee, and puts the
 * employee on it. The tests then create shifts with NewShift and count or inspect them with Db
 * queries. Shifts and MessageDays read back what a call wrote, by counting rows over a date range
 * or by listing message dates. Shared helpers and values such as Company, Proxy, Shift, Json, Id
 * and Monday come from ScheduleTests through the static using.
 */
using System;
using System.Linq;
using Xunit;
using static Jobs.Tests.ScheduleTests;

namespace Jobs.Tests
{
    /// <summary>
    /// The schedule's shift dialogs (~/Ajax/V2/*.aspx, opened from the regular schema's context menu and a user's row on
    /// ~/schema.aspx), through the page methods their script calls, in the shared company. Each test takes a schema of its
    /// own and an employee of its own, so that no other test's shifts double-book him.
    /// </summary>
    public class ScheduleDialogTests
    {
        /// <summary>The admin logged in on a new schema, a new employee on it, and next week's Monday.</summary>
        static (Browser b, string schemaId, string userId, DateTime monday) Schema(bool overstaff = false)
        {
            var b = Company.LogIn();
            // The eight hex characters of a fresh Guid make the schema name unique across test
            // runs.
            string schemaId = NewSchema(b, Company.Id, "Dialog " + Guid.NewGuid().ToString("N").Substring(0, 8), Company.AdminId, overstaff: overstaff);
            // The phone number is "0701" followed by a random six-digit number from 100000 to
            // 999999.
            string userId = UsersTests.NewEmployee(b, "Dialog", "0701" + new Random().Next(100000, 999999)).userId;
            Assert.True((bool)b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { userId } }));
            // Monday is a shared date string from ScheduleTests, parsed here so callers can add
            // days to it.
            return (b, schemaId, userId, DateTime.Parse(Monday));
        }

        /// <summary>
        /// Every page method here takes dates as yyyy-MM-dd, so all day arguments pass through this
        /// helper.
        /// </summary>
        static string Day(DateTime d) => d.ToString("yyyy-MM-dd");

        static string NewShift(Browser b, string userId, DateTime day, string start, string end)
        {
            // The shift type name is always "Dag", which TheEditorChangesAShift later looks for in
            // the editor's HTML.
            string created = (string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(userId, Day(day), start, end, "Dag") });
            Assert.StartsWith("ok_", created);
            // A successful answer looks like "ok_" followed by the event id. Substring(3) drops
            // the three prefix characters, so "ok_42" gives "42".
            return created.Substring(3);
        }

        /// <summary>
        /// Counts the user's events on one schema whose start falls in the half-open range [from,
        /// to). Passing monday and monday.AddDays(7) therefore covers exactly one week.
        /// </summary>
        static int Shifts(string userId, string schemaId, DateTime from, DateTime to) => Convert.ToInt32(Db.Row(
            "SELECT COUNT(*) FROM tblEvent WHERE fkUserId = @u AND fkSchemaId = @s AND dateStart >= @f AND dateStart < @t", ("@u", userId), ("@s", schemaId), ("@f", from), ("@t", to))[0]);

        [Fact]
        public void TheWeekViewAsksFromTheDayBeforeMondaySoMondaysShiftShows()
        {
            var (b, _, userId, monday) = Schema();
            string eventId = NewShift(b, userId, monday, "08:00", "16:00");

            Assert.Contains("ctrlSchemaType3/SchemaType1.aspx", b.Get("schema.aspx").Html);
            // The request starts on the Sunday before Monday and ends on the following Monday, so
            // the Monday shift lies strictly after the start.
            var week = Json(b.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId, startdate = Day(monday.AddDays(-1)), enddate = Day(monday.AddDays(7)) }));
            Assert.Contains(eventId, week);
            Assert.DoesNotContain(eventId, Json(b.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId, startdate = Day(monday), enddate = Day(monday.AddDays(7)) })));   // the data layer takes dates after the start
            // The detailed list heads the week with "v." and its week number, computed with weeks
            // starting on Monday and the FirstFourDayWeek rule.
            Assert.Contains("v." + new System.Globalization.GregorianCalendar().GetWeekOfYear(monday, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday), b.Get("Ajax/V2/UserDetailedEventList.aspx?userId=" + userId + "&start=" + Day(monday) + "&days=6").Text);
        }

        [Fact]
        public void ADayMessageIsWrittenAndComesWithItsWeek()
        {
            var (b, _, _, monday) = Schema();
            // repeatFrequency "0" with no day ticked and the same start and end date writes a
            // single message on Wednesday.
            b.PageMethod(Proxy + "CreateMessage", new { message = "Inventering hela dagen", date = Day(monday.AddDays(2)), repeatFrequency = "0", startDate = Day(monday.AddDays(2)),
                endDate = Day(monday.AddDays(2)), days = new bool[7], eventId = "", interval = "", repeatTimes = "" });

            var week = (System.Collections.Generic.Dictionary<string, object>)b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Day(monday), days = 7, skipRollOut = "", imageLinkStyle = "" });
            // Assert.Single fails if the seven days hold no message or more than one, so the
            // message must not have been repeated.
            var message = (System.Collections.Generic.Dictionary<string, object>)Assert.Single((object[])week["messages"]);
            Assert.Equal(new object[] { Day(monday.AddDays(2)), "Inventering hela dagen" }, new[] { message["d"], message["message"] });
            // The message dialog is opened with the id that GetEventsFromDate returned, so the
            // list and the dialog must agree on the id.
            Assert.Contains("Inventering hela dagen", b.Get("Ajax/V2/EventMessage.aspx?date=" + Day(monday.AddDays(2)) + "&mId=" + message["id"]).Html);
        }

        /// <summary>The days of the week (yyyy-MM-dd) on which the schema shows a message, from Monday on.</summary>
        static string[] MessageDays(Browser b, DateTime monday, int days) => ((object[])((System.Collections.Generic.Dictionary<string, object>)b.PageMethod(Proxy + "GetEventsFromDate",
            new { startdate = Day(monday), days, skipRollOut = "", imageLinkStyle = "" }))["messages"]).Select(m => (string)((System.Collections.Generic.Dictionary<string, object>)m)["d"]).OrderBy(d => d).ToArray();

        [Fact]
        public void ARepeatingDayMessageWithAnEndDateIsWrittenOnTheTickedDaysUpToIt()
        {
            var (b, _, _, monday) = Schema();
            var days = new bool[7];
            // The array is indexed like DayOfWeek, with Sunday at 0, so indices 1 and 3 tick
            // Monday and Wednesday.
            days[1] = days[3] = true;     // Mån, Ons
            Assert.NotNull(b.PageMethod(Proxy + "CreateMessage", new { message = "Städdag", date = Day(monday), repeatFrequency = "1", startDate = Day(monday),
                endDate = Day(monday.AddDays(13)), days, eventId = "", interval = "1", repeatTimes = "" }));

            // The end date is Monday plus 13 days, so over 21 days only weeks one and two get
            // messages: days 0, 2, 7 and 9. The third week's Monday and Wednesday fall after the
            // end date.
            Assert.Equal(new[] { Day(monday), Day(monday.AddDays(2)), Day(monday.AddDays(7)), Day(monday.AddDays(9)) }, MessageDays(b, monday, 21));
        }

        [Fact]
        public void ARepeatingDayMessageWithNoDayTickedIsWrittenOnItsOwnDay()
        {
            var (b, _, _, monday) = Schema();
            Assert.NotNull(b.PageMethod(Proxy + "CreateMessage", new { message = "Städdag", date = Day(monday), repeatFrequency = "1", startDate = Day(monday),
                endDate = "", days = new bool[7], eventId = "", interval = "1", repeatTimes = "3" }));

            // Even with repeatTimes "3", the 21 days hold just the start day, because no weekday
            // is ticked.
            Assert.Equal(new[] { Day(monday) }, MessageDays(b, monday, 21));
        }

        [Fact]
        public void ACompetenceTickedOnATemplateShowsTheStaffWithItsShiftsWhoLackIt()
        {
            var (b, _, userId, monday) = Schema();
            string eventId = NewShift(b, userId, monday.AddDays(3), "08:00", "16:00");
            // The shift's event type is what the competence check is asked about below.
            string typeId = (string)Db.Row("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @id", ("@id", eventId))[0];
            string held = "Truck " + Guid.NewGuid().ToString("N").Substring(0, 6), lacked = "Kassa " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Creates two competences. The first has the new employee as its holder; the second
            // has an empty holder list, so nobody holds it.
            foreach (var (name, holders) in new[] { (held, userId), (lacked, "") })
            {
                // The add button is posted first to open the edit form, and the second post fills
                // in and saves that form.
                b.Get("kompetenser.aspx").Post(("btnAdd", "btnAdd"));
                b.Post(("tbName", name), ("tbAlias", ""), ("hfctrlUserSelectUserIds", holders), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            }
            // Only the unheld competence's id is looked up, because the check asks who works this
            // shift type without it.
            string competenceId = Db.Row("SELECT pkId FROM tblCompetence WHERE competenceName = @n", ("@n", lacked))[0].ToString();

            const string page = "ctrl/competence/CompetenceUnauthorizedUsersByEventType.aspx";
            var check = (System.Collections.Generic.Dictionary<string, object>)b.PageMethod(page + "/CheckUsersForEventType", new { eventTypeId = typeId, competenceId });
            // The check answers with an ID of 1 when the shift type's staff includes someone
            // lacking the competence.
            Assert.Equal(1, check["ID"]);
            Assert.Contains("Dialog Berg", b.Get(page + "?e=" + typeId + "&c=" + competenceId).Text);
        }

        [Fact]
        public void TheEditorChangesAShift()
        {
            var (b, _, userId, monday) = Schema();
            string eventId = NewShift(b, userId, monday.AddDays(1), "08:00", "16:00");
            // The editor shows the type name "Dag" that NewShift gave the shift.
            Assert.Contains("value=\"Dag\"", b.Get("Ajax/V2/EventEditor.aspx?e=" + eventId).Html);

            // Passing eventId as the last argument turns CreateOrUpdateEvent into an update of
            // this shift rather than a new one.
            var edit = Shift(userId, Day(monday.AddDays(1)), "07:00", "15:30", "Morgon", eventId);
            edit["breakInMin"] = 30;
            edit["breakStart"] = "11:00";
            Assert.StartsWith("ok", (string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = edit }));
            // The new name, times and 30-minute break are read from the shift's event type, so the
            // edit is expected to be stored on the type row.
            Assert.Equal(new object[] { "Morgon", new TimeSpan(7, 0, 0), new TimeSpan(15, 30, 0), 30 }, Db.Row(
                "SELECT t.Name, t.TimeStart, t.TimeEnd, t.BreakInMinutes FROM tblEvent e JOIN tblEventType t ON t.pkId = e.fkEventTypeId WHERE e.pkId = @id", ("@id", eventId)));
        }

        [Fact]
        public void SplitMakesTwoShiftsOfOne()
        {
            var (b, schemaId, userId, monday) = Schema();
            NewShift(b, userId, monday.AddDays(2), "08:00", "16:00");
            // The shift's id is read back from the database by user and schema, since this schema
            // holds only that one shift.
            string eventId = Id("SELECT pkId FROM tblEvent WHERE fkUserId = @u AND fkSchemaId = @s", ("@u", userId), ("@s", schemaId));
            Assert.Contains("tpFirstEventEndTime", b.Get("Ajax/V2/SplitEvent.aspx?eid=" + eventId).Html);

            var answer = Json(b.PageMethod(Proxy + "SplitEvent", new { eventId, firstEventEndTime = "12:00", secondEventStartTime = "12:30",
                createStaffNeed = "false", firstEventToNeedsString = "false", secondEventToNeedsString = "false" }));
            // A ReturnValue of 0 in the JSON answer marks a successful split.
            Assert.Contains("\"ReturnValue\":0", answer);
            var times = Db.Row("SELECT MIN(t.TimeEnd), MAX(t.TimeStart), COUNT(*) FROM tblEvent e JOIN tblEventType t ON t.pkId = e.fkEventTypeId WHERE e.fkUserId = @u AND e.fkSchemaId = @s",
                ("@u", userId), ("@s", schemaId));
            // Two shifts remain, with the earliest end at 12:00 and the latest start at 12:30. So
            // the split keeps the half hour between them free.
            Assert.Equal(new object[] { new TimeSpan(12, 0, 0), new TimeSpan(12, 30, 0), 2 }, new object[] { times[0], times[1], Convert.ToInt32(times[2]) });
        }

        [Fact]
        public void RepeatAShiftAndCopyAWeek()
        {
            var (b, schemaId, userId, monday) = Schema(overstaff: true);
            string eventId = NewShift(b, userId, monday, "08:00", "16:00");

            var days = new bool[7];
            // Ticks Monday (index 1) and Thursday (index 4), using the same DayOfWeek indexing as
            // the message tests.
            days[(int)DayOfWeek.Monday] = days[(int)DayOfWeek.Thursday] = true;
            var repeated = Json(b.PageMethod(Proxy + "CreateRepeatingEvent", new { startDate = Day(monday), endDate = "", days, eventId, interval = "1", repeatTimes = "2" }));
            Assert.Contains("\"status\":\"ok\"", repeated);
            // Two repeats over 14 days give four shifts: Monday and Thursday of each week.
            Assert.Equal(4, Shifts(userId, schemaId, monday, monday.AddDays(14)));    // Monday and Thursday of two weeks

            // Copies the first week's shifts, Monday through Sunday, once into the week starting
            // two weeks on.
            var copied = Json(b.PageMethod(Proxy + "CreateRepeatingEventForMultipleUsers", new { periodStartDate = Day(monday), periodEndDate = Day(monday.AddDays(6)),
                startDate = Day(monday.AddDays(14)), endDate = "", userIds = new[] { userId }, repeatTimes = "1" }));
            Assert.Contains("\"status\":\"ok\"", copied);
            // Only the first week is copied, so week three gets its Monday and Thursday shifts, 2
            // in all.
            Assert.Equal(2, Shifts(userId, schemaId, monday.AddDays(14), monday.AddDays(21)));
        }

        [Fact]
        public void DeleteOneShiftAndAWeeksShifts()
        {
            var (b, schemaId, userId, monday) = Schema();
            string one = NewShift(b, userId, monday, "08:00", "16:00");
            NewShift(b, userId, monday.AddDays(1), "08:00", "16:00");
            NewShift(b, userId, monday.AddDays(2), "08:00", "16:00");
            Assert.Contains("CheckIfEventIsRepeating", b.Get("Ajax/V2/DeleteEvents.aspx?eventId=" + one).Html);
            // A shift made by NewShift is a single shift, so the repeat check answers false and
            // the delete dialog need not ask about a series.
            Assert.False((bool)b.PageMethod(Proxy + "CheckIfEventIsRepeating", new { id = one }));

            Assert.True((bool)b.PageMethod(Proxy + "DeleteEvent", new { pkid = one }));
            // Deleting the Monday shift leaves the Tuesday and Wednesday shifts.
            Assert.Equal(2, Shifts(userId, schemaId, monday, monday.AddDays(7)));

            // With eventIds empty, the shifts to delete are chosen by period and user.
            Assert.True((bool)b.PageMethod(Proxy + "DeleteAllSelectedEvents", new { periodStart = Day(monday), periodEnd = Day(monday.AddDays(6)), userIds = new[] { userId },
                eventIds = new string[0], customEvents = "true" }));
            Assert.Equal(0, Shifts(userId, schemaId, monday, monday.AddDays(7)));
        }

        [Fact]
        public void TheDeleteDialogLoadsTheWeeksShifts()
        {
            var (b, _, userId, monday) = Schema();
            NewShift(b, userId, monday, "08:00", "16:00");
            // The dialog's page method only reports true here; the shifts it loads are not
            // inspected.
            Assert.True((bool)b.PageMethod("Ajax/V2/DeleteAllEvents.aspx/LoadEvents", new { startDate = Day(monday), endDate = Day(monday.AddDays(6)) }));
        }

        [Fact]
        public void MoveAShiftToAnotherSchema()
        {
            var (b, fromSchema, userId, monday) = Schema(overstaff: true);
            string eventId = NewShift(b, userId, monday.AddDays(3), "08:00", "16:00");
            // This schema is created without overstaffing, so a shift arriving with no matching
            // need is refused.
            string fullSchema = NewSchema(b, Company.Id, "Dialog full " + Guid.NewGuid().ToString("N").Substring(0, 8), Company.AdminId);
            string toSchema = NewSchema(b, Company.Id, "Dialog mål " + Guid.NewGuid().ToString("N").Substring(0, 8), Company.AdminId, overstaff: true);     // the target's overstaffing lets the shift go without a need
            // The cookie makes the source schema the selected one before the move dialog is
            // loaded.
            b.SetCookie("SelectedSchema", fromSchema);
            Assert.Contains(toSchema, b.Get("Ajax/V2/MoveEventToSchema.aspx?eid=" + eventId + "&uid=" + userId).Html);   // the drop-down offers it

            Assert.NotEqual("ok", (string)b.PageMethod(Proxy + "SwitchEventToSchema", new { eventId, schemaId = fullSchema }));   // a target without overstaffing and no need refuses it
            // After the refusal, the shift must still be on its original schema.
            Assert.Equal(fromSchema, Id("SELECT fkSchemaId FROM tblEvent WHERE pkId = @id", ("@id", eventId)));
            Assert.Equal("ok", (string)b.PageMethod(Proxy + "SwitchEventToSchema", new { eventId, schemaId = toSchema }));
            Assert.Equal(toSchema, Id("SELECT fkSchemaId FROM tblEvent WHERE pkId = @id", ("@id", eventId)));
        }

        [Fact]
        public void ATimeClassGoesOnTheMarkedDays()
        {
            var (b, schemaId, userId, monday) = Schema();
            string eventId = NewShift(b, userId, monday.AddDays(1), "08:00", "16:00");
            string typeId = Id("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @id", ("@id", eventId));
            Assert.Contains("value=\"eventClass\"", b.Get("Ajax/V2/NewActionDialog.aspx").Html);

            // Class type "3" is added from 16:00 to 18:00 with a factor of 1.5, without exporting
            // the class despite absence.
            var overtime = new { fkEventClassType = "3", startTime = "16:00", endTime = "18:00", factor = "1.5", exportClassDespiteAbsence = "false" };
            // The first row names the existing Tuesday shift and its type. The second row has
            // empty event and type ids for Wednesday, a day with no shift.
            var days = new[] { new { ei = eventId, et = typeId, ui = userId, date = Day(monday.AddDays(1)) }, new { ei = "", et = "", ui = userId, date = Day(monday.AddDays(2)) } };
            Assert.Equal("ok", (string)b.PageMethod(Proxy + "AddEventClassFromWeb", new { eventClasses = new { rows = new[] { overtime } }, events = new { rows = days }, description = "" }));

            // Db.Row needs a matching event on each day, so Wednesday must have received a new
            // shift whose type carries the class.
            foreach (var day in new[] { monday.AddDays(1), monday.AddDays(2) })    // the shift's type, and a new shift on the empty day, have the class
                Assert.Equal(new object[] { 3, new TimeSpan(16, 0, 0), 1.5 }, Db.Row("SELECT c.fkEventClassTypeId, c.StartTime, c.factor FROM tblEvent e JOIN tblEventClass c ON c.fkEventTypeId = e.fkEventTypeId " +
                    "WHERE e.fkUserId = @u AND e.fkSchemaId = @s AND e.dateStart >= @d AND e.dateStart < @n", ("@u", userId), ("@s", schemaId), ("@d", day), ("@n", day.AddDays(1))));
        }
    }
}
