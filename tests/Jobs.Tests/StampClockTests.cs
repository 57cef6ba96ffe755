/*
 * Exercises the stamp clock: clocking in, breaks and clocking out through the
 * StaffTimerLoginExtended page methods, the settings and register pages, admin edits of a stamp,
 * and access from another company. Companies come from TimeReportTests.CompanyWithEmployee (an
 * admin, an employee and a schema) or ScheduleTests.Admin. ClockIn logs the employee in, stamps
 * him in and reads back the one tblStaffTime row, which the tests then check through page output
 * and SQL against tblStaffTime, tblStaffTimeBreaks, tblEventClass and tblLog. Some tests change
 * DateIn by SQL between calls to stand in for time passing.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Stamp clock: an employee of a trial company (the wizard's trial holds the StaffTimer module) clocks in, takes a
    /// break and clocks out through the page methods of ~/Ajax/StaffTimerLoginExtended.aspx, as its dialog's script
    /// calls them; ~/Ajax/StaffTimerLogin.aspx shows whether he is clocked in, "Min tid" shows the stamped times.
    /// </summary>
    public class StampClockTests
    {
        /// <summary>
        /// Prefix for the clock dialog's page methods.
        /// </summary>
        const string Clock = "Ajax/StaffTimerLoginExtended.aspx/";

        [Fact]
        public void EmployeeClocksInTakesABreakAndClocksOut()
        {
            var (_, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            var (e, _) = ClockIn(employee, employeeId, schemaId);
            e.Get("Ajax/StaffTimerLogin.aspx?i=" + employeeId);
            // Regex Groups[1].Value is "" when nothing matches, so the next assert fails with the
            // page text if the employee is not shown as clocked in.
            string staffTimeId = Regex.Match(e.Html, "class=\"staffTimer loggedIn\" data-stafftimeid=\"([^\"]+)\"").Groups[1].Value;
            Assert.True(staffTimeId != "", "not shown as clocked in: " + e.Text);
            Assert.Contains("Bertil Berg är instämplad.", e.Text);

            // The same call starts and ends a break. It answers "0" and stores a breakType 0 row
            // the first time, and answers "1" the second time.
            Assert.Equal("0", e.PageMethod(Clock + "AddBreakWhileLoggedIn", new { staffTimeId, userId = employeeId }));    // break starts
            Assert.Equal(1, Db.Row("SELECT count(*) FROM tblStaffTimeBreaks WHERE fkStaffTimeId = @id AND breakType = 0", ("@id", staffTimeId))[0]);
            Assert.Equal("1", e.PageMethod(Clock + "AddBreakWhileLoggedIn", new { staffTimeId, userId = employeeId }));    // break ends
            // timeDesired "--:--" and reason 0 stamp out at the current time without a reason.
            Assert.Equal("ok", e.PageMethod(Clock + "LogoutStaffTimerEventExtended", new
            {
                userid = employeeId, timeDesired = "--:--", coment = "", reason = 0, logout = false, eventId = "", schemaId, dateLogout = ""
            }));

            var stamp = Db.Row("SELECT DateIn, DateOut, fkSchemaId, PersonalNumbers FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId));
            // Both stamps are compared by date only, because their clock times depend on when the
            // test runs.
            Assert.Equal(DateTime.Today, ((DateTime)stamp[0]).Date);
            Assert.Equal(DateTime.Today, ((DateTime)stamp[1]).Date);
            Assert.Equal(new object[] { schemaId, "850101-1234" }, new[] { stamp[2], stamp[3] });
            // The break that was ended appears as exactly one breakType 1 row after stamping out.
            Assert.Equal(1, Db.Row("SELECT count(*) FROM tblStaffTimeBreaks WHERE fkStaffTimeId = @id AND breakType = 1", ("@id", staffTimeId))[0]);
            e.Get("Ajax/StaffTimerLogin.aspx?i=" + employeeId);
            Assert.Contains("Bertil Berg är inte instämplad.", e.Text);
            e.Get("time.aspx");
            // (?s) lets .*? cross line breaks, so the lazy match runs from this stamp's data
            // attribute to its first "stamped" cell.
            var row = Regex.Match(e.Html, "(?s)data-stafftimerid=\"" + staffTimeId + "\".*?<td class=\"stamped\">([^<]*)</td>");
            // The cell shows "HH:mm-HH:mm" taken from the stored in and out times, for example
            // "08:02-08:03".
            Assert.Equal(((DateTime)stamp[0]).ToString("HH:mm") + "-" + ((DateTime)stamp[1]).ToString("HH:mm"), row.Groups[1].Value);
        }

        [Fact]
        public void SettingsSavedTwiceInOneVisitUpdateTheirOneRow()
        {
            // A fresh company from the wizard, so its StaffTimerInfo row count starts from this
            // test alone.
            var (admin, companyId, _) = ScheduleTests.Admin();
            admin.Get("stampelklocka.aspx");

            // Each post resends the page's current fields with the prefixed company-name field
            // removed, so only the plain "tbCompanyName" value is sent and it is not doubled.
            foreach (string name in new[] { "Testbolaget AB", "Bageriet Centrum AB" })
                admin.Post(AttestTests.FormFields(admin).Where(f => !f.Item1.EndsWith("$tbCompanyName")).Concat(new[] { ("tbCompanyName", name), ("btnSaveInfo", "Spara") }).ToArray());

            // A count of 1 with the second name means the second save updated the row the first
            // save made, instead of adding another.
            Assert.Equal(new object[] { 1, "Bageriet Centrum AB" }, Db.Row("SELECT count(*), max(name) FROM tblCompanyStaffTimerInfo WHERE fkCompanyId = @c", ("@c", companyId)));
        }

        [Fact]
        public void AdminShowsTheStampsUpToAnEndDateWithTheStartDateLeftEmpty()
        {
            var (admin, _, _) = ScheduleTests.Admin();
            admin.Get("personalliggare.aspx");
            // Finds the link whose postback argument is "setDate:1", which applies the date range.
            string link = Regex.Match(admin.Html, "__doPostBack\\('([^']+)','setDate:1'\\)").Groups[1].Value;
            // An empty start date together with a set end date is the case under test.
            admin.Post(("__EVENTTARGET", link), ("__EVENTARGUMENT", "setDate:1"), ("tbDateStart", ""), ("tbDateEnd", "2020-01-31"));

            Assert.Contains("value=\"2020-01-31\"", Regex.Match(admin.Html, "<input[^>]*\\$tbDateEnd\"[^>]*>").Value);    // the list, not an error page
        }

        /// <summary>The employee clocks in (on the given shift, if any); returns his browser and the stamp's id.</summary>
        static (Browser e, string staffTimeId) ClockIn(string employee, string employeeId, string schemaId, string eventId = "-1", int reason = 0)
        {
            // eventId "-1" clocks in without a shift; reason is passed through to the call.
            var e = JobTests.LogIn(employee, TimeReportTests.EmployeePassword);
            Assert.Equal("ok", e.PageMethod(Clock + "LoginStaffTimerEventExtended", new
            {
                userid = employeeId, timeDesired = "--:--", coment = "", reason, logout = false, eventId, schemaId,
                dateLogout = "", forgotToLogInDesired = "", forgotToLogOutDesired = ""
            }));
            // Each test clocks the employee in once, so his only stamp row is the one just made.
            return (e, ScheduleTests.Id("SELECT pkId FROM tblStaffTime WHERE fkUserId = @u", ("@u", employeeId)));
        }

        [Fact]
        public void AStampIsNeitherShownNorChangedOutsideItsCompany()
        {
            var (_, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            var (_, staffTimeId) = ClockIn(employee, employeeId, schemaId);
            // The admin of a second, unrelated company.
            var (other, _, _) = ScheduleTests.Admin();

            // The edit dialog opens, but its date-in field is empty for a stamp of another
            // company.
            Assert.Contains("id=\"tbDateIn\" value=\"\"", other.Get("Ajax/StaffTimerEditItem.aspx?i=" + staffTimeId).Html);
            var change = new { pkid = staffTimeId, dateIn = "2020-01-01 08:00", dateOut = "2020-01-01 16:00", isNotValid = true, coment = "" };
            // Both the other company's admin and a browser with no login get false.
            Assert.Equal(false, other.PageMethod("Ajax/StaffTimerEditItem.aspx/ChangeDateStaffTimerEventFromId", change));
            Assert.Equal(false, new Browser().PageMethod("Ajax/StaffTimerEditItem.aspx/ChangeDateStaffTimerEventFromId", change));
            // isChangeHistoryItem is still false, so the change with isNotValid true was not
            // applied.
            Assert.Equal(false, Db.Row("SELECT isChangeHistoryItem FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId))[0]);

            Assert.Contains("Instämplad: <br />", other.Get("Ajax/StaffTimerLogOutUser.aspx?i=" + staffTimeId).Html);     // the stamp-out dialog of the same row
            Assert.Equal(false, other.PageMethod("Ajax/StaffTimerLogOutUser.aspx/LogOutUser", new { pkId = staffTimeId, timeOut = "23:59", comment = "" }));
            // DateOut is still DBNull, so the foreign stamp-out left the stamp open.
            Assert.Equal(DBNull.Value, Db.Row("SELECT DateOut FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId))[0]);
        }

        [Fact]
        public void TheAdminChangesTheTimesOfAStamp()
        {
            var (admin, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            var (_, staffTimeId) = ClockIn(employee, employeeId, schemaId);

            // The comment is sent URL-encoded as "Fel%20tid" and is found below as "Fel tid", so
            // the page method decodes it before storing.
            Assert.Equal(true, admin.PageMethod("Ajax/StaffTimerEditItem.aspx/ChangeDateStaffTimerEventFromId",
                new { pkid = staffTimeId, dateIn = "2020-01-01 08:00", dateOut = "2020-01-01 16:00", isNotValid = false, coment = "Fel%20tid" }));
            Assert.Equal(new object[] { new DateTime(2020, 1, 1, 8, 0, 0), new DateTime(2020, 1, 1, 16, 0, 0), schemaId },
                Db.Row("SELECT DateIn, DateOut, fkSchemaId FROM tblStaffTime WHERE fkUserId = @u AND Coment = 'Fel tid'", ("@u", employeeId)));
        }

        [Fact]
        public void TheClockedInTabListsNoStampOfASchemaTheUserMayNotView()
        {
            var (admin, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            // A shift today from 00:00 to 23:55 covers the clock-in time whenever the test runs.
            string eventId = AttestTests.Shift(admin, schemaId, employeeId, DateTime.Today, "00:00", "23:55");
            var (e, staffTimeId) = ClockIn(employee, employeeId, schemaId, eventId);

            // The admin's adminList tab lists the stamp, while the employee's own request for the
            // same tab does not.
            Assert.Contains(staffTimeId, admin.Get("Ajax/stafftimer/staffTimerTabs.aspx?tabtype=adminList").Html);
            Assert.DoesNotContain(staffTimeId, e.Get("Ajax/stafftimer/staffTimerTabs.aspx?tabtype=adminList").Html);
        }

        [Fact]
        public void TheSettingsOpenWithAStationInTheCookieThatIsGone()
        {
            var (admin, companyId, _) = ScheduleTests.Admin();
            // The station and schema ids in the cookie are new Guids, so they match no stored row.
            admin.SetCookie("StaffTimerIxnerix", "companyId=" + companyId + "&createNewUser=False&newEmployeeGroup=&stationId=" + Guid.NewGuid() + "&schemaId=" + Guid.NewGuid() + "&breaks=False");

            // The page still renders, with the "all cost centres" option selected in place of the
            // missing station.
            Assert.Contains("- Alla kostnadsställen -", admin.Get("stampelklocka.aspx").Text);
        }

        [Fact]
        public void AnEarlyStampOutIsLoggedWithTheStampOutTime()
        {
            var (_, companyId, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            var (e, staffTimeId) = ClockIn(employee, employeeId, schemaId);
            // DateIn is moved two hours back so the stamp lasts long enough before the stamp-out.
            Db.Execute("UPDATE tblStaffTime SET DateIn = DATEADD(hour, -2, DateIn) WHERE pkId = @id", ("@id", staffTimeId));

            // Reason 16 is what makes the stamp-out get logged as early.
            Assert.Equal("ok", e.PageMethod(Clock + "LogoutStaffTimerEventExtended", new
            {
                userid = employeeId, timeDesired = "--:--", coment = "", reason = 16, logout = false, eventId = "", schemaId, dateLogout = ""
            }));
            var stampOut = (DateTime)Db.Row("SELECT DateOut FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId))[0];
            // The log subject holds the stored stamp-out time as "HH:mm".
            Assert.Contains("har stämplat ut tidigt (" + stampOut.ToString("HH:mm") + ")",
                (string)Db.Row("SELECT Subject FROM tblLog WHERE fkCompanyId = @c AND Subject LIKE '%ut tidigt%'", ("@c", companyId))[0]);
        }

        [Fact]
        public void AStampInAndAStampOutOutsideTheShiftAddTheirOvertimeClassesOverTheirOwnTimes()
        {
            var (admin, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            string eventId = AttestTests.Shift(admin, schemaId, employeeId, DateTime.Today, "00:00", "23:55");
            var (e, staffTimeId) = ClockIn(employee, employeeId, schemaId, eventId, 19);     // "Inloggad på inaktivt schema": paid overtime
            // The clock-in time is read before DateIn is moved back.
            var stampIn = (DateTime)Db.Row("SELECT DateIn FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId))[0];
            // DateIn is moved back two hours so the stamp-out lands after the shift. The class
            // check below still expects the time read before this move, so the clock-in class was
            // already written when the employee clocked in.
            Db.Execute("UPDATE tblStaffTime SET DateIn = DATEADD(hour, -2, DateIn) WHERE pkId = @id", ("@id", staffTimeId));
            Assert.Equal("ok", e.PageMethod(Clock + "LogoutStaffTimerEventExtended", new
            {
                userid = employeeId, timeDesired = "--:--", coment = "", reason = 20, logout = false, eventId = "", schemaId, dateLogout = ""      // "Stämplat ut sent, öka komp"
            }));
            var stampOut = (DateTime)Db.Row("SELECT DateOut FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId))[0];

            // Reads the time-class rows of the shift's event type for one class type id, 3 or 5
            // below.
            string sql = "SELECT c.StartTime, c.EndTime FROM tblEventClass c JOIN tblEvent e ON e.fkEventTypeId = c.fkEventTypeId WHERE e.pkId = @e AND c.fkEventClassTypeId = @t";
            Assert.Equal(new object[] { new TimeSpan(stampIn.Hour, stampIn.Minute, 0), TimeSpan.Zero }, Db.Row(sql, ("@e", eventId), ("@t", 3)));              // "Övertid betalning", stamp-in to shift start
            // Class 5 runs from the shift end at 23:55 to the stamp-out time, to the minute.
            Assert.Equal(new object[] { new TimeSpan(23, 55, 0), new TimeSpan(stampOut.Hour, stampOut.Minute, 0) }, Db.Row(sql, ("@e", eventId), ("@t", 5)));   // "Övertid komptid", shift end to stamp-out
        }
    }
}
