/*
 * Serves month-by-month event statistics for the current taxi schema to client-side Highcharts
 * code through two static page methods. Each method turns a date string into the start of its
 * month and the last tick of that month. It then loads the schema's events for that span from
 * SchemaManager and passes them to a builder. One builder samples every hour of the month and
 * returns four index-aligned series: booked, unbooked, total and recommended counts. The other
 * returns one [day, time of day] pair per event for starts and another for ends. All times are in
 * milliseconds, the unit JavaScript dates use.
 */
using System;
using System.Collections.Generic;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using System.Linq;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.Profile;

public partial class Ajax_taxi_BookableItemSchemaStats : System.Web.UI.Page, IRequiresSessionState
{
    public string renderObjectId = "";
    public DateTime StartDate = new DateTime();
    public DateTime EndDate = new DateTime();
    public string numCols = "0";

    public int maxEvents = 10;
    public Ixnerix.DataAccessLayer.tblEvent currentEvent;
    public Ixnerix.DataAccessLayer.tblEventType currentEventType;
    public int numDays;
    public string rawUrl;

    /// <summary>
    /// Despite the names, these hold milliseconds since the Unix epoch, not DateTime ticks. They
    /// are computed from local DateTime values with no time-zone conversion.
    /// </summary>
    public string todayAsTicks = GetUnixTimeFromDateTime(DateTime.Now).ToString();
    public string thisMonthFirstDayAsTicks = GetUnixTimeFromDateTime(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)).ToString();
    public string nextMonthFirstDayAsTicks = GetUnixTimeFromDateTime(new DateTime((DateTime.Today.AddMonths(1)).Year, (DateTime.Today.AddMonths(1)).Month, 1)).ToString();

    /// <summary>
    /// The "/" in the format string is the culture's date separator, so the Replace turns a "-"
    /// separator back into "/".
    /// </summary>
    public string thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).ToString("yyyy/MM/dd").Replace("-", "/");

    /// <summary>
    /// Hides the base members to give the profile and the application instance as the site's
    /// concrete types. The cast throws if the runtime type differs.
    /// </summary>
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Returns milliseconds since midnight and ignores the date part; 14:30 is 52,200 seconds, so
    /// the result is 52,200,000.
    /// </summary>
    public static long GetTimeAsUnixFromDateTime(DateTime date)
    {
        TimeSpan time = date.TimeOfDay;
        return (long)(time.TotalSeconds * 1000);
    }
    /// <summary>
    /// The cast applies before the multiplication, so fractions of a second are dropped before
    /// scaling. Midnight one day after the epoch gives 86,400 * 1000 = 86,400,000. DateTime.Kind is
    /// not taken into account.
    /// </summary>
    public static long GetUnixTimeFromDateTime(DateTime date)
    {
        TimeSpan diff = date - new DateTime(1970, 1, 1, 0, 0, 0);
        return (long)diff.TotalSeconds * 1000;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// When the parse succeeds, the day and time are dropped, so any date within a month yields
    /// midnight on the 1st of that month.
    /// </summary>
    public static DateTime GetStartDateTimeFromStringDate(string date)
    {
        DateTime startDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        if (DateTime.TryParse(date, out startDate))
        {
            startDate = new DateTime(startDate.Year, startDate.Month, 1);
        }

        return startDate;
    }

    /// <summary>
    /// Last instant of the last day of the month, so every hour of that day is covered by the
    /// hourly loop.
    /// </summary>
    public static DateTime GetEndDateTimeFromDate(DateTime startDate)
    {
        return startDate.AddMonths(1).AddTicks(-1);
    }

    [WebMethod]
    public static object GetEventStatisticsForHighChartAsAjax(string date)
    {
        DateTime startDate = GetStartDateTimeFromStringDate(date);
        DateTime endDate = GetEndDateTimeFromDate(startDate);

        var sm = SchemaManager.Instance;
        List<tblEvent> EventList = sm.GetObjectEventsAndFullInfoFromDateAndSchemaId(startDate, endDate, CurrentState.CurrentTaxiSchema.pkId);

        return GetHighchartEventCountFromEventList(startDate, endDate, EventList);
    }

    [WebMethod]
    public static object GetEventChangeStatisticsForHighChartAsAjax(string date)
    {
        DateTime startDate = GetStartDateTimeFromStringDate(date);
        DateTime endDate = GetEndDateTimeFromDate(startDate);

        var sm = SchemaManager.Instance;
        // Ordered by work start, so both returned series run in start-time order.
        List<tblEvent> EventList = sm.GetObjectEventsAndFullInfoFromDateAndSchemaId(startDate, endDate, CurrentState.CurrentTaxiSchema.pkId).OrderBy(e => e.WorkStartDateTime).ToList();

        HighchartEventChange change = GetHighchartEventChangeFromEventList(startDate, endDate, EventList);

        return change;
    }

    /// <summary>
    /// The public fields are serialized under these names. Each entry is a two-element [day, time
    /// of day] array.
    /// </summary>
    public class HighchartEventChange
    {
        public List<long[]> start;
        public List<long[]> end;
    }

    public static HighchartEventChange GetHighchartEventChangeFromEventList(DateTime startTime, DateTime endTime, List<tblEvent> EventList)
    {
        List<long[]> start = new List<long[]>();
        List<long[]> end = new List<long[]>();

        // Each event adds one start pair and one end pair, so index i in both lists refers to the
        // same event. The first value is that day's midnight in epoch milliseconds and the second
        // is milliseconds since midnight; a start at 14:30 has 52,200,000 as its second value. End
        // times use the time excluding absence and breaks.
        foreach (tblEvent tblevent in EventList)
        {
            start.Add(new long[] { GetUnixTimeFromDateTime(tblevent.WorkStartDateTime.Date), GetTimeAsUnixFromDateTime(tblevent.WorkStartDateTime) });
            end.Add(new long[] { GetUnixTimeFromDateTime(tblevent.WorkEndDateTimeExclAbsenceAndBreak.Date), GetTimeAsUnixFromDateTime(tblevent.WorkEndDateTimeExclAbsenceAndBreak) });
        }

        return new HighchartEventChange { start = start, end = end };
    }

    public class HighchartEventCount
    {
        public List<int> booked { get; set; }
        public List<int> unbooked { get; set; }
        public List<int> total { get; set; }
        public List<int> recommended { get; set; }
    }

    public static HighchartEventCount GetHighchartEventCountFromEventList(DateTime startTime, DateTime endTime, List<tblEvent> EventList)
    {
        List<int> booked = new List<int>();
        List<int> unbooked = new List<int>();
        List<int> total = new List<int>();
        List<int> recommended = new List<int>();

        // Takes one sample per hour from startTime through endTime inclusive. A 30-day month from
        // the page methods gives 720 entries per list, and all four lists stay index-aligned. Each
        // sample scans the whole event list twice.
        for (DateTime time = startTime; time <= endTime; time = time.AddHours(1))
        {
            int cnt_booked = GetBookedEventCountByHour(time, EventList);
            int cnt_unbooked = GetUnbookedEventCountByHour(time, EventList);

            booked.Add(cnt_booked);
            unbooked.Add(cnt_unbooked);
            total.Add(cnt_booked + cnt_unbooked);
            recommended.Add(GetRecommendedEventCountByHour(time));
        }

        return new HighchartEventCount { booked = booked, unbooked = unbooked, total = total, recommended = recommended };
    }

    /// <summary>
    /// Adds each day from startDate until endDate is passed. With a month's first midnight and its
    /// last tick, this yields every day of the month.
    /// </summary>
    public static List<System.DateTime> GenerateDayList(System.DateTime startDate, System.DateTime endDate)
    {
        List<System.DateTime> DateList = new List<System.DateTime>();
        for (DateTime d = startDate; d <= endDate; d = d.AddDays(1)) DateList.Add(d);

        return DateList;
    }

    /// <summary>
    /// An event counts for an hour only if it covers that hour's exact start. An event from 09:30
    /// to 11:00 counts at 10:00 but not at 09:00 or 11:00, and one from 10:15 to 10:45 never
    /// counts. With the booked test below, each covering event falls into exactly one of the two
    /// counts, decided by whether it has any user mapping.
    /// </summary>
    public static int GetUnbookedEventCountByHour(DateTime time, List<tblEvent> EventList)
    {
        return EventList.Where(e => time >= e.WorkStartDateTime && time < e.WorkEndDateTime && e.tblEventUserMapping.Count==0).Count();
    }

    public static int GetBookedEventCountByHour(DateTime time, List<tblEvent> EventList)
    {
        return EventList.Where(e => time >= e.WorkStartDateTime && time < e.WorkEndDateTime && e.tblEventUserMapping.Count>0).Count();
    }

    /// <summary>
    /// Fixed recommended counts by time of day; the ranges do not overlap, so the order of the
    /// checks does not matter. Samples fall on full hours, so 23:00 lands in the last range and
    /// gives 5. Only the final second before midnight matches no range and stays 0.
    /// </summary>
    public static int GetRecommendedEventCountByHour(DateTime time)
    {
        var recommended = 0;
        TimeSpan date_time = time.TimeOfDay;

        if (date_time >= new TimeSpan(0, 0, 00) && date_time < new TimeSpan(3, 0, 00)) recommended = 5;
        if (date_time >= new TimeSpan(3, 0, 00) && date_time < new TimeSpan(4, 0, 00)) recommended = 3;
        if (date_time >= new TimeSpan(4, 0, 00) && date_time < new TimeSpan(7, 0, 00)) recommended = 2;
        if (date_time >= new TimeSpan(7, 0, 00) && date_time < new TimeSpan(9, 0, 00)) recommended = 4;
        if (date_time >= new TimeSpan(9, 0, 00) && date_time < new TimeSpan(18, 0, 00)) recommended = 3;
        if (date_time >= new TimeSpan(18, 0, 00) && date_time < new TimeSpan(22, 0, 00)) recommended = 4;
        if (date_time >= new TimeSpan(22, 0, 00) && date_time < new TimeSpan(23, 59, 59)) recommended = 5;

        return recommended;
    }
}
