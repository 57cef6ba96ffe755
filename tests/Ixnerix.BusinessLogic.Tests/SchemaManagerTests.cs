using System;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    public class SchemaManagerTests
    {
        public SchemaManagerTests()
        {
            TestConfig.Load();
        }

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
            Assert.Equal(new DateTime(2024, 3, 8), SchemaManager.GetCurrentDayDate(monday, new DateTime(2024, 1, 5)));   // a Friday
            Assert.Equal(new DateTime(2024, 3, 10), SchemaManager.GetCurrentDayDate(monday, new DateTime(2023, 12, 31))); // a Sunday
        }
    }
}
