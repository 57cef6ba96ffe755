/*
 * Checks the Swedish holiday table for a whole year: its entry count, the movable feasts tied to
 * Easter, and the days fixed to a weekday within a window of dates.
 */
using System;
using Xunit;

public class SwedishHolidaysTests
{
    [Fact]
    public void Holidays_of_2024_fall_on_their_real_dates()
    {
        var days = SwedishHolidays.GetHolidays(2024);
        // 2024 gives exactly thirteen named days.
        Assert.Equal(13, days.Count);
        Assert.Equal(new DateTime(2024, 3, 29), days["Långfredag"]);
        Assert.Equal(new DateTime(2024, 3, 31), days["Påskdagen"]);
        Assert.Equal(new DateTime(2024, 4, 1), days["Annandag påsk"]);
        Assert.Equal(new DateTime(2024, 5, 9), days["Kristi himmelsfärdsdag"]);
        Assert.Equal(new DateTime(2024, 5, 19), days["Pingstdagen"]);
        Assert.Equal(new DateTime(2024, 6, 22), days["Midsommardagen"]);
        Assert.Equal(new DateTime(2024, 11, 2), days["Alla helgons dag"]);
    }

    [Fact]
    public void All_saints_day_can_fall_on_the_last_of_october()
    {
        var days = SwedishHolidays.GetHolidays(2020);
        // All Saints' Day is the Saturday between 31 October and 6 November, and in 2020 that
        // Saturday is the 31st.
        Assert.Equal(new DateTime(2020, 10, 31), days["Alla helgons dag"]);
        Assert.Equal(new DateTime(2020, 4, 12), days["Påskdagen"]);
        Assert.Equal(new DateTime(2020, 6, 20), days["Midsommardagen"]);
    }
}
