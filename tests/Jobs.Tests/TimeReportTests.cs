using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Time reports: an employee of a company from the sign-up wizard reports worked time on "Min tid" (~/time.aspx,
    /// ctrl/reporttimes/ctrlReportTimesMain), whose script saves a row through the page method
    /// ~/Ajax/reporttime/ReportUserTimes.aspx/SaveUserReportedTime; the 31-day overview then shows the times.
    /// </summary>
    public class TimeReportTests
    {
        internal const string EmployeePassword = "Bertil.77";

        /// <summary>A wizard company, its admin logged in, an employee (level 100, personal and employee number) made on ~/personal.aspx, and the wizard's schema.</summary>
        internal static (Browser admin, string companyId, string employee, string employeeId, string schemaId) CompanyWithEmployee()
        {
            var (_, companyId, adminName) = JobTests.SignUp();
            var admin = JobTests.LogIn(adminName, JobTests.Password).Get("personal.aspx");
            string userName = "bertil." + Guid.NewGuid().ToString("N").Substring(0, 8);
            admin.Post(("btnAdd", "btnAdd"));
            admin.Post(("tbFirstname", "Bertil"), ("tbLastname", "Berg"), ("tbUsername", userName), ("tbPassword", EmployeePassword),
                ("tbEmail", "bertil@example.se"), ("tbCellPhone", "0707654321"), ("tbPersonalNumber", "850101"), ("tbPersonalNumber2", "1234"),
                ("tbExternalEmployeeNumber", "4711"), ("ddlLevel", "100"), ("rbUserActive", "rbUserActive"), ("hfId", ""), ("btnUpdate", "btnUpdate"));
            var user = Db.Row("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", userName));
            Assert.True(user != null, "no employee stored: " + admin.Text);
            string schemaId = (string)Db.Row("SELECT s.pkId FROM tblSchema s JOIN tblStation t ON t.pkId = s.fkStationId WHERE t.fkCompanyId = @c AND s.name = 'Testschema'",
                ("@c", companyId))[0];
            return (admin, companyId, userName, (string)user[0], schemaId);
        }

        /// <summary>Saves one row of "Min tid" as its script does; returns the staff-time id the page method answers.</summary>
        internal static string Report(Browser employee, string schemaId, DateTime date, string timeIn, string timeOut, string breakMinutes)
        {
            var answer = (Dictionary<string, object>)employee.PageMethod("Ajax/reporttime/ReportUserTimes.aspx/SaveUserReportedTime", new
            {
                staffTimerId = "", eventId = "", date = date.ToString("yyyy-MM-dd"), timeIn, timeOut, schemaId,
                commentIn = "Inventering", commentOut = "", timebreakinmin = breakMinutes
            });
            Assert.Equal("ok", answer["status"]);
            return (string)answer["staffTimerId"];
        }

        [Fact]
        public void EmployeeReportsWorkedTimeAndTheOverviewShowsIt()
        {
            var (_, _, employee, employeeId, schemaId) = CompanyWithEmployee();
            var e = JobTests.LogIn(employee, EmployeePassword);
            DateTime day = DateTime.Today.AddDays(-2);

            string staffTimeId = Report(e, schemaId, day, "08:00", "16:30", "30");

            var stored = Db.Row("SELECT DateInDesired, DateOutDesired, breakInMinutes, fkUserId, fkSchemaId FROM tblStaffTime WHERE pkId = @id", ("@id", staffTimeId));
            Assert.Equal(new object[] { day.AddHours(8), day.AddHours(16.5), 30, employeeId, schemaId }, stored);

            e.Get("time.aspx");
            var row = Regex.Match(e.Html, "(?s)<tr class=\"row[^\"]*ownTimes\"[^>]*data-stafftimerid=\"" + staffTimeId + "\"[^>]*data-date=\"" + day.ToString("yyyy-MM-dd") + "\">.*?</tr>");
            Assert.True(row.Success, "the overview has no row with the reported time: " + e.Text);
            Assert.Contains("value=\"08:00\"", row.Value);
            Assert.Contains("value=\"16:30\"", row.Value);
            Assert.Contains("value=\"30\"", row.Value);
            Assert.Contains("value=\"Inventering\"", row.Value);
            Assert.Contains("selected>Testschema</option>", row.Value);
        }
    }
}
