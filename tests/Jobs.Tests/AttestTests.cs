using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Attest: the admin switches flex on for the company and the employee (~/meny70.aspx, ctrlAccountSettings), puts a
    /// shift 08:00-16:00 on the wizard's schema, the employee reports 08:00-17:00 on it, and the admin attests those
    /// times on ~/Ajax/UserAttestTimesInfo.aspx (the attest page's row list and its page method AttestTimes);
    /// the hour over the shift goes to the employee's flex saldo.
    /// </summary>
    public class AttestTests
    {
        /// <summary>Every field a browser posts from the current page's form: text, hidden, checked boxes, selected options.</summary>
        internal static (string, string)[] FormFields(Browser b)
        {
            var fields = new List<(string, string)>();
            foreach (Match m in Regex.Matches(b.Html, "<input ([^>]*)>"))
            {
                string a = m.Groups[1].Value, name = Regex.Match(a, "name=\"([^\"]*)\"").Groups[1].Value;
                string type = Regex.Match(a, "type=\"([^\"]*)\"").Groups[1].Value, value = System.Web.HttpUtility.HtmlDecode(Regex.Match(a, "value=\"([^\"]*)\"").Groups[1].Value);
                if (name == "" || type == "submit" || type == "hidden" || ((type == "checkbox" || type == "radio") && !a.Contains("checked")))
                    continue;
                fields.Add((name, type == "checkbox" && value == "" ? "on" : value));
            }
            foreach (Match m in Regex.Matches(b.Html, "(?s)<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>"))
            {
                var option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success)
                    option = Regex.Match(m.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                if (option.Success)
                    fields.Add((m.Groups[1].Value, System.Web.HttpUtility.HtmlDecode(option.Groups[1].Value)));
            }
            return fields.ToArray();
        }

        /// <summary>Flex on for the company, attest adjusting it, and the given user among the flex users, saved on the account settings page.</summary>
        internal static void FlexOn(Browser admin, string userId)
        {
            admin.Get("meny70.aspx");
            var fields = FormFields(admin).Where(f => !f.Item1.EndsWith("$useFlexTime") && !f.Item1.EndsWith("$attestFlexSaldo")).ToList();
            fields.AddRange(new[] { ("useFlexTime", "on"), ("attestFlexSaldo", "on"), ("hfUserIds", userId), ("btnSaveInfo", "Spara") });
            admin.Post(fields.ToArray());
        }

        /// <summary>A shift for the user on the schema, made as the schedule page's script does; returns its id.</summary>
        internal static string Shift(Browser admin, string schemaId, string userId, DateTime day, string start, string end)
        {
            admin.SetCookie("SelectedSchema", schemaId);
            Assert.True((bool)admin.PageMethod(ScheduleTests.Proxy + "SetUsersOnSchema", new { newUsers = new[] { userId } }));
            string created = (string)admin.PageMethod(ScheduleTests.Proxy + "CreateOrUpdateEvent",
                new { eventInfo = ScheduleTests.Shift(userId, day.ToString("yyyy-MM-dd"), start, end, "Dag") });
            Assert.StartsWith("ok_", created);
            return created.Substring(3);
        }

        /// <summary>Attests the user's row of the day on the attest page with the given times; returns the page method's answer.</summary>
        internal static Dictionary<string, object> Attest(Browser admin, string userId, DateTime day, string start, string end, string shiftStart, string shiftEnd, string breakMinutes = "", string breakStart = "")
        {
            string d = day.ToString("yyyy-MM-dd");
            admin.Get("Ajax/UserAttestTimesInfo.aspx?id=" + userId + "&d1=" + d + "&d2=" + d);
            var row = Regex.Match(admin.Html, "<tr id=\"([^\"]*)\" class=\"[^\"]*\" data-attested=\"([^\"]*)\" data-stafftimerid=\"([^\"]*)\" data-schemaid=\"([^\"]*)\"><td>[^<]* " + d + "</td>");
            Assert.True(row.Success, "no row to attest: " + admin.Text);
            var answer = admin.PageMethod("Ajax/UserAttestTimesInfo.aspx/AttestTimes", new
            {
                eventInfo = new
                {
                    eId = row.Groups[1].Value, sTime = start, eTime = end, uId = userId, com = "", aId = row.Groups[2].Value, osTime = shiftStart, oeTime = shiftEnd,
                    schemaId = row.Groups[4].Value, date = d, stafftimerId = row.Groups[3].Value, breakMinutes, breakStartTime = breakStart
                }
            });
            Assert.True(answer is object[], "AttestTimes answered: " + ScheduleTests.Json(answer));
            var result = (Dictionary<string, object>)((object[])answer)[0];
            Assert.True((string)result["Msg"] == "", (string)result["Msg"]);
            return result;
        }

        [Fact]
        public void AdminAttestsTheReportedTimeAndTheFlexSaldoFollows()
        {
            var (admin, _, employee, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            FlexOn(admin, employeeId);
            DateTime day = DateTime.Today.AddDays(-3);
            string eventId = Shift(admin, schemaId, employeeId, day, "08:00", "16:00");
            var e = JobTests.LogIn(employee, TimeReportTests.EmployeePassword);
            var report = (Dictionary<string, object>)e.PageMethod("Ajax/reporttime/ReportUserTimes.aspx/SaveUserReportedTime", new
            {
                staffTimerId = "", eventId, date = day.ToString("yyyy-MM-dd"), timeIn = "08:00", timeOut = "17:00", schemaId, commentIn = "", commentOut = "", timebreakinmin = ""
            });
            Assert.Equal("ok", report["status"]);

            var attest = Attest(admin, employeeId, day, "08:00", "17:00", "08:00", "16:00");

            Assert.Equal(eventId, attest["eventId"]);
            var stored = Db.Row("SELECT attestedStartTime, attestedEndTime, originalSchemaStartTime, originalSchehmaEndTime, fkEventId FROM tblAttestedTimes WHERE pkId = @id", ("@id", attest["Id"]));
            Assert.Equal(new object[] { new TimeSpan(8, 0, 0), new TimeSpan(17, 0, 0), new TimeSpan(8, 0, 0), new TimeSpan(16, 0, 0), eventId }, stored);
            Assert.Equal(60, Db.Row("SELECT flexSaldo FROM tblFlexTime WHERE fkUserId = @u", ("@u", employeeId))[0]);
            string d = day.ToString("yyyy-MM-dd");
            admin.Get("Ajax/UserAttestTimesInfo.aspx?id=" + employeeId + "&d1=" + d + "&d2=" + d + "&showAttested=true");
            Assert.Contains("Attesterat: AdminFörnamn AdminEfternamn", admin.Text);
            Assert.Contains("value=\"17:00\"", admin.Html);
        }
    }
}
