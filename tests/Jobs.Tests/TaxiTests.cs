/*
 * Drives the taxi pages the way their forms and scripts do, then checks the result in the database
 * and in the pages' HTML. TaxiSchemaWithAVehicle builds each test's fixture on the shared company:
 * a taxi schema, a taxi shift template and a vehicle. It posts the admin forms and reads each new
 * id back from the tables, with a six-character random suffix keeping names apart between runs.
 * The tests then call the grid's and context menu's page methods with those ids. They read Person
 * 1 to Person 4 from Driver and check the stored rows, the month grid, the drivers' month, the
 * statistics and the booking dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The taxi product (module 15, which a trial lacks): a taxi schema made on "Taxischeman" (ctrlEditSchemaTaxi), a shift
    /// template on "Taxipassmallar" (ctrlEditEventTypeTaxi), a vehicle on "Fordon"; the month grid of "Taxischema"
    /// (~/Ajax/taxi/BookableItemSchema.aspx) and its context menu's page methods (~/Ajax/taxicontextmenu/updateDB.aspx), the
    /// booking dialog (~/Ajax/taxi/BookStaff.aspx), the drivers' month ("Förare"), the static-schedule wizard
    /// (~/Ajax/taxi/CreateEventsFromWizard.aspx).
    /// </summary>
    public class TaxiTests
    {
        /// <summary>
        /// Prefix of the context menu's page methods; each call appends a method name.
        /// </summary>
        const string Menu = "Ajax/taxicontextmenu/updateDB.aspx/";

        /// <summary>A taxi schema (chosen as the picker does), a 07:00-15:00 template of the taxi kind and a vehicle.</summary>
        static (Browser b, string schemaId, string typeId, string objectId) TaxiSchemaWithAVehicle()
        {
            // Enabling the module comes before logging in, so the session that loads the taxi
            // pages runs with the module on.
            Company.EnableModule("15");
            var b = Company.LogIn();
            string name = Guid.NewGuid().ToString("N").Substring(0, 6);

            // The add button's full form name is looked up with Field, because it sits inside the
            // list control's naming container.
            b.Get("taxischeman.aspx").Post((b.Field("CtrlTemplateCrudList1$btnAdd"), "btnAdd"));
            // The first option of the station dropdown in the add form is taken, so the schema
            // lands on a station the company already has.
            string station = Regex.Match(b.Html, "ddlStation\" id=\"[^\"]*\">\\s*<option value=\"([^\"]+)\"").Groups[1].Value;
            b.Post(("tbName", "Taxi " + name), ("ddlStation", station), ("ddlSchemaUnionDeal", "-1"), ("cbActive", "on"),
                ("dpActiveRangeStart", "2031-01-01"), ("dpVisibleUntil", "2032-01-01"), ("cbUsersToAddSchemaOwner", Company.AdminId), ("btnUpdate", "btnUpdate"));
            // Db.Row gives null when no row matches, and the ?[0] keeps that null so the next
            // Assert can fail with the page text instead of throwing.
            string schemaId = (string)Db.Row("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE t.fkCompanyId = @c AND s.name = @n AND s.fkSchemaTypeId = 2",
                ("@c", Company.Id), ("@n", "Taxi " + name))?[0];
            Assert.True(schemaId != null, "no taxi schema stored: " + b.Text);

            // The template form needs no field lookup; its add and update buttons post under their
            // bare names.
            b.Get("taxipassmallar.aspx").Post(("btnAdd", "btnAdd"));
            b.Post(("tbName", "Dag " + name), ("timePickerStart_hf", "07:00"), ("timePickerEnd_hf", "15:00"), ("chkBxActive", "on"), ("btnUpdate", "btnUpdate"));
            // The lookup filters on the company, the unique name and a fixed classification id, so
            // a template of another kind with the same name is not picked.
            string typeId = (string)Db.Row("SELECT pkId FROM tblEventType WHERE fkCompanyId = @c AND Name = @n AND fkEventTypeClassificationId = 9", ("@c", Company.Id), ("@n", "Dag " + name))?[0];
            Assert.True(typeId != null, "no taxi shift template stored: " + b.Text);

            b.Get("fordon.aspx").Post((b.Field("CtrlTemplateCrudList1$btnAdd"), "btnAdd"));
            // The vehicle is posted with a new staff group name, and its car number 107 becomes
            // the identificationNumber the lookup below matches.
            b.Post((b.Field("CtrlTemplateCrudList1$tbName"), "Taxi 7 " + name), ("tbCarNr", "107"), ("tbRegNr", "ABC 123"), ("tbCellPhone", "0701112233"),
                ("ddlStaffGroup", "-1"), ("tbNewEmployeeGroup", "Bilar " + name), ("ddlObjectType", "1"), ("chkBxActive", "on"), (b.Field("CtrlTemplateCrudList1$btnUpdate"), "btnUpdate"));
            string objectId = (string)Db.Row("SELECT pkId FROM tblObject WHERE fkCompanyId = @c AND objectName = @n AND identificationNumber = '107'", ("@c", Company.Id), ("@n", "Taxi 7 " + name))?[0];
            Assert.True(objectId != null, "no vehicle stored: " + b.Text);

            // The chosen schema travels in a cookie, since the grid requests below carry only a
            // date.
            b.SetCookie("SelectedTaxiSchema", schemaId);
            return (b, schemaId, typeId, objectId);
        }

        /// <summary>One of the wizard's employees ("Person 1" ...).</summary>
        static string Driver(string lastName) => (string)Db.Row("SELECT pkId FROM tblUsers WHERE fkCompanyId = @c AND FirstName = 'Person' AND LastName = @n", ("@c", Company.Id), ("@n", lastName))[0];

        [Fact]
        public void ShiftOnAVehicleIsBookedAndTheBookingMovedToAnotherDriver()
        {
            var (b, schemaId, typeId, objectId) = TaxiSchemaWithAVehicle();
            // The vehicle is put on the schema first, so that the grid has a row for it to hold
            // the shift.
            Assert.Equal(true, b.PageMethod("Ajax/taxi/BookableItemSchema.aspx/SetObjectsOnSchema", new { newObjects = new[] { objectId } }));     // "Lägg till fordon på schemat"

            // "Lägg till pass" on the vehicle's 14 May, "Boka förare", "Byt förare"
            Assert.Equal("ok", b.PageMethod(Menu + "addEventFromEventType", new { dataObj = new { eventTypeId = typeId, currentDate = "2031-05-14", objectId } }));
            // The shift is found by vehicle, schema and day, because addEventFromEventType answers
            // only "ok" and not the new id.
            string eventId = (string)Db.Row("SELECT pkId FROM tblEvent WHERE fkObjectId = @o AND fkSchemaId = @s AND dateStart = '2031-05-14'", ("@o", objectId), ("@s", schemaId))[0];
            string per1 = Driver("1"), per2 = Driver("2");
            // The driver is booked and then replaced, so the replacement has a booking to act on.
            Assert.Equal("ok", b.PageMethod(Menu + "BookStaffListToEvent", new { userlist = new[] { per1 }, dataObj = new { eventId } }));
            Assert.Equal("ok", b.PageMethod(Menu + "ReplaceUserOnEvent", new { oldUserId = per1, newUserId = per2, dataObj = new { eventId } }));

            // string_agg joins every mapped user id; an answer equal to per2 alone proves the swap
            // left exactly one mapping, and none for per1.
            Assert.Equal(per2, Db.Row("SELECT string_agg(fkUserId, ',') FROM tblEventUserMapping WHERE fkEventId = @e", ("@e", eventId))[0]);
            // The month grid is fetched for the shift's month; the lazy pattern stops at the first
            // closing div after the shift's div in that day's cell.
            var cell = Regex.Match(b.Get("Ajax/taxi/BookableItemSchema.aspx?d=2031-05-01").Html, "(?s)<td [^>]*data-date=\"2031-05-14\">\\s*<div class=\"pass[^\"]*\" data-eventid=\"" + eventId + "\".*?</div>");
            Assert.True(cell.Success, "the vehicle's row has no shift on 14 May: " + b.Text);
            // divBooked and the driver's user id show the booking in the cell, and 07:00-15:00
            // shows the template's hours.
            Assert.Contains("divBooked", cell.Value);
            Assert.Contains("data-userid=\"" + per2 + "\"", cell.Value);
            Assert.Contains("07:00-15:00", cell.Value);

            // the drivers' month ("Förare") has a row of the booked driver with the shift on its day
            var row = Regex.Match(b.Get("forare.aspx?d=2031-05-14").Html, "(?s)<tr><td>Person 2</td>(?:(?!</tr>).)*data-date=\"2031-05-14\"><div class=\"schema-event\" data-id=\"" + eventId + "\"");
            // The pattern may not cross a row end, so the day cell must sit in the same table row
            // as Person 2's name.
            Assert.True(row.Success, "the drivers' month has no row of Person 2 with the shift: " + b.Text);

            // the statistics count the booked shift in its hours, none the hour after
            var counts = (Dictionary<string, object>)b.PageMethod("Ajax/taxi/BookableItemSchemaStats.aspx/GetEventStatisticsForHighChartAsAjax", new { date = "2031-05-01" });
            // booked holds one count per hour of the month, counted from midnight on its first
            // day.
            var booked = ((object[])counts["booked"]).Cast<int>().ToList();
            // Day 14 starts 13 whole days after the first, so its midnight is index 13 × 24 = 312.
            int hour = 13 * 24;    // 14 May 00:00
            // Indexes 318, 319, 326 and 327 are 06:00, 07:00, 14:00 and 15:00. A 07:00-15:00 shift
            // counts from 07:00 through 14:00 and not at 06:00 or 15:00.
            Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { booked[hour + 6], booked[hour + 7], booked[hour + 14], booked[hour + 15] });
        }

        [Fact]
        public void BookingDialogBooksTheDriversTickedInItsList()
        {
            var (b, schemaId, typeId, objectId) = TaxiSchemaWithAVehicle();
            // The fixture is the same as in the first test, on the next day, so the two shifts do
            // not share a day even on the same vehicle.
            Assert.Equal(true, b.PageMethod("Ajax/taxi/BookableItemSchema.aspx/SetObjectsOnSchema", new { newObjects = new[] { objectId } }));
            Assert.Equal("ok", b.PageMethod(Menu + "addEventFromEventType", new { dataObj = new { eventTypeId = typeId, currentDate = "2031-05-15", objectId } }));
            string eventId = (string)Db.Row("SELECT pkId FROM tblEvent WHERE fkObjectId = @o AND fkSchemaId = @s AND dateStart = '2031-05-15'", ("@o", objectId), ("@s", schemaId))[0];
            string per3 = Driver("3"), per4 = Driver("4");

            // "Boka förare" with Person 3 and Person 4 ticked in the list: its button books the ticked boxes' drivers
            string dialog = b.Get("Ajax/taxi/BookStaff.aspx?eventId=" + eventId + "&d=2031-05-15").Html;
            // Each driver must appear as a checkbox of class cbUserToAdd whose value is their user
            // id.
            Assert.Contains("class=\"cbUserToAdd\" value=\"" + per3 + "\"", dialog);
            Assert.Contains("class=\"cbUserToAdd\" value=\"" + per4 + "\"", dialog);
            // BookDriver's script must read the ticked cbUserToAdd boxes; the next call then sends
            // those two ids as that script would.
            Assert.Contains("$('.cbUserToAdd:checked')", Regex.Match(dialog, "(?s)function BookDriver\\(\\).*?</script>").Value);
            Assert.Equal("ok", b.PageMethod(Menu + "BookStaffListToEvent", new { userlist = new[] { per3, per4 }, dataObj = new { eventId } }));

            // Both drivers must be mapped to the shift; the IN filter ignores any other mapping.
            Assert.Equal(2, Convert.ToInt32(Db.Row("SELECT count(*) FROM tblEventUserMapping WHERE fkEventId = @e AND fkUserId IN (@a, @b)", ("@e", eventId), ("@a", per3), ("@b", per4))[0]));
        }

        [Fact]
        public void DriverInfoShowsTheCompanysDriverAndNoUserOfAnotherCompany()
        {
            var b = Company.LogIn();
            // A driver of the logged-in company gets a heading with the name.
            Assert.Contains("<h3>Person 1", b.Get("Ajax/taxi/DriverInfo.aspx?userId=" + Driver("1")).Html);     // Dialog.js's "Förarinfo"

            string other = (string)Db.Row("SELECT pkId FROM tblUsers WHERE UserName = '__Global Admin'")[0];      // the system company's user
            // The same dialog is asked about a user outside the company.
            string info = b.Get("Ajax/taxi/DriverInfo.aspx?userId=" + other).Html;
            // No heading appears, and the dialog shows its no-driver text as if nobody were
            // booked.
            Assert.DoesNotContain("<h3>", info);
            Assert.Contains("Ingen förare är bokad.", info);
        }

        [Fact]
        public void ShiftImageWiderThanTheBoundIsDrawnAtTheDefaultWidth()
        {
            var b = Company.LogIn();
            // Both image handlers must obey the same width bound.
            foreach (string page in new[] { "EventImg.aspx", "EventImg.ashx" })
            {
                // The request asks for a 3000-pixel width and a 30-pixel height.
                byte[] png = b.Download("static/gfx/event/img/" + page + "?c=990000&p=bgE0.png&w=3000&h=30");
                // A PNG starts with an 8-byte signature and then the IHDR chunk's length and type.
                // Width and height are the big-endian ints at bytes 16-19 and 20-23, so 3000 falls
                // back to 35 while 30 is kept.
                Assert.Equal(new[] { 35, 30 }, new[] { png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] });    // IHDR
            }
        }

        [Fact]
        public void AShiftDeletedMeanwhileIsMadeAnewWhenItsEditIsSaved()
        {
            var (b, schemaId, typeId, objectId) = TaxiSchemaWithAVehicle();
            Assert.Equal(true, b.PageMethod("Ajax/taxi/BookableItemSchema.aspx/SetObjectsOnSchema", new { newObjects = new[] { objectId } }));
            Assert.Equal("ok", b.PageMethod(Menu + "addEventFromEventType", new { dataObj = new { eventTypeId = typeId, currentDate = "2031-05-16", objectId } }));
            // The query names no event id, so it also finds a shift stored with a new id.
            string sql = "SELECT pkId FROM tblEvent WHERE fkObjectId = @o AND fkSchemaId = @s AND dateStart = '2031-05-16'";
            string eventId = (string)Db.Row(sql, ("@o", objectId), ("@s", schemaId))[0];
            Assert.Equal("ok", b.PageMethod(Menu + "delEvent", new { dataObj = new { eventId } }));     // "Ta bort pass", in another window

            // The save sends the deleted shift's id with new times and must still answer "ok".
            Assert.Equal("ok", b.PageMethod(Menu + "CreateOrUpdateEvent", new { userId = "", date = "2031-05-16", row = 0, eventId, objectId, timeStart = "08:00", timeEnd = "16:00",
                text = "Dag", comment = "", color = "#3366cc", breakInMin = 0, breakStart = "", bgImage = "", saveAsTemplate = "", saveTemplateOnAllSchema = "" }));
            // A row for the vehicle, schema and day exists again after the save.
            Assert.NotNull(Db.Row(sql, ("@o", objectId), ("@s", schemaId)));
        }

        [Fact]
        public void StaticScheduleWizardPutsTheShiftOnEveryDayOfTheTickedVehicles()
        {
            var (b, schemaId, _, objectId) = TaxiSchemaWithAVehicle();
            // The wizard page must list the fixture's vehicle as an option to tick.
            Assert.Contains("value=\"" + objectId + "\"", b.Get("statisktschema.aspx").Html);      // the wizard lists the vehicle to tick

            // One shift definition covers three days and goes to one vehicle.
            object answer = b.PageMethod("Ajax/taxi/CreateEventsFromWizard.aspx/CreateEvents", new
            {
                incomingObj = new[] { new { EventStart = "06:00", EventEnd = "14:00", EventName = "Morgon", EventDescription = "", FromDate = "2031-06-01", ToDate = "2031-06-03" } },
                objectList = new[] { new { pkId = objectId } }
            });

            // The page method answers this fixed string on success.
            Assert.Equal("hej", answer);
            // The times are read through the event type, because the shift's start and end are
            // stored on its template.
            var days = Db.Row("SELECT count(*), min(e.dateStart), max(e.dateStart), min(t.TimeStart), max(t.TimeEnd) FROM tblEvent e JOIN tblEventType t ON t.pkId = e.fkEventTypeId " +
                "WHERE e.fkObjectId = @o AND e.fkSchemaId = @s", ("@o", objectId), ("@s", schemaId));
            // The count is converted to int so that it equals the boxed 3 in the expected array.
            days[0] = Convert.ToInt32(days[0]);
            // The range is inclusive: the first to the third day gives three shifts, one per day,
            // all 06:00-14:00.
            Assert.Equal(new object[] { 3, new DateTime(2031, 6, 1), new DateTime(2031, 6, 3), new TimeSpan(6, 0, 0), new TimeSpan(14, 0, 0) }, days);
            // Each of the three shifts shows its hours once in that month's grid.
            Assert.Equal(3, Regex.Matches(b.Get("Ajax/taxi/BookableItemSchema.aspx?d=2031-06-01").Html, "06:00-14:00</div>").Count);
        }
    }
}
