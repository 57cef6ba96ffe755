using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Xunit;

// The working-time-law check of ~/Ajax/schema/workLaw.aspx: every day of the period needs 11 hours
// of rest before a shift starts, else the day is warned with its shifts.
public class Ajax_schema_workLawTests
{
    public Ajax_schema_workLawTests()
    {
        // the EF types come from the bin's System.Data.Entity.dll (the DAL build's copy), as in the web bin
        System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Ajax_schema_workLawTests).Assembly.Location), "System.Data.Entity.dll"));
    }

    [Fact]
    public void ADayWhoseShiftStartsLessThanElevenHoursAfterTheLastEndIsWarned()
    {
        Func<string, DateTime, int, int, tblEvent> Shift = (id, day, startHour, endHour) => new tblEvent
        {
            pkId = id,
            dateStart = day,
            dateEnd = day,
            tblEventType = new tblEventType { TimeStart = TimeSpan.FromHours(startHour), TimeEnd = TimeSpan.FromHours(endHour), BreakInMinutes = 0 }
        };
        DateTime monday = new DateTime(2026, 3, 2);
        var events = new List<tblEvent>
        {
            Shift("late", monday, 14, 22),                  // ends 22:00
            Shift("early", monday.AddDays(1), 6, 14),       // 8 hours later
            Shift("normal", monday.AddDays(2), 9, 17)       // 19 hours after 14:00
        };
        var user = new Ajax_schema_workLaw.UserEvents(events, new tblUsers { pkId = "u1" }, monday, monday.AddDays(3));

        var warning = Assert.Single(user.warnings);
        Assert.Equal(monday.AddDays(1), warning.date);
        Assert.Equal(new[] { "early" }, warning.warnedEvents);
        // the free day and the days with enough rest are confirmed
        Assert.Equal(new[] { monday, monday.AddDays(2), monday.AddDays(3) }, user.confirmed.Select(c => c.date).ToArray());
    }
}
