using System;
using System.Collections.Generic;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Reports of "Attest och rapporter"/"Tid" that show figures computed from reported times: an employee of a wizard
    /// company reports hours on "Tidrapport" (~/tidrapport.aspx, ctrlWeekList; its script calls the page method
    /// ~/ajax/UpdateDB.aspx/AddWeekReportEvent), and the admin's "Rapporterad tid" (ctrl/tidrapport/ctrlReportStatistics)
    /// sums them per person; ~/Ajax/tidrapport/timeReportStatistics.aspx sums them per customer. The admin's "Omsättning"
    /// (ctrl/reports/ctrlOverview) sums the turnover entered per schema and day.
    /// </summary>
    public class ReportTests
    {
        [Fact]
        public void ReportedTimeStatisticsSumTheEmployeesHours()
        {
            var (admin, companyId, employee, _, _) = TimeReportTests.CompanyWithEmployee();
            var e = JobTests.LogIn(employee, TimeReportTests.EmployeePassword).Get("tidrapport.aspx");
            string customerId = (string)Db.Row("SELECT pkId FROM tblCustomer WHERE fkCompanyId = @c AND isInternal = 1", ("@c", companyId))[0];
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            foreach (var (day, hours, cpa) in new[] { (first, "7.30", "C_" + customerId), (first.AddDays(1), "2.00", "C_" + customerId), (first.AddDays(2), "4.00", "F_1") })
            {
                var answer = (Dictionary<string, object>)e.PageMethod("ajax/UpdateDB.aspx/AddWeekReportEvent",
                    new { eventId = "", date = day.ToString("yyyy-MM-dd"), startTime = "", endTime = "", totalTime = hours, CPA = cpa });
                Assert.Equal("ok", answer["status"]);
            }

            string period = first.ToString("yyyy-MM-dd") + "&end=" + first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
            admin.Get("rapporteradtid.aspx?start=" + period);
            Assert.Contains("Bertil Berg 9.30 (attesterat 0.00, frånvaro 4.00)", admin.Text);     // VAB (F_1) is absence, not work
            admin.Get("Ajax/tidrapport/timeReportStatistics.aspx?c=" + customerId + "&sd=" + period.Replace("&end=", "&ed="));   // per customer, rounded up to half hours
            Assert.StartsWith("9,5 9,5 ", admin.Text.Trim());                    // 9 h 30 min is 9,5, not 10
        }

        [Fact]
        public void TurnoverOverviewSumsTheWeeksTurnoverPerDay()
        {
            var (_, companyId, adminName) = JobTests.SignUp();
            var b = JobTests.LogIn(adminName, JobTests.Password);
            var station = Db.Row("SELECT s.pkId, s.name, c.pkId FROM tblStation s JOIN tblSchema c ON c.fkStationId = s.pkId WHERE s.fkCompanyId = @c AND c.name = 'Testschema'", ("@c", companyId));
            string unitId = (string)Db.Row("SELECT pkId FROM tblUnit WHERE fkCompanyId = @c", ("@c", companyId))[0];
            string schemaId = (string)station[2];

            b.Get("Stationer.aspx?sk=" + station[0]);                             // the station's economic groups (units)
            b.Post(("tbName", (string)station[1]), ("cb_" + unitId, "on"), ("tpStart_hf", "00:00"), ("tpEnd_hf", "23:59"), ("btnUpdate", "btnUpdate"));
            b.Get("omsattning.aspx");
            string field = "_" + schemaId + "|" + unitId;
            Assert.Contains("name=\"tbTurnover_1" + field + "\"", b.Html);
            b.Post(("tbTurnover_1" + field, "1200"), ("tbTurnover_2" + field, "800"), ("tbTurnover_0" + field, "450"), ("tbSaveTurnoverYesterday", "Spara"));

            Assert.Contains("Summa 1200 800 0 0 0 0 450", b.Text);
            DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            Assert.Equal(new object[] { 1200, 800, 450 }, Db.Row("SELECT turnoverMonday, turnoverTuesday, turnoverSunday FROM tblWeekTurnoverSchema WHERE fkSchemaId = @s AND fkUnitId = @u AND startMondayDate = @d",
                ("@s", schemaId), ("@u", unitId), ("@d", monday)));
        }
    }
}
