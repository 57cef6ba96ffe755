using System;

public class TimeRange
{
    #region Public - Properties
    /// <summary>
    /// Gets or sets the start time.
    /// </summary>
    /// <value>
    /// The start.
    /// </value>
    public TimeSpan Start { get; set; }
    /// <summary>
    /// Gets or sets the stop time.
    /// </summary>
    /// <value>
    /// The stop.
    /// </value>
    public TimeSpan Stop { get; set; }
    /// <summary>
    /// Gets or sets the d start.
    /// </summary>
    /// <value>
    /// The d start.
    /// </value>
    public DateTime dStart { get; set; }
    /// <summary>
    /// Gets or sets the d stop.
    /// </summary>
    /// <value>
    /// The d stop.
    /// </value>
    public DateTime dStop { get; set; }
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="TimeRange"/> class.
    /// </summary>
    /// <param name="_start">The _start.</param>
    /// <param name="_stop">The _stop.</param>
    public TimeRange(string _start, string _stop)
    {
        this.Start = TimeSpan.Parse(_start);
        this.Stop = TimeSpan.Parse(_stop);
        SetDate();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeRange"/> class.
    /// </summary>
    /// <param name="_start">The _start.</param>
    /// <param name="_stop">The _stop.</param>
    public TimeRange(TimeSpan _start, TimeSpan _stop)
    {
        this.Start = _start;
        this.Stop = _stop;
        SetDate();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeRange"/> class.
    /// </summary>
    /// <param name="_start">The _start.</param>
    /// <param name="_stop">The _stop.</param>
    public TimeRange(DateTime _start, DateTime _stop)
    {
        this.Start = _start.TimeOfDay;
        this.Stop = _stop.TimeOfDay;
        SetDate();
    } 
    #endregion

    #region Private - Methods
    /// <summary>
    /// Sets the date.
    /// </summary>
    private void SetDate()
    {
        // When Stop is not after Start, or the range is exactly midnight to midnight, the range is
        // taken as crossing midnight and dStop lands on the next day. Example: 22:00-06:00 gives 1
        // Jan 22:00 to 2 Jan 06:00, eight hours.
        if (Start >= Stop || (Start.Hours == 0 && Stop.Hours == 0 && Stop.Minutes == 0))
        {
            // The anchor date only pins ranges onto a shared two-day axis so DateTime comparisons
            // work; only the time of day carries meaning.
            this.dStart = new DateTime(2001, 1, 1).Add(Start);
            this.dStop = new DateTime(2001, 1, 2).Add(Stop);
        }
        else
        {
            this.dStart = new DateTime(2001, 1, 1).Add(Start);
            this.dStop = new DateTime(2001, 1, 1).Add(Stop);
        }
    } 
    #endregion

    #region Public - Methods
    /// <summary>
    /// Gets the Matchings the minutes.
    /// </summary>
    /// <param name="breakTimeRange">The _range a.</param>
    /// <param name="eventTimeRange">The _range b.</param>
    public static Double GetMatchingMinutes(TimeRange breakTimeRange, TimeRange eventTimeRange, bool doOnce = false)
    {
        // Its dates are only replaced when the break starts no later than the event ends;
        // otherwise the zero-length default gives no overlap.
        TimeRange rangeResult = new TimeRange("00:00", "00:00");

        //* check if date is the same
        if (breakTimeRange.dStart == breakTimeRange.dStop)
        {
            // This also changes the caller's object: a zero-length break is widened to a full day.
            breakTimeRange.dStop = breakTimeRange.dStop.AddDays(1);
        }

        if (breakTimeRange.dStart <= eventTimeRange.dStop)
        {
            if (breakTimeRange.dStart > eventTimeRange.dStart)
            {
                rangeResult.dStart = breakTimeRange.dStart;
            }
            else
            {
                rangeResult.dStart = eventTimeRange.dStart;
            }

            if (breakTimeRange.dStop < eventTimeRange.dStop)
            {
                rangeResult.dStop = breakTimeRange.dStop;
            }
            else
            {
                rangeResult.dStop = eventTimeRange.dStop;
            }
        }
        //* estimate minutes
        double totalMinutes = 0;
        // An event that crosses midnight can also overlap a same-day break on its second day, so
        // the break is shifted one day and measured again. doOnce keeps this to a single recursive
        // pass.
        if (eventTimeRange.Stop < eventTimeRange.Start && !doOnce)
        {
            if (breakTimeRange.Start <= breakTimeRange.Stop)
            {
                // This changes the caller's breakTimeRange, so a range reused after this call
                // keeps the shifted dates.
                breakTimeRange.dStart = breakTimeRange.dStart.AddDays(1);
                breakTimeRange.dStop = breakTimeRange.dStop.AddDays(1);
                totalMinutes = TimeRange.GetMatchingMinutes(breakTimeRange, eventTimeRange, true);
            }
        }

        double minutes = 0;
        TimeSpan tsDifference = rangeResult.dStop.Subtract(rangeResult.dStart);

        // With no overlap the difference is zero or negative, and the result stays zero.
        if (tsDifference.Ticks > 0)
        {
            minutes = tsDifference.TotalMinutes;
        }

        // A span of a whole day or more has 1440 minutes removed. Example: a 00:00-00:00 range
        // against itself gives 1440 - 1440 = 0.
        if (tsDifference.TotalHours >= 24)
        {
            minutes = tsDifference.TotalMinutes - 1440;
        }

        return minutes + totalMinutes;
    }
    #endregion

    #region Interface Implements
    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        Double dblTotalHours = 0;
        TimeSpan tsDifference = this.dStop.Subtract(this.dStart);

        if (tsDifference.Ticks > 0)
        {
            dblTotalHours = tsDifference.TotalHours;
        }

        // Unlike GetMatchingMinutes, exactly 24 hours is left at 24 here; only longer spans are
        // reduced.
        if (tsDifference.TotalHours > 24)
        {
            dblTotalHours = tsDifference.TotalHours - 24;
        }

        return String.Format("{0} - {1} [ {2} ]", dStart.ToString(), dStop.ToString(), dblTotalHours.ToString());
    }
    #endregion

}
