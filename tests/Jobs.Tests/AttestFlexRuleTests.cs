using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The flex rule of attest (007 AttestedTimes / UserManger.FlexSaldoAttestTimes) as the attest page drives it: the
    /// saldo moves by the attested time less its break, against the shift less its own break; a shift over midnight
    /// counts into the next day; a break outside the attested times is refused and moves nothing.
    /// </summary>
    public class AttestFlexRuleTests
    {
        static (Browser admin, string employeeId, DateTime day) FlexEmployeeWithShift(string start, string end)
        {
            var (admin, _, _, employeeId, schemaId) = TimeReportTests.CompanyWithEmployee();
            AttestTests.FlexOn(admin, employeeId);
            DateTime day = DateTime.Today.AddDays(-4);
            AttestTests.Shift(admin, schemaId, employeeId, day, start, end);
            return (admin, employeeId, day);
        }

        static object Saldo(string userId) => Db.Row("SELECT flexSaldo FROM tblFlexTime WHERE fkUserId = @u", ("@u", userId))?[0];

        [Theory]
        [InlineData("08:00", "16:00", "08:00", "17:30", "30", "12:00", 60)]     // 9.5 h less a 30-minute break against 8 h
        [InlineData("22:00", "06:00", "22:00", "07:00", "", "", 60)]            // over midnight: 9 h against 8 h
        [InlineData("08:00", "16:00", "09:00", "16:00", "", "", -60)]           // came an hour late
        public void AttestMovesTheFlexSaldoByTheDeviationFromTheShift(string shiftStart, string shiftEnd, string start, string end, string breakMinutes, string breakStart, int saldo)
        {
            var (admin, employeeId, day) = FlexEmployeeWithShift(shiftStart, shiftEnd);

            AttestTests.Attest(admin, employeeId, day, start, end, shiftStart, shiftEnd, breakMinutes, breakStart);

            Assert.Equal(saldo, Saldo(employeeId));
        }

        [Fact]
        public void ABreakOutsideTheAttestedTimesIsRefused()
        {
            var (admin, employeeId, day) = FlexEmployeeWithShift("08:00", "16:00");
            string d = day.ToString("yyyy-MM-dd");
            admin.Get("Ajax/UserAttestTimesInfo.aspx?id=" + employeeId + "&d1=" + d + "&d2=" + d);
            var row = Regex.Match(admin.Html, "<tr id=\"([^\"]*)\" class=\"[^\"]*\" data-attested=\"([^\"]*)\" data-stafftimerid=\"([^\"]*)\" data-schemaid=\"([^\"]*)\">");

            var answer = (Dictionary<string, object>)((object[])admin.PageMethod("Ajax/UserAttestTimesInfo.aspx/AttestTimes", new
            {
                eventInfo = new
                {
                    eId = row.Groups[1].Value, sTime = "08:00", eTime = "16:00", uId = employeeId, com = "", aId = "", osTime = "08:00", oeTime = "16:00",
                    schemaId = row.Groups[4].Value, date = d, stafftimerId = "", breakMinutes = "60", breakStartTime = "15:30"
                }
            }))[0];

            Assert.Equal("Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.", answer["Msg"]);
            Assert.Null(Db.Row("SELECT pkId FROM tblAttestedTimes WHERE fkEventId = @e", ("@e", row.Groups[1].Value)));
            Assert.Null(Saldo(employeeId));
        }
    }
}
