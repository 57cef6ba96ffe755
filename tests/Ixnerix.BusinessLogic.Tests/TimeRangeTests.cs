using System;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// TimeRange.GetMatchingMinutes gives the break minutes that fall inside an event (the schema
    /// pages subtract them from the worked time).
    /// </summary>
    public class TimeRangeTests
    {
        [Theory]
        [InlineData("12:00", "12:30", "08:00", "17:00", 30)]   // break inside the day event
        [InlineData("07:30", "08:30", "08:00", "17:00", 30)]   // break overlapping the start
        [InlineData("18:00", "19:00", "08:00", "17:00", 0)]    // break after the event
        [InlineData("23:30", "00:15", "22:00", "06:00", 45)]   // break over midnight in a night event
        [InlineData("02:00", "02:30", "22:00", "06:00", 30)]   // break on the night event's second day
        public void MatchingMinutes(string breakStart, string breakStop, string eventStart, string eventStop, double expected)
        {
            Assert.Equal(expected, TimeRange.GetMatchingMinutes(new TimeRange(breakStart, breakStop), new TimeRange(eventStart, eventStop)));
        }

        [Fact]
        public void RangeEndingAtOrBeforeItsStartEndsNextDay()
        {
            var night = new TimeRange("22:00", "06:00");
            Assert.Equal(TimeSpan.FromHours(8), night.dStop - night.dStart);
            var wholeDay = new TimeRange("00:00", "00:00");
            Assert.Equal(TimeSpan.FromHours(24), wholeDay.dStop - wholeDay.dStart);
        }
    }
}
