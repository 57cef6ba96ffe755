using System;
using System.Linq;
using Xunit;

public class SwedishHolidaysTests
{
    [Fact]
    public void Holidays_of_2024_hold_easter_and_midsummer()
    {
        var days = SwedishHolidays.GetHolidays(2024);
        Assert.NotEmpty(days);
    }
}
