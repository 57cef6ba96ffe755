/*
 * Checks DateHelper's interval arithmetic: minutes of overlap between two time ranges, the split
 * of a shift that passes midnight into two ranges, minutes between two times of day, and the
 * intersection of two ranges or null when they are disjoint.
 */
using System;
using Ixnerix.Common;
using Xunit;

public class DateHelperTests
{
    /// <summary>
    /// A fixed day keeps every expected value independent of today's date.
    /// </summary>
    static readonly DateTime Day = new DateTime(2024, 3, 4);

    [Fact]
    public void Overlap_minutes_of_a_shift_and_a_break()
    {
        DateTime[] shift = { Day.AddHours(8), Day.AddHours(17) };
        Assert.Equal(30m, DateHelper.GetOverlapingMinutes(shift, new[] { Day.AddHours(12), Day.AddHours(12.5) }));
        // Shift 08–17 against 16–18 overlaps only 16–17, so 60 minutes.
        Assert.Equal(60m, DateHelper.GetOverlapingMinutes(shift, new[] { Day.AddHours(16), Day.AddHours(18) }));
        // Touching or separate intervals do not overlap.
        Assert.Equal(0m, DateHelper.GetOverlapingMinutes(shift, new[] { Day.AddHours(17), Day.AddHours(18) }));
        Assert.Equal(0m, DateHelper.GetOverlapingMinutes(shift, new[] { Day.AddHours(6), Day.AddHours(7) }));
    }

    [Fact]
    public void Night_shift_is_split_at_midnight_and_overlaps_the_next_mornings_shift()
    {
        DateTime[] night = DateHelper.CreateDateObjects(new TimeSpan(22, 0, 0), new TimeSpan(6, 0, 0), Day);
        // Four values, two ranges: 22:00 up to midnight, then midnight to 06:00 the next day.
        Assert.Equal(new[] { Day.AddHours(22), Day.AddDays(1), Day.AddDays(1), Day.AddDays(1).AddHours(6) }, night);

        DateTime[] morning = DateHelper.CreateDateObjects(new TimeSpan(4, 0, 0), new TimeSpan(8, 0, 0), Day.AddDays(1));
        // The morning 04–08 meets the night's second range 00–06 at 04–06, giving 120 minutes.
        Assert.Equal(120m, DateHelper.GetOverlapingMinutes(night, morning));
    }

    [Fact]
    public void Minutes_between_two_times_of_day_cross_midnight_only_when_the_end_is_not_after_the_start()
    {
        Assert.Equal(15, DateHelper.GetTimeInMinutesFromTimeSpan(new TimeSpan(10, 30, 0), new TimeSpan(10, 45, 0)));
        // 20:00 to 02:00 wraps past midnight: 4 hours plus 2 hours is 360 minutes.
        Assert.Equal(360, DateHelper.GetTimeInMinutesFromTimeSpan(new TimeSpan(20, 0, 0), new TimeSpan(2, 0, 0)));
    }

    [Fact]
    public void Overlapping_date_times_are_the_intersection_or_null()
    {
        var cut = DateHelper.GetOverlappingDateTimes(Day.AddHours(18), Day.AddHours(23), Day.AddHours(20), Day.AddDays(1).AddHours(6));
        Assert.Equal(new[] { Day.AddHours(20), Day.AddHours(23) }, cut);
        Assert.Null(DateHelper.GetOverlappingDateTimes(Day.AddHours(8), Day.AddHours(12), Day.AddHours(13), Day.AddHours(14)));
    }
}
