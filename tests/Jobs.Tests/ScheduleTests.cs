/*
 * Drives the schedule pages' page methods and postbacks the way their script does, then checks the
 * stored rows and the rendered pages. Admin signs up a fresh company and logs its admin in,
 * NewSchema creates a schema through the EditSchema form and selects it by cookie, and Shift
 * builds the eventInfo payload that the create-template and create-shift calls take. The tests
 * build on each other's results: a page method's "ok <id>" or "ok_<id>" answer gives the id that
 * later calls and SQL checks use. Monday is next week's Monday, so every shift date falls inside
 * the schema's active range.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The schedule jobs of a company admin (a company made by the sign-up wizard): a schema and a shift template
    /// (event type), shifts put on the schema, shown in its views, moved and deleted, as the schedule pages' script
    /// calls them (page methods of ~/MethodProxy/Schema2.aspx, postbacks of ~/EditSchema.aspx).
    /// </summary>
    public class ScheduleTests
    {
        /// <summary>
        /// Prefix for the page-method URLs, joined to a method name such as "CreateOrUpdateEvent".
        /// </summary>
        internal const string Proxy = "MethodProxy/Schema2.aspx/";
        /// <summary>
        /// (DayOfWeek + 6) % 7 counts days since Monday, so 7 minus that count always lands on the
        /// next Monday and never on today. On a Wednesday (3): (3+6)%7 = 2, and 7-2 = 5 days ahead.
        /// On a Monday (1): 0, so 7 days ahead. On a Sunday (0): 6, so 1 day ahead.
        /// </summary>
        internal static readonly string Monday = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7).ToString("yyyy-MM-dd");

        /// <summary>
        /// Turns page-method results into text so tests can search them with Contains.
        /// MaxJsonLength is raised because JavaScriptSerializer otherwise throws on output longer
        /// than its default limit.
        /// </summary>
        internal static string Json(object o) => new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(o);

        /// <summary>
        /// Returns the first column of the first row as a string. Db.Row gives null when no row
        /// matches, so indexing it throws here, and a non-string column fails the cast.
        /// </summary>
        internal static string Id(string sql, params (string, object)[] args) => (string)Db.Row(sql, args)[0];

        /// <summary>A company from the wizard, its admin logged in; returns his browser, the company and his id.</summary>
        internal static (Browser b, string companyId, string adminId) Admin()
        {
            // The wizard gives a brand-new company on each call, so fixed schema names like "Kök"
            // cannot clash with another test.
            var (_, companyId, admin) = JobTests.SignUp();
            var b = JobTests.LogIn(admin, JobTests.Password);
            // The admin's user id is read back by user name, because later calls need his pkId and
            // not his login name.
            return (b, companyId, Id("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", admin)));
        }

        /// <summary>A new schema made on ~/EditSchema.aspx (owner: the admin; the given users may queue for its needs); returns its id.</summary>
        internal static string NewSchema(Browser b, string companyId, string name, string ownerId, string queueUserIds = "", bool overstaff = false)
        {
            // The add button is posted first so that the returned form holds the new-schema fields
            // and the station dropdown.
            b.Get("EditSchema.aspx");
            string crud = "ctl02$CtrlTemplateCrudList1$";
            b.Post((b.Field(crud + "btnAdd"), "btnAdd"));
            // Takes the value of the first option in the station dropdown, which is the station
            // the schema is placed on.
            string station = Regex.Match(b.Html, "ddlStation\" id=\"[^\"]*\">\\s*<option value=\"([^\"]+)\"").Groups[1].Value;
            // The active range starts 30 days back and visibility lasts a year, so today and next
            // week's Monday both lie inside the schema's range. The owner and queue user lists go
            // under plain field names, not under the CRUD control's prefix.
            var fields = new List<(string, string)> { (b.Field(crud + "tbName"), name), (b.Field(crud + "ddlStation"), station), (b.Field(crud + "ddlSchemaUnionDeal"), "-1"),
                (b.Field(crud + "cbActive"), "on"), (b.Field(crud + "dpActiveRangeStart"), DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd")),
                (b.Field(crud + "dpVisibleUntil"), DateTime.Today.AddYears(1).ToString("yyyy-MM-dd")),
                ("cbUsersToAddSchemaOwner", ownerId), ("cbUsersToAddStaffNeedsQueue", queueUserIds), (b.Field(crud + "btnUpdate"), "btnUpdate") };
            // The checkbox is only sent when overstaff is set, because a browser leaves unchecked
            // boxes out of the post.
            if (overstaff) fields.Add((b.Field(crud + "cbOverbemanna"), "on"));
            b.Post(fields.ToArray());
            // Finds the schema by its name within the admin's company through its station. The
            // name must therefore be unique per company, which is why the shared-company test adds
            // a random suffix.
            var row = Db.Row("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE s.name = @n AND t.fkCompanyId = @c", ("@n", name), ("@c", companyId));
            // On failure the message carries the page text, so a validation message from the form
            // shows up in the test output.
            Assert.True(row != null, "no schema stored; the page said: " + b.Text);
            // The Schema2 page methods used afterwards take no schema id. The shift test checks
            // that the created shift's fkSchemaId equals the id returned here.
            b.SetCookie("SelectedSchema", (string)row[0]);     // the schema picker's choice
            return (string)row[0];
        }

        /// <summary>
        /// A mutable dictionary rather than an anonymous object, so that tests can change keys
        /// (saveAsTemplate, breakInMin) or add new ones (eventClass) before sending. An empty
        /// userId is used for templates. The key names, including "eventTypeClassficationId", stay
        /// exactly as written.
        /// </summary>
        internal static Dictionary<string, object> Shift(string userId, string date, string start, string end, string name, string eventId = "") =>
            new Dictionary<string, object> { ["userId"] = userId, ["date"] = date, ["eventId"] = eventId, ["timeStart"] = start, ["timeEnd"] = end,
                ["text"] = name, ["comment"] = "", ["color"] = "#3366cc", ["breakInMin"] = 0, ["breakStart"] = "", ["bgImage"] = "",
                ["saveAsTemplate"] = "", ["saveTemplateOnAllSchema"] = "", ["hfAccountable"] = "", ["eventTypeClassficationId"] = 0, ["CompetenceIds"] = "" };

        /// <summary>
        /// A template made with saveAsTemplate "on" comes back as "ok " followed by the new event
        /// type's id, and its row is checked column by column.
        /// </summary>
        [Fact]
        public void AdminCreatesASchemaAndAShiftTemplate()
        {
            var (b, companyId, adminId) = Admin();

            string schemaId = NewSchema(b, companyId, "Kök", adminId);
            var template = Shift("", Monday, "07:00", "16:00", "Morgon");
            template["saveAsTemplate"] = "on";
            template["breakInMin"] = 30;
            template["breakStart"] = "12:00";
            string answer = (string)b.PageMethod(Proxy + "CreateEventTypeFromWeb", new { eventInfo = template });

            Assert.StartsWith("ok ", answer);
            var type = Db.Row("SELECT Name, TimeStart, TimeEnd, BreakInMinutes, TimeUnit, FkSchemaId, IsCustom FROM tblEventType WHERE pkId = @id", ("@id", answer.Substring(3)));
            // The expected 510 equals the 540 minutes from 07:00 to 16:00 less the 30-minute
            // break. IsCustom false and FkSchemaId tie the type to the new schema.
            Assert.Equal(new object[] { "Morgon", new TimeSpan(7, 0, 0), new TimeSpan(16, 0, 0), 30, 510, schemaId, false }, type);
            Assert.Contains("Kök", b.Get("EditSchema.aspx").Text);
            Assert.Contains("Morgon", b.Get("passmallar.aspx").Text);
        }

        [Fact]
        public void ATemplateKeepsItsTimeClassWhenSavedOnTheTemplateScreen()
        {
            // Uses the shared Company, so the schema and template names get random suffixes to
            // stay unique across runs.
            var b = Company.LogIn();
            NewSchema(b, Company.Id, "Mallar " + Guid.NewGuid().ToString("N").Substring(0, 8), Company.AdminId);
            string name = "Kväll " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var template = Shift("", Monday, "16:00", "22:00", name);
            template["saveAsTemplate"] = "on";
            // One time-class row: class type 2 from 20:00 to 22:00 with factor 1.5, sent as
            // strings like the dialog's script sends them.
            template["eventClass"] = new { rows = new[] { new { fkEventClassType = "2", startTime = "20:00", endTime = "22:00", factor = "1.5", exportClassDespiteAbsence = "false" } } };
            string answer = (string)b.PageMethod(Proxy + "CreateEventTypeFromWeb", new { eventInfo = template });   // the new-template dialog (CreateEventType)
            Assert.StartsWith("ok ", answer);

            b.Get("passmallar.aspx");
            // The CRUD list's postback target is read from the page, because its full control name
            // depends on the control tree.
            string crud = Regex.Match(b.Html, "__doPostBack\\('([^']*CrudList1)'").Groups[1].Value;
            b.Post(("__EVENTTARGET", crud), ("__EVENTARGUMENT", "crudItemClick:" + answer.Substring(3)));    // the template picked in the list
            Assert.DoesNotMatch("<input(?=[^>]*btnDeleteDialog)[^>]*disabled", b.Html);    // and it can be deleted
            // Finds the dropdown of the template's first saved time-class row. The regex only
            // accepts single-digit row indexes, ctl00 to ctl09.
            string savedRow = Regex.Match(b.Html, "name=\"([^\"]*repEventClass\\$ctl0(\\d)\\$ddlEventClassTypeSavedRows)\"").Groups[1].Value;
            // The suffix "$ddlEventClassTypeSavedRows" is 27 characters, so position Length-28 is
            // the digit of "ctl0N". For "...repEventClass$ctl01$ddlEventClassTypeSavedRows" this
            // gives "1".
            string row = savedRow.Substring(savedRow.Length - 28, 1);
            Assert.Contains("name=\"tbTimeStart_hf" + row + "\"", b.Html);     // the row's times are posted under its row number

            // Every hidden field of the time-class row carries the row number found above. If the
            // number were wrong, the row would post without its times.
            b.Post((b.Field("tbName"), name), (b.Field("tbBrake"), "0"), ("timePickerStart_hf", "16:00"), ("timePickerEnd_hf", "22:00"), ("tpBrakeStartTime_hf", "19:00"),
                ("ctrlColorPicker1_hf", "#3366cc"), (b.Field("chkBxActive"), "on"), (savedRow, "2"), ("tbTimeStart_hf" + row, "20:00:00"), ("tbTimeEnd_hf" + row, "22:00:00"),
                ("tbFactor_hf" + row, "1.5"), ("cbExport_hf" + row, "false"), (b.Field("btnUpdate"), "btnUpdate"));   // a number box posts "1.5" whatever the culture
            // Excluding the id returned by the dialog makes sure the class values come from the
            // row this save wrote.
            Assert.Equal(new object[] { 2, new TimeSpan(20, 0, 0), 1.5 }, Db.Row("SELECT c.fkEventClassTypeId, c.StartTime, c.factor FROM tblEventType t JOIN tblEventClass c ON c.fkEventTypeId = t.pkId " +
                "WHERE t.Name = @n AND t.IsCustom = false AND t.pkId <> @old", ("@n", name), ("@old", answer.Substring(3))));   // the saved template (a new row) has it

            string saved = Id("SELECT pkId FROM tblEventType WHERE Name = @n AND IsCustom = false", ("@n", name));
            b.Get("passmallar.aspx");
            // Selects the saved template in the list again before posting its delete button, so
            // the delete applies to that row.
            b.Post(("__EVENTTARGET", crud), ("__EVENTARGUMENT", "crudItemClick:" + saved));
            b.Post((b.Field("btnDelete"), "Ta bort"));
            Assert.Equal(new object[] { name, true }, Db.Row("SELECT Name, IsCustom FROM tblEventType WHERE pkId = @id", ("@id", saved)));   // deleted: hidden, its values kept
        }

        [Fact]
        public void AdminPutsShiftsOnTheSchemaSeesThemMovesAndDeletesOne()
        {
            var (b, companyId, adminId) = Admin();
            // The employee made by the wizard is the company's first user with UserLevel 100 in
            // UserName order.
            string anna = Id("SELECT pkId FROM tblUsers WHERE fkCompanyId = @c AND UserLevel = 100 ORDER BY UserName", ("@c", companyId));
            string schemaId = NewSchema(b, companyId, "Butik", adminId);
            // Both users are put on the schema first, so the week view has rows for them.
            Assert.True((bool)b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { anna, adminId } }));
            Assert.Contains(anna, Json(b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" })));   // the week view's rows

            string tuesday = DateTime.Parse(Monday).AddDays(1).ToString("yyyy-MM-dd"), wednesday = DateTime.Parse(Monday).AddDays(2).ToString("yyyy-MM-dd");
            // Creating a shift answers "ok_" and the event id; the three characters are cut off
            // below.
            string created = (string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(anna, tuesday, "08:00", "17:00", "Dag") });
            Assert.StartsWith("ok_", created);
            string eventId = created.Substring(3);
            var stored = Db.Row("SELECT e.FkUserId, e.dateStart, e.fkSchemaId, t.Name, t.TimeStart, t.TimeEnd FROM tblEvent e JOIN tblEventType t ON t.pkId = e.FkEventTypeId WHERE e.pkId = @id", ("@id", eventId));
            Assert.Equal(new object[] { anna, DateTime.Parse(tuesday), schemaId, "Dag", new TimeSpan(8, 0, 0), new TimeSpan(17, 0, 0) }, stored);
            string sunday = DateTime.Parse(Monday).AddDays(6).ToString("yyyy-MM-dd");
            var week = Json(b.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId = anna, startdate = Monday, enddate = sunday }));
            Assert.Contains("\"id\":\"" + eventId + "\"", week);
            // The week data gives start and end times as "HH:mm" strings in startdate2 and
            // enddate2.
            Assert.Contains("\"startdate2\":\"08:00\",\"enddate2\":\"17:00\"", week);

            // One MoveEvent call changes both the day and the user; the row check below confirms
            // both.
            Assert.Equal("ok", (string)b.PageMethod(Proxy + "MoveEvent", new { date = wednesday, eventId, userId = adminId, isStaffNeeds = false, isWorkRequest = false, doubleBookCheck = true }));
            var moved = Db.Row("SELECT FkUserId, dateStart FROM tblEvent WHERE pkId = @id", ("@id", eventId));
            Assert.Equal(new object[] { adminId, DateTime.Parse(wednesday) }, moved);
            // GetEventsForUserAndDates returns null when the user has no shift in the range, so
            // the old owner's week is empty after the move.
            Assert.Null(b.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId = anna, startdate = Monday, enddate = sunday }));
            Assert.Contains(eventId, Json(b.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId = adminId, startdate = Monday, enddate = sunday })));

            // After the delete, the row is gone from tblEvent and the new owner's week is null as
            // well.
            Assert.True((bool)b.PageMethod(Proxy + "DeleteEvent", new { pkid = eventId }));
            Assert.Null(Db.Row("SELECT pkId FROM tblEvent WHERE pkId = @id", ("@id", eventId)));
            Assert.Null(b.PageMethod(Proxy + "GetEventsForUserAndDates", new { userId = adminId, startdate = Monday, enddate = sunday }));
        }

        /// <summary>"Dagsvy" (ctrlSchemaTypeFullDayView) has a row for each shift of the week's busiest day, here the Saturday.</summary>
        [Fact]
        public void DayViewHasARowForEachShiftOfTheBusiestDayASaturday()
        {
            var (b, companyId, adminId) = Admin();
            string anna = Id("SELECT pkId FROM tblUsers WHERE fkCompanyId = @c AND UserLevel = 100 ORDER BY UserName", ("@c", companyId));
            string schemaId = NewSchema(b, companyId, "Helg", adminId);
            Assert.True((bool)b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = new[] { anna, adminId } }));
            var station = Db.Row("SELECT t.pkId, t.name FROM tblStation t JOIN tblSchema s ON s.fkStationId = t.pkId WHERE s.pkId = @s", ("@s", schemaId));
            // The station must belong to the company's unit and be open all day before the day
            // view lists the shifts.
            b.Get("Stationer.aspx?sk=" + station[0]);                     // the station in the company's unit, all day
            // The unit checkbox is named "cb_" plus the unit's id, so the company's only unit is
            // looked up for it.
            b.Post(("tbName", (string)station[1]), ("cb_" + Id("SELECT pkId FROM tblUnit WHERE fkCompanyId = @c", ("@c", companyId)), "on"), ("tpStart_hf", "00:00"), ("tpEnd_hf", "23:59"), ("btnUpdate", "btnUpdate"));
            string saturday = DateTime.Parse(Monday).AddDays(5).ToString("yyyy-MM-dd");
            // Monday gets one shift and Saturday gets two, which makes Saturday the busiest day.
            foreach (var (userId, date) in new[] { (adminId, Monday), (anna, saturday), (adminId, saturday) })
                Assert.StartsWith("ok_", (string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(userId, date, "08:00", "16:00", "Dag") }));

            b.Get("veckoschema.aspx?d=" + Monday);                       // the schedule menu's "Dagsvy"

            // Each shift row starts with a background style, so two such rows match Saturday's two
            // shifts. The page text is shown if the count differs.
            Assert.True(Regex.Matches(b.Html, "<tr style=\"background").Count == 2, b.Text);
        }
    }
}
