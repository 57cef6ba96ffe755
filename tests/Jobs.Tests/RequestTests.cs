/*
 * Every test makes its own schema in the shared company through Schema, which puts the given
 * employees and the admin on it, and employees act on that schema through LogInTo. Shifts and
 * needs come from NewShift through the schedule proxy. The grid screens are driven by GridPost and
 * Cell, which read the postback target and the cell dates from the rendered HTML, so they depend
 * on that markup. Most outcomes are checked on database rows rather than on the pages alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Jobs.Tests.ScheduleTests;

namespace Jobs.Tests
{
    /// <summary>
    /// The screens of needs and requests, in the shared company: the needs grid, the queue of a need, a job request booked
    /// by its code, a shift given away and accepted, a swap, absence, a wish and a rolling schema; each through the posts of
    /// its screen's fields (the grid's postbacks) or the page methods its dialog's script calls.
    /// </summary>
    public class RequestTests
    {
        /// <summary>
        /// The password LogInTo signs employees in with.
        /// </summary>
        const string EmployeePassword = "Anst.lld1";
        /// <summary>
        /// Days of the shared test week, counted from ScheduleTests.Monday (1, 3 and 5 days on) and
        /// formatted yyyy-MM-dd like the dates the page methods take.
        /// </summary>
        static readonly string Tuesday = DateTime.Parse(Monday).AddDays(1).ToString("yyyy-MM-dd");
        static readonly string Thursday = DateTime.Parse(Monday).AddDays(3).ToString("yyyy-MM-dd");
        static readonly string Saturday = DateTime.Parse(Monday).AddDays(5).ToString("yyyy-MM-dd");

        /// <summary>
        /// Appends the first six hex digits of a new GUID, so names made in the shared company
        /// differ between tests and runs.
        /// </summary>
        static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>The admin's browser with a new schema of his chosen, the given employees put on it.</summary>
        static (Browser b, string schemaId) Schema(string name, string queueUserIds = "", params string[] users)
        {
            var b = Company.LogIn();
            // queueUserIds goes straight on to NewSchema; the queue test passes Eva's id here as
            // well as in users.
            string schemaId = NewSchema(b, Company.Id, Unique(name), Company.AdminId, queueUserIds);
            // The admin is appended to the given users, so a call with none still puts the admin
            // on the schema; the page method's answer is not checked.
            b.PageMethod(Proxy + "SetUsersOnSchema", new { newUsers = users.Concat(new[] { Company.AdminId }).ToArray() });
            return (b, schemaId);
        }

        static Browser LogInTo(string schemaId, string userName)
        {
            var b = JobTests.LogIn(userName, EmployeePassword);
            // Later pages and page methods of this browser send the cookie, which is how an
            // employee's calls reach the test's schema.
            b.SetCookie("SelectedSchema", schemaId);
            return b;
        }

        /// <summary>
        /// CreateOrUpdateEvent answers "ok_" followed by the event id, and Substring(3) cuts off
        /// those three characters.
        /// </summary>
        static string NewShift(Browser b, string userId, string date, string start, string end) =>
            ((string)b.PageMethod(Proxy + "CreateOrUpdateEvent", new { eventInfo = Shift(userId, date, start, end, "Lager") })).Substring(3);

        /// <summary>A postback of the wish and needs grid (ctrlSchemaType1) as its menus' script makes it.</summary>
        static void GridPost(Browser b, string arg, params (string, string)[] fields)
        {
            // The control's postback target lives in the data-postback attribute of the element
            // with class schemaType1; if the attribute is missing, Value is empty and the post
            // names no target.
            string grid = Regex.Match(b.Html, "class=\"schemaType1\" data-postback=\"([^\"]+)\"").Groups[1].Value;
            // WebForms postback: __EVENTTARGET names the control and __EVENTARGUMENT the menu
            // command, followed by the hidden fields the command reads.
            b.Post(new[] { ("__EVENTTARGET", grid), ("__EVENTARGUMENT", arg) }.Concat(fields).ToArray());
        }

        /// <summary>The day of a cell in the user's row of the grid (an argument its click hands the menu), by its place in the row.</summary>
        static string Cell(Browser b, string userId, int day) =>
            Regex.Matches(b.Html, "openContextMenu\\(this,'" + userId + "','([^']*)'")[day].Groups[1].Value;

        [Fact]
        public void AdminMakesANeedOnTheNeedsGridAndSavesIt()
        {
            // No employees are given, so only the admin is put on this schema.
            var (b, schemaId) = Schema("Behov");
            b.Get("Behovsschema.aspx");
            b.Post(("addUser", "Lägg till rad"));

            // Rows of the needs grid belong to this hidden per-company user, so needs are events
            // of that user.
            string needsUser = Id("SELECT pkId FROM tblUsers WHERE UserName = '__StaffNeedsUser' AND fkCompanyId = @c", ("@c", Company.Id));
            string date = Cell(b, needsUser, 2);                               // the row's Wednesday
            // The first addEvent menu entry on the page supplies the event type, matched as a
            // 36-character GUID.
            string typeId = Regex.Match(b.Html, "addEvent:([0-9a-f-]{36})").Groups[1].Value;
            // The hidden fields tell the command which user, date and row the new event goes to.
            GridPost(b, "addEvent:" + typeId, ("hbCurrentUserId", needsUser), ("hbCurrentUserDate", date), ("hbCurrentRow", "0"));
            // Only after this Spara post does the test expect the event in tblEvent.
            b.Post(("btnUpdate", "Spara"));

            Assert.Equal(new object[] { needsUser, DateTime.Parse(date) }, Db.Row("SELECT fkUserId, dateStart FROM tblEvent WHERE fkSchemaId = @s AND fkEventTypeId = @t",
                ("@s", schemaId), ("@t", typeId)));
        }

        [Fact]
        public void AdminAddsAnEmployeeToTheNeedsGridThroughItsAddUserDialog()
        {
            var (b, _) = Schema("Tillägg");
            string userId = UsersTests.NewEmployee(b, "Ulla", "0701" + new Random().Next(100000, 999999)).userId;
            b.Get("Behovsschema.aspx");
            Assert.DoesNotContain("openUserMenu(this, '" + userId + "'", b.Html);

            // The third argument of the dialog's script call is the postback target its add button
            // uses.
            string dialog = Regex.Match(b.Html, "ctrlAddUserDialogAdd\\('[^']*', '[^']*', '([^']+)'\\)").Groups[1].Value;
            // addUsers:1 with the id in hbUsersToAdd is the post the dialog's add button makes.
            b.Post(("__EVENTTARGET", dialog), ("__EVENTARGUMENT", "addUsers:1"), ("hbUsersToAdd", userId));

            Assert.Contains("openUserMenu(this, '" + userId + "'", b.Html);     // the grid rendered anew with his row
        }

        [Fact]
        public void EmployeeQueuesForANeedAndTheAdminBooksHimFromTheQueue()
        {
            var b0 = Company.LogIn();
            var (evaUser, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            // Eva is passed both as queue user and as a user on the schema.
            var (b, schemaId) = Schema("Kö", eva, eva);
            // The week answer's staffNeedUserDynamic entry gives the id of the schema's needs row;
            // a shift made on that row is a need, not a shift of a person.
            var week = (Dictionary<string, object>)b.PageMethod(Proxy + "GetEventsFromDate", new { startdate = Monday, days = 7, skipRollOut = "", imageLinkStyle = "" });
            string needId = NewShift(b, (string)((Dictionary<string, object>)week["staffNeedUserDynamic"])["id"], Tuesday, "10:00", "14:00");
            string typeId = Id("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @id", ("@id", needId));
            // Eva queues from her own browser, which carries the schema cookie; ret 0 is the
            // expected answer.
            Assert.Equal(0, ((Dictionary<string, object>)LogInTo(schemaId, evaUser).PageMethod(Proxy + "StaffNeedsQueueUser", new { currentUser = eva, eventId = needId }))["ret"]);

            b.Get("Ajax/V2/NeedEventQueue.aspx?d=" + Tuesday + "&eid=" + needId + "&etid=" + typeId + "&dc=0");
            Assert.Contains("book('" + eva + "')", b.Html);
            // The first Id in the dialog's eventsToBook array is the free event that the booking
            // fills.
            string free = Regex.Match(b.Html, "var eventsToBook = \\[\\{\"Id\":\"([^\"]+)\"").Groups[1].Value;
            var booked = (Dictionary<string, object>)b.PageMethod(Proxy + "StaffNeedsQueueBookUser", new { userToBook = eva, eventTypeId = typeId, eventDate = Tuesday, eventId = free });

            Assert.Equal("Användare bokad", booked["message"]);
            // The booked event points back to the need through fkOriginalNeedEventId.
            Assert.Equal(new object[] { DateTime.Parse(Tuesday), schemaId }, Db.Row("SELECT dateStart, fkSchemaId FROM tblEvent WHERE fkUserId = @u AND fkOriginalNeedEventId = @n", ("@u", eva), ("@n", needId)));
        }

        [Fact]
        public void JobRequestSentToAnEmployeeIsBookedByItsCode()
        {
            var b0 = Company.LogIn();
            var (_, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (b, schemaId) = Schema("Förfrågan", "", eva);

            b.Get("Ajax/V2/JobbRequest.aspx?d=" + Thursday);
            Assert.Contains("class=\"cbUserToAdd\" value=\"" + eva + "\"", b.Html);
            // The first option of the event type menu supplies the type.
            string typeId = Regex.Match(b.Html, "<select id=\"selEventType\"[^>]*>\\s*<option value=\"([^\"]+)\"").Groups[1].Value;
            // One request event is made on the Thursday, and its id is returned.
            string eventId = (string)b.PageMethod("Ajax/V2/JobbRequest.aspx/CreateJobRequestEvent", new { date = Thursday, eventTypeId = typeId, day = 0, eventCount = 1 });
            Assert.Equal("ok", b.PageMethod("Ajax/V2/JobbRequest.aspx/SendJobRequestBulk", new { userIds = new[] { eva }, eventId, timeToSendSms = 0, sendSms = true, sendEmail = false }));
            // The request code is stored per event and recipient.
            string code = (string)Db.Row("SELECT requestCode FROM tblRequestEventMapping WHERE fkEventId = @e AND fkUserId = @u", ("@e", eventId), ("@u", eva))[0];
            Assert.NotNull(SmsTests.SentSms("0709876543", "Svara " + code + " "));       // the reply is the code alone

            // A fresh Browser has no session, so the code alone must be enough to book.
            var visitor = new Browser().Get("Ajax/BookEvent.aspx?rCode=" + code);      // the link of the request, no login
            Assert.Contains("Vill du ta passet?", visitor.Text);
            visitor.PageMethod("Ajax/BookEvent.aspx/BookEventByRequest", new { rCode = code });

            // Booking by code turns the request event into Eva's shift on that day.
            Assert.Equal(new object[] { eva, DateTime.Parse(Thursday), schemaId }, Db.Row("SELECT fkUserId, dateStart, fkSchemaId FROM tblEvent WHERE pkId = @e", ("@e", eventId)));
        }

        [Fact]
        public void AJobRequestMovedOntoABusyDayIsRefusedAndKeepsItsRequest()
        {
            var b0 = Company.LogIn();
            var (_, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (b, _) = Schema("Förfrågan flytt", "", eva);
            // Eva's own shift makes the Thursday busy and also supplies an event type for the
            // request.
            string typeId = Id("SELECT fkEventTypeId FROM tblEvent WHERE pkId = @e", ("@e", NewShift(b, eva, Thursday, "08:00", "16:00")));
            string eventId = (string)b.PageMethod("Ajax/V2/JobbRequest.aspx/CreateJobRequestEvent", new { date = Thursday, eventTypeId = typeId, day = 0, eventCount = 1 });
            Assert.Equal("ok", b.PageMethod("Ajax/V2/JobbRequest.aspx/SendJobRequestBulk", new { userIds = new[] { eva }, eventId, timeToSendSms = 0, sendSms = false, sendEmail = false }));

            // With doubleBookCheck on, a move onto the day she already works must not answer "ok".
            Assert.NotEqual("ok", b.PageMethod(Proxy + "MoveEvent", new { date = Thursday, eventId, userId = eva, isStaffNeeds = false, isWorkRequest = true, doubleBookCheck = true }));
            // The refused move leaves her request mapping in place.
            Assert.NotNull(Db.Row("SELECT pkId FROM tblRequestEventMapping WHERE fkEventId = @e AND fkUserId = @u", ("@e", eventId), ("@u", eva)));
            Assert.Equal("ok", b.PageMethod(Proxy + "MoveEvent", new { date = Saturday, eventId, userId = eva, isStaffNeeds = false, isWorkRequest = true, doubleBookCheck = true }));
            Assert.Null(Db.Row("SELECT pkId FROM tblRequestEventMapping WHERE fkEventId = @e", ("@e", eventId)));     // a move that is made clears them
        }

        [Fact]
        public void EmployeeGivesAShiftToAColleagueWhoAcceptsIt()
        {
            var b0 = Company.LogIn();
            var (evaUser, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (olleUser, olle) = StaffNeedTests.Employee(b0, "Olle", "0708765432");
            var (b, schemaId) = Schema("Ge bort", "", eva, olle);
            string shift = NewShift(b, eva, Thursday, "08:00", "16:00");

            // The give dialog, opened for her shift, must offer Olle as a receiver.
            var e = LogInTo(schemaId, evaUser).Get("Ajax/V2/GiveEvent.aspx?eid=" + shift);
            Assert.Contains("<option value=\"" + olle + "\">", e.Html);
            // With SMS and e-mail off, the request reaches Olle only as the internal message read
            // next.
            Assert.Equal("ok", e.PageMethod("Ajax/V2/GiveEvent.aspx/SendGiveEventRequest", new { userId = olle, eventId = shift, timeToSendSms = 0, sendSms = false, sendEmail = false }));
            string mail = (string)Db.Row("SELECT Body FROM tblMsg WHERE fkUserIdTo = @o AND Subject = 'Ge bort pass'", ("@o", olle))[0];
            // The accept code is the argument of the acceptEventFromUser call inside the message
            // body.
            string code = Regex.Match(mail, "acceptEventFromUser\\(\"(\\w+)\"\\)").Groups[1].Value;

            var o = LogInTo(schemaId, olleUser);                               // acceptEventFromUser(code), as core/Dialog.js runs it
            // The answer is an array: element 0 holds the move (date, eventId, userId), and
            // element 1 holds the giver (parentUserId) and the event.
            var given = ((object[])o.PageMethod("Ajax/AcceptGivenEvent.aspx/AcceptGivenEvent", new { rCode = code })).Cast<Dictionary<string, object>>().ToArray();
            // The shift is moved first, then the giver is told, in the order the dialog script
            // makes these calls.
            Assert.Equal("ok", o.PageMethod(Proxy + "MoveEvent", new { date = given[0]["date"], eventId = given[0]["eventId"], userId = given[0]["userId"], isStaffNeeds = false, isWorkRequest = false, doubleBookCheck = true }));
            Assert.Equal("ok", o.PageMethod("Ajax/V2/GiveEvent.aspx/MailAndLogGiveEventAccepted", new { eventGiverId = given[1]["parentUserId"], eventId = given[1]["eventId"] }));

            Assert.Equal(olle, Id("SELECT fkUserId FROM tblEvent WHERE pkId = @e", ("@e", shift)));
            Assert.NotNull(Db.Row("SELECT pkId FROM tblMsg WHERE fkUserIdTo = @u AND fkUserIdFrom = @o AND Body LIKE '%har accepterat%'", ("@u", eva), ("@o", olle)));
        }

        [Fact]
        public void AShiftGivenWithSmsIsTextedToTheColleague()
        {
            var b0 = Company.LogIn();
            var (evaUser, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            // A random number, so SentSms matches only this run's text.
            string phone = "0708" + new Random().Next(100000, 999999);
            var (_, olle) = StaffNeedTests.Employee(b0, "Olle", phone);
            var (b, schemaId) = Schema("Ge bort sms", "", eva, olle);
            string shift = NewShift(b, eva, Thursday, "08:00", "16:00");

            var e = LogInTo(schemaId, evaUser).Get("Ajax/V2/GiveEvent.aspx?eid=" + shift);
            Assert.Equal("ok", e.PageMethod("Ajax/V2/GiveEvent.aspx/SendGiveEventRequest", new { userId = olle, eventId = shift, timeToSendSms = 0, sendSms = true, sendEmail = false }));
            // The SMS is found by number and a fragment of its text.
            Assert.NotNull(SmsTests.SentSms(phone, "vill ge dig ett pass"));
        }

        [Fact]
        public void EmployeeAsksToSwapShiftsAndTheAdminGrantsIt()
        {
            var b0 = Company.LogIn();
            var (evaUser, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (_, olle) = StaffNeedTests.Employee(b0, "Olle", "0708765432");
            var (b, schemaId) = Schema("Byte", "", eva, olle);
            string evasShift = NewShift(b, eva, Tuesday, "08:00", "12:00"), ollesShift = NewShift(b, olle, Thursday, "13:00", "17:00");

            var e = LogInTo(schemaId, evaUser);
            e.Get("Ajax/userChangeRequestDialog_v2.aspx?eid=" + evasShift);
            // Eva's own shift is stored in her session before the second dialog is opened; that
            // dialog reads it back.
            e.PageMethod("Ajax/userChangeRequestDialog_v2.aspx/StoreEventIdByUserRequest", new { eId = evasShift });
            e.Get("Ajax/userChangeRequestDialog.aspx?s=1&eid=" + ollesShift);
            // The stored id reaches the second dialog's script as the event to swap from, with
            // Olle's shift as the swap target.
            Assert.Contains("eventId: '" + evasShift + "', swapEventId: eventId", e.Html);
            Assert.Equal("ok", e.PageMethod(Proxy + "SendUserSwapEvent", new { eventId = evasShift, swapEventId = ollesShift, msgBody = "Tandläkare" }));
            string mail = (string)Db.Row("SELECT Body FROM tblMsg WHERE fkUserIdTo = @a AND fkUserIdFrom = @e AND Subject = 'Förfrågan om passbyte'", ("@a", Company.AdminId), ("@e", eva))[0];
            // The approval code is the argument of allowSwapEventByUser in the message to the
            // admin.
            string code = Regex.Match(mail, "allowSwapEventByUser\\('(\\w+)'\\)").Groups[1].Value;

            // sw=1 opens the request as a swap.
            Assert.Contains("Vill du godkänna passbytet?", b.Get("Ajax/ManageTimeOffRequest.aspx?sw=1&a=0&rCode=" + code).Text);
            // deny "0" grants the swap; the answer is markup styled green.
            Assert.Contains("color:green", (string)b.PageMethod("Ajax/ManageTimeOffRequest.aspx/AllowSwapRequest", new { rCode = code, deny = "0" }));

            // The two shifts have changed owners.
            Assert.Equal(olle, Id("SELECT fkUserId FROM tblEvent WHERE pkId = @e", ("@e", evasShift)));
            Assert.Equal(eva, Id("SELECT fkUserId FROM tblEvent WHERE pkId = @e", ("@e", ollesShift)));
        }

        [Fact]
        public void AdminDeniesASwapAndTheRequestIsMarkedHandled()
        {
            var b0 = Company.LogIn();
            var (evaUser, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (_, olle) = StaffNeedTests.Employee(b0, "Olle", "0708765432");
            var (b, schemaId) = Schema("Nekat byte", "", eva, olle);
            string evasShift = NewShift(b, eva, Tuesday, "08:00", "12:00"), ollesShift = NewShift(b, olle, Thursday, "13:00", "17:00");

            var e = LogInTo(schemaId, evaUser);
            e.PageMethod("Ajax/userChangeRequestDialog_v2.aspx/StoreEventIdByUserRequest", new { eId = evasShift });
            Assert.Equal("ok", e.PageMethod(Proxy + "SendUserSwapEvent", new { eventId = evasShift, swapEventId = ollesShift, msgBody = "Tandläkare" }));
            string mail = (string)Db.Row("SELECT Body FROM tblMsg WHERE fkUserIdTo = @a AND fkUserIdFrom = @e AND Subject = 'Förfrågan om passbyte'", ("@a", Company.AdminId), ("@e", eva))[0];
            string code = Regex.Match(mail, "allowSwapEventByUser\\('(\\w+)'\\)").Groups[1].Value;

            // deny "1" refuses the swap, yet the answer is still styled green.
            Assert.Contains("color:green", (string)b.PageMethod("Ajax/ManageTimeOffRequest.aspx/AllowSwapRequest", new { rCode = code, deny = "1" }));
            // The admin's request message is found by the code in requestMapId, and its subject is
            // marked handled.
            Assert.Equal("Förfrågan om passbyte (behandlad)", Db.Row("SELECT Subject FROM tblMsg WHERE requestMapId = @c", ("@c", code))[0]);
        }

        /// <summary>
        /// Fields of the absence dialog. An empty eventId means a day without a shift:
        /// hfHadOriginEvent becomes "0" and selAbsenceType "1" (otherwise "1" and "2"). The times
        /// are fixed at 08:00 to 16:00 with no break.
        /// </summary>
        static Dictionary<string, string> Absence(string eventId, string userId, string date, string absenceId, string name) => new Dictionary<string, string>
        {
            ["eventId"] = eventId, ["hfHadOriginEvent"] = eventId == "" ? "0" : "1", ["selAbsence"] = absenceId, ["selAbsenceType"] = eventId == "" ? "1" : "2", ["hfAbsenceName"] = name,
            ["dp_dpStart"] = "", ["dp_dpStop"] = "", ["tpAbsenceStartTime_hf"] = "08:00", ["tpAbsenceEndTime_hf"] = "16:00", ["hbCurrentUserDate"] = date, ["hbCurrentUserId"] = userId,
            ["hfEventTypeTimeEnd"] = "16:00:00", ["hfEventTypeTimeStart"] = "08:00:00", ["hfEventBreakInMinutes"] = "0", ["cbCreateNeedFromAbsence"] = "false", ["cbDeleteOriginalNeed"] = "false",
            ["hfCreateNewAbsenceEvents"] = "", ["hfCreateNewAbsenceEventsOnEmpty"] = ""
        };

        [Fact]
        public void AdminSetsAbsenceOnAShiftAndOnADayWithoutOne()
        {
            var b0 = Company.LogIn();
            var (_, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (b, schemaId) = Schema("Frånvaro", "", eva);
            string shift = NewShift(b, eva, Thursday, "08:00", "16:00");

            Assert.Contains("Semester", b.Get("Ajax/V2/EventAbsence.aspx?eid=" + shift + "&d=" + Thursday + "&uid=" + eva).Text);
            // Absence id "2" is sent under the name Semester.
            Assert.Equal("ok", b.PageMethod(Proxy + "AddAbsence", new { dataObj = Absence(shift, eva, Thursday, "2", "Semester") }));
            // An absence on an existing shift covers the whole event.
            Assert.Equal(new object[] { 2, true }, Db.Row("SELECT fkAbsenceId, isWholeEvent FROM tblEventAbsence WHERE fkEventId = @e", ("@e", shift)));

            // The dialog for a day without a shift is opened before the absence event is created,
            // as the screen does.
            b.Get("Ajax/V2/EventAbsenceOnEmpty.aspx?d=" + Saturday + "&uid=" + eva);
            Assert.Equal("ok", b.PageMethod(Proxy + "CreateAbsenceEvent", new { dataObj = Absence("", eva, Saturday, "1", "VAB") }));
            // A new event on the Saturday in the test's schema carries absence 1.
            Assert.Equal(1, Db.Row("SELECT a.fkAbsenceId FROM tblEvent e JOIN tblEventAbsence a ON a.fkEventId = e.pkId WHERE e.fkUserId = @u AND e.dateStart = @d AND e.fkSchemaId = @s",
                ("@u", eva), ("@d", DateTime.Parse(Saturday)), ("@s", schemaId))[0]);
        }

        [Fact]
        public void AKomptidAbsenceSavedAgainIsChargedOnceHoweverManyNewerOvertimeEntries()
        {
            var b0 = Company.LogIn();
            var (_, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (b, _) = Schema("Kompledig", "", eva);
            string shift = NewShift(b, eva, Thursday, "08:00", "16:00");
            // Absence id "9", Kompledig, is set on the 8-hour shift.
            Assert.Equal("ok", b.PageMethod(Proxy + "AddAbsence", new { dataObj = Absence(shift, eva, Thursday, "9", "Kompledig") }));
            // 08:00 to 16:00 is 480 minutes, so the overtime balance drops to -480.
            Assert.Equal(-480, Db.Row("SELECT saldo FROM tblOvertime WHERE fkUserId = @u", ("@u", eva))[0]);
            // Each row copies Eva's overtime id, has saldo 0 and trigger 3, and is dated one
            // second ahead, so all 50 are newer than the first charge.
            for (int i = 0; i < 50; i++)      // the company's overtime history grows past 50 newer entries
                Db.Execute("INSERT INTO tblOvertimeHistory (fkOvertimeId, fkUserId, fkEventId, saldo, createdDate, createdBy, modifiedDate, modifiedBy, fkTriggerId) " +
                    "SELECT pkId, fkUserId, '', 0, @d, fkUserId, @d, fkUserId, 3 FROM tblOvertime WHERE fkUserId = @u", ("@u", eva), ("@d", DateTime.Now.AddSeconds(1)));

            // The same absence is saved again on the same shift.
            Assert.Equal("ok", b.PageMethod(Proxy + "AddAbsence", new { dataObj = Absence(shift, eva, Thursday, "9", "Kompledig") }));
            // The balance still shows one charge of 480 minutes, not two.
            Assert.Equal(-480, Db.Row("SELECT saldo FROM tblOvertime WHERE fkUserId = @u", ("@u", eva))[0]);
        }

        [Fact]
        public void EmployeeAddsAWishThatTheWishScheduleShows()
        {
            var b0 = Company.LogIn();
            var (evaUser, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (_, schemaId) = Schema("Önskan", "", eva);
            var e = LogInTo(schemaId, evaUser);

            // a=8 opens the dialog for a wish to work.
            Assert.Contains("Ange när du vill arbeta", e.Get("Ajax/V2/AvailableManager.aspx?a=8&d=" + Saturday).Text);
            // Classification "8" marks the event as a wish to work; the colour is the one checked
            // on the wish schedule.
            Assert.Equal("ok", e.PageMethod(Proxy + "CreateOrUpdateUserWishEvent", new { eventId = "", FkEventTypeClassification = "8", timeStart = "08:00", timeEnd = "12:00",
                comment = "Gärna", name = "Vill arbeta", color = "00C000", date = Saturday, dateStart = Saturday, dateEnd = Saturday }));

            // The wish is stored as an event whose type has classification 8.
            Assert.Equal(8, Db.Row("SELECT t.fkEventTypeClassificationId FROM tblEvent e JOIN tblEventType t ON t.pkId = e.fkEventTypeId WHERE e.fkUserId = @u AND e.dateStart = @d",
                ("@u", eva), ("@d", DateTime.Parse(Saturday)))[0]);
            e.Get("onskeschema.aspx?d=" + Saturday);
            Assert.Contains("Önskeschema", e.Text);
            Assert.Contains("EventImg.ashx?c=00C000", e.Html);                  // the wish drawn in its row
        }

        [Fact]
        public void AdminBuildsARollingSchemaWhoseShiftsAreRolledOut()
        {
            var b0 = Company.LogIn();
            var (_, eva) = StaffNeedTests.Employee(b0, "Eva", "0709876543");
            var (b, schemaId) = Schema("Rullande", "", eva);
            string name = Unique("Rullning");

            b.Get("rullande-schema.aspx");
            // Makes the rolling schema's named item, to which the grid posts below apply.
            b.Post(("tbNewItem", name), ("btnAdd", "Lägg till"));
            // Puts Eva on the rolling grid through its add-users command.
            GridPost(b, "addUsers:1", ("cbUsersToAdd", eva));
            string date = Cell(b, eva, 0);                                     // Eva's Monday
            string typeId = Regex.Match(b.Html, "addEvent:([0-9a-f-]{36})").Groups[1].Value;
            // The event is added to her first cell, in row 0.
            GridPost(b, "addEvent:" + typeId, ("hbCurrentUserId", eva), ("hbCurrentUserDate", date), ("hbCurrentRow", "0"));
            // Saving with a 28-day range rolls the rows out from the template day.
            b.Post(("from", DateTime.Parse(date).ToString("yyyy-MM-dd")), ("to", DateTime.Parse(date).AddDays(28).ToString("yyyy-MM-dd")), ("btnUpdate", "Spara"));

            // The rolling item is saved under the test's schema.
            Assert.NotNull(Db.Row("SELECT pkId FROM tblSchemaRepeater WHERE Name = @n AND fkSchemaId = @s", ("@n", name), ("@s", schemaId)));
            // The first event of that type after the template day falls 7 days later, so the week
            // was rolled out weekly.
            Assert.Equal(DateTime.Parse(date).AddDays(7), Db.Row("SELECT dateStart FROM tblEvent WHERE fkUserId = @u AND fkSchemaId = @s AND fkEventTypeId = @t AND dateStart > @d ORDER BY dateStart",
                ("@u", eva), ("@s", schemaId), ("@t", typeId), ("@d", DateTime.Parse(date)))[0]);
        }
    }
}
