/*
 * Drives the time screens of the shared company through form posts, which keep the page's own
 * fields, and through the page methods their scripts call. Each test makes a fresh employee with
 * the admin's session and acts either as that employee or as the admin. It then checks the stored
 * rows in tblStaffTime, tblAttestedTimes, tblEvent, tblProjectActivity and the event type joined
 * to an event, or the page HTML. Stamp builds the clock dialog's parameters, and SchemaId resolves
 * the Testschema of the shared company. Several tests read ids back from the HTML, with regular
 * expressions, before passing them to the next page method, so the order of calls within a test
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The time screens of the shared company, through their own posts and the page methods their script calls: the stamp
    /// clock (its settings on ~/stampelklocka.aspx, the clock buttons on the start page, its dialog
    /// ~/Ajax/StaffTimerLoginExtended.aspx, the ledger's list of who is in and the admin's clock-out dialog), attest
    /// (~/attest.aspx lists the users of a period, one user's times attested and a break adjusted), the week report
    /// (~/tidrapport.aspx) with the reported-time list's totals (~/rapporteradtid.aspx), and the quick add of an activity.
    /// </summary>
    public class TimeScreenTests
    {
        /// <summary>
        /// Prefix of the clock dialog's page methods; a method name is appended to each call.
        /// </summary>
        const string Clock = "Ajax/StaffTimerLoginExtended.aspx/";
        /// <summary>
        /// Prefix of the page methods shared by the week report, the customer and project quick
        /// adds, and attest of reported time.
        /// </summary>
        const string UpdateDb = "ajax/UpdateDB.aspx/";

        /// <summary>An employee (level 100, a personal number of his own) made by the admin on ~/personal.aspx.</summary>
        static (string userName, string userId) Employee(Browser admin, string first, string last) =>
            UsersTests.NewEmployee(admin, first, "", ("tbLastname", last), ("tbPersonalNumber2", new Random().Next(1000, 9999).ToString()));

        /// <summary>
        /// Looks up by schema name and the company's stations, so it finds the shared company's
        /// Testschema even when other companies have one.
        /// </summary>
        static string SchemaId() => ScheduleTests.Id("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE t.fkCompanyId = @c AND s.name = 'Testschema'",
            ("@c", Company.Id));

        /// <summary>
        /// Sends ten parameters to a Login method. Every other method gets the eight that remain
        /// after the two keys starting with "forgot" are dropped. "--:--" is sent as the desired
        /// time and reason as 0, and the logout day is today.
        /// </summary>
        static object Stamp(Browser e, string method, string userId, string comment, string eventId) => e.PageMethod(Clock + method, new Dictionary<string, object>
        {
            ["userid"] = userId, ["timeDesired"] = "--:--", ["coment"] = comment, ["reason"] = 0, ["logout"] = false, ["eventId"] = eventId, ["schemaId"] = SchemaId(),
            ["dateLogout"] = DateTime.Today.ToString("yyyy-MM-dd"), ["forgotToLogInDesired"] = "", ["forgotToLogOutDesired"] = ""
        }.Where(a => method.StartsWith("Login") || !a.Key.StartsWith("forgot")).ToDictionary(a => a.Key, a => a.Value));

        [Fact]
        public void EmployeeClocksInTakesABreakAndClocksOutAndTheAdminClocksHimOut()
        {
            var admin = Company.LogIn();
            var (employee, employeeId) = Employee(admin, "Bertil", "Berg");
            admin.Get("stampelklocka.aspx");
            // Posts the whole settings form back, so that fields not named here keep their current
            // values. The five fields that end in these names are taken out and then added again
            // with new values.
            var settings = AttestTests.FormFields(admin).Where(f => !Regex.IsMatch(f.Item1, @"\$(tbCompanyName|tbMinFlex|ddlAllowStafftimeBreaks|ddlForceComments|ddlAllowEventCreation)$")).ToList();
            settings.AddRange(new[] { ("tbCompanyName", "Testbolaget AB"), ("tbMinFlex", "10"), ("ddlAllowStafftimeBreaks", "True"), ("ddlForceComments", "False"),
                ("ddlAllowEventCreation", "True"), ("btnSaveInfo", "Spara") });
            admin.Post(settings.ToArray());
            var info = Db.Row("SELECT allowStaffTimerBreaks, forceComments, allowStaffTimerCreateEvents, staffTimerTimeOffset FROM tblCompanyStaffTimerInfo WHERE fkCompanyId = @c", ("@c", Company.Id));
            // The minimum flex of 10 is stored as staffTimerTimeOffset. The three dropdowns are
            // stored as the booleans true, false and true.
            Assert.Equal(new object[] { true, false, true, 10 }, info);

            var e = JobTests.LogIn(employee, TimeReportTests.EmployeePassword);
            // The stamp-clock cookie names the company and turns breaks on, so that the clock's
            // break buttons can appear for this session.
            e.SetCookie("StaffTimerIxnerix", "companyId=" + Company.Id + "&createNewUser=False&newEmployeeGroup=&stationId=-1&schemaId=-1&breaks=True");
            // Before clocking in, the start page offers to clock in.
            Assert.Contains("Du är inte instämplad. Stämpla in", e.Get("adminStart.aspx").Text);
            Assert.Contains("Stämpla in", e.Get("Ajax/StaffTimerLoginExtended.aspx?o=false").Text);
            // The event id -1 is sent for the first clock-in.
            Assert.Equal("ok", Stamp(e, "LoginStaffTimerEventExtended", employeeId, "Morgon", "-1"));
            e.Get("adminStart.aspx");
            // The open staff time's id is read from the break button's call on the start page, the
            // only place in this flow where it shows.
            string staffTimeId = Regex.Match(e.Html, "StaffTimerBreak\\('([^']+)', '" + employeeId + "'\\)").Groups[1].Value;
            Assert.True(staffTimeId != "", "no break button: " + e.Text);
            // The same call toggles the break. It answers "0" when the break starts, with the page
            // then saying a break is running, and "1" when the break ends.
            Assert.Equal("0", e.PageMethod(Clock + "AddBreakWhileLoggedIn", new { staffTimeId, userId = employeeId }));
            Assert.Contains("Du har rast. Avsluta rast", e.Get("adminStart.aspx").Text);
            Assert.Equal("1", e.PageMethod(Clock + "AddBreakWhileLoggedIn", new { staffTimeId, userId = employeeId }));
            Assert.Contains("Du stämplade in:", e.Get("Ajax/StaffTimerLoginExtended.aspx?o=false").Text);
            Assert.Equal("ok", Stamp(e, "LogoutStaffTimerEventExtended", employeeId, "Kväll", ""));
            var stamp = Db.Row("SELECT ComentIn, ComentOut, DateOut FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId));
            // DateOut is compared by its date only, because the clock-out time is the moment of
            // the call.
            Assert.Equal(new object[] { "Morgon", "Kväll", DateTime.Today }, new[] { stamp[0], stamp[1], ((DateTime)stamp[2]).Date });
            // The two toggles leave two break rows on the staff time.
            Assert.Equal(2, Db.Row("SELECT count(*) FROM tblStaffTimeBreaks WHERE fkStaffTimeId = @id", ("@id", staffTimeId))[0]);

            Assert.Equal("ok", Stamp(e, "LoginStaffTimerEventExtended", employeeId, "", "-1"));
            // The first staff time is closed now, so the only row without a DateOut is this second
            // clock-in.
            string openId = (string)Db.Row("SELECT pkId FROM tblStaffTime WHERE fkUserId = @u AND DateOut IS NULL", ("@u", employeeId))[0];
            // The admin's list of who is clocked in must link this open row to the admin's
            // clock-out dialog.
            Assert.Contains("StaffTimerLogOutUser.aspx?i=" + openId, admin.Get("Ajax/stafftimer/staffTimerTabs.aspx?tabtype=adminList&stationid=alla").Html);
            Assert.Contains("Utstämplad klockan", admin.Get("Ajax/StaffTimerLogOutUser.aspx?i=" + openId).Text);
            // The admin clocks the employee out at 23:59, and that is stored as today plus 23
            // hours and 59 minutes.
            Assert.Equal(true, admin.PageMethod("Ajax/StaffTimerLogOutUser.aspx/LogOutUser", new { pkId = openId, timeOut = "23:59", comment = "Glömde stämpla ut" }));
            Assert.Equal(DateTime.Today.AddHours(23).AddMinutes(59), Db.Row("SELECT DateOut FROM tblStaffTime WHERE pkId = @id", ("@id", openId))[0]);
        }

        [Fact]
        public void AdminListsThePeriodsUsersAttestsOnesTimesAndAdjustsTheBreak()
        {
            var admin = Company.LogIn();
            var (_, employeeId) = Employee(admin, "Cecilia", "Ek");
            DateTime day = DateTime.Today.AddDays(-1);
            // Puts one 08:00-16:00 shift on the employee yesterday, so attest has a time to list.
            AttestTests.Shift(admin, SchemaId(), employeeId, day, "08:00", "16:00");
            admin.Get("attest.aspx");
            // The control that posts back setDate:1 is found from its link and is used as the
            // event target to apply a period.
            string control = Regex.Match(admin.Html, @"__doPostBack\('([^']+)','setDate:1'\)").Groups[1].Value;
            // The form is posted back without its own date boxes, and the one-day period is sent
            // under their bare names.
            var period = AttestTests.FormFields(admin).Where(f => !Regex.IsMatch(f.Item1, @"\$tbDate(Start|End)$")).ToList();
            period.AddRange(new[] { ("__EVENTTARGET", control), ("__EVENTARGUMENT", "setDate:1"), ("tbDateStart", day.ToString("yyyy-MM-dd")), ("tbDateEnd", day.ToString("yyyy-MM-dd")) });
            // The posted one-day period must list the employee.
            Assert.Contains("data-uid=\"" + employeeId + "\"", admin.Post(period.ToArray()).Html);

            var attest = AttestTests.Attest(admin, employeeId, day, "08:00", "16:30", "08:00", "16:00");

            // The stored attested end is the 16:30 passed to Attest, not the shift's 16:00.
            Assert.Equal(new TimeSpan(16, 30, 0), Db.Row("SELECT attestedEndTime FROM tblAttestedTimes WHERE pkId = @id", ("@id", attest["Id"]))[0]);
            string eventId = (string)attest["eventId"];
            // The break dialog for the attested shift's event must open with its break start
            // field.
            Assert.Contains("Rasten börjar", admin.Get("Ajax/V2/EventAdjustBreak.aspx?eid=" + eventId).Text);
            Assert.Equal("ok", admin.PageMethod("Ajax/V2/EventAdjustBreak.aspx/UpdateEventBreak", new { eventId, breakInMinutes = "30", breakStartTime = "12:00" }));
            // The break is stored on the event type joined to the event, as 30 minutes starting at
            // 12:00.
            Assert.Equal(new object[] { 30, new TimeSpan(12, 0, 0) }, Db.Row("SELECT t.BreakInMinutes, t.BreakStartTime FROM tblEvent e JOIN tblEventType t ON t.pkId = e.fkEventTypeId WHERE e.pkId = @id", ("@id", eventId)));
        }

        [Fact]
        public void TheBreakAndCustomerAreNotAdjustedWithoutALoginNorByAnotherCompany()
        {
            var admin = Company.LogIn();
            var (_, employeeId) = Employee(admin, "Erik", "Ek");
            string eventId = AttestTests.Shift(admin, SchemaId(), employeeId, DateTime.Today.AddDays(-1), "08:00", "16:00");
            string sql = "SELECT e.fkEventTypeId, t.BreakInMinutes, t.BreakStartTime FROM tblEvent e JOIN tblEventType t ON t.pkId = e.fkEventTypeId WHERE e.pkId = @id";
            // Snapshots the shift's event type, break length and break start before the attempts.
            var before = Db.Row(sql, ("@id", eventId));

            foreach (var b in new[] { new Browser(), ScheduleTests.Admin().b })     // a visitor, and the admin of a company of his own
            {
                // Neither the break nor the customer change may answer "ok" for these two callers.
                Assert.NotEqual("ok", b.PageMethod("Ajax/V2/EventAdjustBreak.aspx/UpdateEventBreak", new { eventId, breakInMinutes = "30", breakStartTime = "12:00" }));
                Assert.NotEqual("ok", b.PageMethod("Ajax/V2/EventAdjustCustomer.aspx/UpdateCustomerFK", new { eventId, AccountableId = "" }));
            }
            // Everything in the snapshot is still the same after both callers have tried.
            Assert.Equal(before, Db.Row(sql, ("@id", eventId)));
        }

        [Fact]
        public void EmployeeReportsAWeekOnAnActivityAndTheReportedTimeListTotalsIt()
        {
            Company.EnableModule("6");
            Company.EnableModule("5");
            var admin = Company.LogIn();
            var (employee, employeeId) = Employee(admin, "David", "Al");
            string g = Guid.NewGuid().ToString("N").Substring(0, 6);
            admin.Get("kunder.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbCustomerName", "Bageriet " + g), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            // The customer is read back by its unique name, and the project below by that
            // customer.
            string customerId = ScheduleTests.Id("SELECT pkId FROM tblCustomer WHERE customerName = @n", ("@n", "Bageriet " + g));
            admin.Get("projekt.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbProjectName", "Ombyggnad " + g), ("tbRate", "450"), ("hfCustomer", customerId), ("cbActive", "on"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            string projectId = ScheduleTests.Id("SELECT pkId FROM tblProject WHERE fkCustomerId = @c", ("@c", customerId));
            admin.Get("aktiviteter.aspx").Post(("btnAdd", "btnAdd"));
            admin.Post(("tbActivityName", "Rivning"), ("tbRate", "500"), ("hfProject", projectId), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            // The week report names an activity as "A_" and its id. It uses "C_" for a customer,
            // "P_" for a project and "F_" for an absence, as the other tests show.
            string cpa = "A_" + ScheduleTests.Id("SELECT pkId FROM tblProjectActivity WHERE fkProjectId = @p", ("@p", projectId));

            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Gives the first Monday on or after the first of the month. If the first is a
            // Wednesday, (8 − 3) % 7 = 5 and the Monday is the 6th. If the first is a Monday, the
            // offset is 0. Both report days therefore fall in the current month.
            var monday = first.AddDays((8 - (int)first.DayOfWeek) % 7);
            var e = JobTests.LogIn(employee, TimeReportTests.EmployeePassword);
            Assert.Contains("value=\"" + cpa + "\"", e.Get("tidrapport.aspx?d=" + monday.ToString("yyyy-MM-dd")).Html);
            // Saves one row given only in hours, 8.00, and the next day a row with only times,
            // 07:00-15:30.
            foreach (var (date, start, end, hours) in new[] { (monday, "", "", "8.00"), (monday.AddDays(1), "07:00", "15:30", "") })
            {
                var saved = (Dictionary<string, object>)e.PageMethod(UpdateDb + "AddWeekReportEvent", new { eventId = "", date = date.ToString("yyyy-MM-dd"), startTime = start, endTime = end, totalTime = hours, CPA = cpa });
                Assert.Equal("ok", saved["status"]);
            }
            // The week row is matched by its data-cpa, so only this activity's row is checked.
            var row = Regex.Match(e.Get("tidrapport.aspx?d=" + monday.ToString("yyyy-MM-dd")).Html, "(?s)<tr class=\"weekRow\"[^>]*data-cpa=\"" + cpa + "\">.*?</tr>").Value;
            Assert.Contains("value=\"8.00\"", row);
            // The start time shows without its leading zero.
            Assert.Contains("value=\"7:00\"", row);
            Assert.Contains("value=\"15:30\"", row);

            // The list covers the first day to the last day of the month, which holds both report
            // days.
            string list = "rapporteradtid.aspx?start=" + first.ToString("yyyy-MM-dd") + "&end=" + first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
            Assert.Contains("David Al 16.30 (attesterat 0.00, frånvaro 0.00)", admin.Get(list).Text);   // the row with times counts its 8:30   // the row with times counts its 8.5 hours
            // Captures the Monday row's activity, event, start, end and minutes, in that order, to
            // pass them back as AttestTimes expects.
            var listed = Regex.Match(admin.Html, "data-cpa=\"A_([^\"]*)\" data-eventid=\"([^\"]*)\" data-uid=\"" + employeeId + "\" data-date=\"" + monday.ToString("yyyy-MM-dd") +
                "\" data-start=\"([^\"]*)\" data-end=\"([^\"]*)\" data-minutes=\"([^\"]*)\"");
            // The row given in hours holds 8.00 × 60 = 480 minutes.
            Assert.Equal("480", listed.Groups[5].Value);
            admin.PageMethod(UpdateDb + "AttestTimes", new { CPA = "A_" + listed.Groups[1].Value, eventId = listed.Groups[2].Value, userId = employeeId,
                startTime = listed.Groups[3].Value, endTime = listed.Groups[4].Value, eventDate = monday.ToString("yyyy-MM-dd"), totalHours = listed.Groups[5].Value });
            // After the Monday row is attested, 8.00 of the 16.30 counts as attested.
            Assert.Contains("David Al 16.30 (attesterat 8.00, frånvaro 0.00)", admin.Get(list).Text);
        }

        /// <summary>"Tidsöversikt" (~/tidsoversikt.aspx) of another week leaves the next visit without a date on this week.</summary>
        [Fact]
        public void TimeOverviewOfAnotherWeekLeavesTheNextVisitOnThisWeek()
        {
            var admin = Company.LogIn();
            // From a Wednesday, the link to the next week points at the following Monday.
            Assert.Contains("href=\"?d=2030-03-11\"", admin.Get("tidsoversikt.aspx?d=2030-03-06").Html);
            // Steps back to this week's Monday. Monday gives (1 + 6) % 7 = 0 days back, and Sunday
            // gives 6.
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            // Without a date, the overview must again link to the Monday after this week's.
            Assert.Contains("href=\"?d=" + monday.AddDays(7).ToString("yyyy-MM-dd") + "\"", admin.Get("tidsoversikt.aspx").Html);
        }

        [Fact]
        public void MonthsReportsListWeekReportRowsWithTheirHoursAndAnAbsenceWithItsName()
        {
            var admin = Company.LogIn();
            var (employee, employeeId) = Employee(admin, "Erik", "Ek");
            string monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd");
            var e = JobTests.LogIn(employee, TimeReportTests.EmployeePassword);
            // The first customer option of the week report is taken as the customer the 8-hour row
            // is reported on.
            string cpa = Regex.Match(e.Get("tidrapport.aspx?d=" + monday).Html, "<option value=\"(C_[^\"]+)\"").Groups[1].Value;
            var saved = (Dictionary<string, object>)e.PageMethod(UpdateDb + "AddWeekReportEvent", new { eventId = "", date = monday, startTime = "", endTime = "", totalTime = "8.00", CPA = cpa });
            Assert.Equal("ok", saved["status"]);
            // The vacation absence option is found by its label, since its id is not known in
            // advance.
            string absence = Regex.Match(e.Html, "<option value=\"(F_[^\"]+)\">Frånvaro: Semester<").Groups[1].Value;   // a row with no customer
            e.PageMethod(UpdateDb + "AddWeekReportEvent", new { eventId = "", date = monday, startTime = "", endTime = "", totalTime = "4.00", CPA = absence });

            // The date is read from the month page's data-date and passed on, so that the page
            // method gets the value the page itself uses.
            string date = Regex.Match(admin.Get("Ajax/tidrapport/userStats.aspx?d=" + monday + "&u=" + employeeId).Html, "data-date=\"([^\"]*)\"").Groups[1].Value;
            var rows = (object[])admin.PageMethod("Ajax/tidrapport/userStats.aspx/GetProjectsAndTimeByUserId", new { userid = employeeId, date });

            // Exactly two rows come back: the 8-hour customer row and the 4-hour absence.
            Assert.Equal(2, rows.Length);
            // The 8.00 entered comes back as "8".
            var row = (Dictionary<string, object>)rows.Single(r => (string)((Dictionary<string, object>)r)["totalhours"] == "8");
            // A row given in hours has empty start and end times.
            Assert.Equal(new object[] { monday, "", "" }, new[] { row["date"], row["starttime"], row["endtime"] });
            Assert.Contains(rows, r => (string)((Dictionary<string, object>)r)["ProjectName"] == "Frånvaro: Semester");
        }

        /// <summary>The month's rows of one customer (userStats' GetProjectsbyCustomerId): a row reported in hours on a project, with the project's name, beside an absence of the month.</summary>
        [Fact]
        public void CustomersMonthListsARowReportedInHoursBesideAnAbsence()
        {
            var admin = Company.LogIn();
            var customer = new { customerName = "Månadskund " + Guid.NewGuid().ToString("N").Substring(0, 6), adress = "", zipCode = "", city = "", telephone = "", email = "", customerNr = "" };
            string customerId = (string)admin.PageMethod(UpdateDb + "AddCustomer", customer);
            string projectId = (string)admin.PageMethod(UpdateDb + "AddProjectSimple", new { fkCustomerId = customerId, projectName = "Flytt" });
            string absence = Regex.Match(admin.Get("tidrapport.aspx?d=2031-05-05").Html, "<option value=\"(F_[^\"]+)\">Frånvaro: Semester<").Groups[1].Value;
            foreach (var (cpa, hours) in new[] { ("P_" + projectId, "8.00"), (absence, "4.00") })
                Assert.Equal("ok", ((Dictionary<string, object>)admin.PageMethod(UpdateDb + "AddWeekReportEvent", new { eventId = "", date = "2031-05-05", startTime = "", endTime = "", totalTime = hours, CPA = cpa }))["status"]);

            // The absence is on the same day as the project row.
            var rows = (object[])admin.PageMethod("Ajax/tidrapport/userStats.aspx/GetProjectsbyCustomerId", new { customerid = customerId, date = "2031-05-05" });

            // Exactly one row must come back, so the absence, which has no customer, is left out
            // of the customer's month.
            var row = (Dictionary<string, object>)Assert.Single(rows);
            Assert.Equal(new object[] { "2031-05-05", "8", "", "", "Flytt" }, new[] { row["date"], row["totalhours"], row["starttime"], row["endtime"], row["ProjectName"] });
        }

        /// <summary>In the user's month a row reported on the customer alone shows the customer, not the project of another row.</summary>
        [Fact]
        public void UsersMonthShowsARowOnTheCustomerAloneWithoutAProject()
        {
            var admin = Company.LogIn();
            string name = "Radkund " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string customerId = (string)admin.PageMethod(UpdateDb + "AddCustomer", new { customerName = name, adress = "", zipCode = "", city = "", telephone = "", email = "", customerNr = "K-9" });
            string projectId = (string)admin.PageMethod(UpdateDb + "AddProjectSimple", new { fkCustomerId = customerId, projectName = "Städ" });
            // Both rows are reported by the admin, so they show up in the admin's own month.
            foreach (var (cpa, hours) in new[] { ("P_" + projectId, "2.00"), ("C_" + customerId, "3.00") })
                admin.PageMethod(UpdateDb + "AddWeekReportEvent", new { eventId = "", date = "2031-06-02", startTime = "", endTime = "", totalTime = hours, CPA = cpa });

            var rows = (object[])admin.PageMethod("Ajax/tidrapport/userStats.aspx/GetProjectsAndTimeByUserId", new { userid = Company.AdminId, date = "2031-06-02" });

            // The 3-hour row carries the customer's number and name, "K-9 " and the name, instead
            // of the Städ project.
            Assert.Contains(rows, r => (string)((Dictionary<string, object>)r)["totalhours"] == "3" && (string)((Dictionary<string, object>)r)["ProjectName"] == "K-9 " + name);
        }

        [Fact]
        public void QuickAddedActivityIsLinkedToItsProject()
        {
            var admin = Company.LogIn();
            var customer = new { customerName = "Snabbkund " + Guid.NewGuid().ToString("N").Substring(0, 6), adress = "", zipCode = "", city = "", telephone = "", email = "", customerNr = "" };
            string customerId = (string)admin.PageMethod(UpdateDb + "AddCustomer", customer);
            string projectId = (string)admin.PageMethod(UpdateDb + "AddProjectSimple", new { fkCustomerId = customerId, projectName = "Flytt" });

            // The quick add answers the new activity's id.
            string activityId = (string)admin.PageMethod(UpdateDb + "AddProjectActivitySimple", new { fkProjectId = projectId, activityName = "Packning" });

            // The activity row holds the given name and the project it was added under.
            Assert.Equal(new object[] { "Packning", projectId }, Db.Row("SELECT activityName, fkProjectId FROM tblProjectActivity WHERE pkId = @id", ("@id", activityId)));
        }
    }
}
