/*
 * Checks SchemaManager's shift arithmetic on entities built in memory: minute display, a repeater
 * day's date in a week, rolling out a copied week, a night shift's break and a night absence's
 * minutes. The private static Break is reached by reflection, so these tests pin its name and
 * parameter order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    public class SchemaManagerTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the configuration loads before each test.
        /// </summary>
        public SchemaManagerTests()
        {
            TestConfig.Load();
        }

        /// <summary>
        /// 125 minutes gives "2:05", with the minutes in two digits; zero and negative totals give
        /// an empty string.
        /// </summary>
        [Theory]
        [InlineData(125, "2:05")]
        [InlineData(120, "2:00")]
        [InlineData(450, "7:30")]
        [InlineData(0, "")]
        [InlineData(-30, "")]
        public void DayHoursAreShownAsHoursAndMinutes(int minutes, string expected)
        {
            Assert.Equal(expected, SchemaManager.GetDisplayHoursAndMinutes(minutes));
        }

        [Fact]
        public void RepeaterDayFallsOnTheSameWeekdayInTheGivenWeek()
        {
            var monday = new DateTime(2024, 3, 4);
            // 4 March 2024 is a Monday; Friday 5 January 2024 maps to 8 March, and Sunday 31
            // December 2023 maps to 10 March, the week's last day.
            Assert.Equal(new DateTime(2024, 3, 8), SchemaManager.GetCurrentDayDate(monday, new DateTime(2024, 1, 5)));   // a Friday
            Assert.Equal(new DateTime(2024, 3, 10), SchemaManager.GetCurrentDayDate(monday, new DateTime(2023, 12, 31))); // a Sunday
        }

        [Fact]
        public void RolledOutWeekKeepsTheBreakAndStartsNoShiftBeforeItsFirstDay()
        {
            // A Sunday night shift just before the copied week (4-10 March), rolled out over 11-24 March.
            var sunday = new tblEvent { pkId = "e", dateStart = new DateTime(2024, 3, 3), tblSchema = new tblSchema { pkId = "s" }, tblUsers = new tblUsers { pkId = "u" },
                tblEventType = new tblEventType { pkId = "t", TimeStart = new TimeSpan(22, 0, 0), TimeEnd = new TimeSpan(6, 0, 0), BreakInMinutes = 30 } };
            var events = SchemaManager.Instance.GenerateEventsForUserFromEventListForRepeater(new List<tblEvent> { sunday },
                new DateTime(2024, 3, 4), new DateTime(2024, 3, 10), new DateTime(2024, 3, 11), new DateTime(2024, 3, 24), "r", "u", "c");
            // 10 March, one week after the 3 March original, lies before the rollout's first day
            // of 11 March, so only 17 March is expected.
            Assert.Equal(new[] { new DateTime(2024, 3, 17) }, events.Select(e => e.dateStart));
            Assert.Equal(30, events[0].tblEventType.BreakInMinutes);
        }

        [Theory]
        [InlineData("22:00", "06:00")]
        [InlineData("00:00", "06:00")]
        public void NightShiftKeepsItsBreakAfterMidnight(string start, string end)
        {
            // The break of a 22:00-06:00 shift type starts at 02:00; the shift is rebuilt from the given times.
            var breakOf = typeof(SchemaManager).GetMethod("Break", BindingFlags.NonPublic | BindingFlags.Static);
            // Arguments: break start 02:00 and 30 minutes, then the shift's given times, then the
            // type's 22:00-06:00; both start times must keep all 30 minutes.
            var result = (Tuple<string, int>)breakOf.Invoke(null, new object[] { new TimeSpan(2, 0, 0), 30, TimeSpan.Parse(start), TimeSpan.Parse(end), new TimeSpan(22, 0, 0), new TimeSpan(6, 0, 0) });
            Assert.Equal(30, result.Item2);
        }

        [Fact]
        public void NightShiftAbsenceAfterMidnightCountsOnlyItsOwnMinutes()
        {
            // A 22:00-06:00 shift with a break 00:00-00:30, sick from 02:00 to its end.
            var night = new tblEvent { dateStart = new DateTime(2024, 3, 4), tblEventType = new tblEventType { TimeStart = new TimeSpan(22, 0, 0), TimeEnd = new TimeSpan(6, 0, 0),
                BreakInMinutes = 30, BreakStartTime = new TimeSpan(0, 0, 0), TimeUnit = 450 } };
            night.tblEventAbsence.Add(new tblEventAbsence { startTime = new TimeSpan(2, 0, 0), stopTime = new TimeSpan(6, 0, 0), timeInMinutes = 240,
                tblAbsence = new tblAbsence { pkId = 1, absenceName = "Sjuk" } });
            // Only the 240 minutes of the 02:00-06:00 absence count; the 00:00-00:30 break lies
            // outside that span.
            Assert.Equal(240, night.Absence.minutes);
            Assert.Equal(new TimeSpan(2, 0, 0), night.Absence.TimeStart);
        }
    }
}
