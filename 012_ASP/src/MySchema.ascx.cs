using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using IxbeDex;
using Ixnerix.DataAccessLayer.Salary;
using Ixnerix.Common;
using ClosedXML.Excel;
using System.Globalization;
using Ixnerix.MessageSystem;
using System.Web.UI;
using System.Web.Services;

public partial class ctrl_schema_MySchema : System.Web.UI.UserControl, IPostBackEventHandler
{

    public List<tblSchema> AllSchemas;
    public int ShowUserAckTime = 0;
    public List<tblEvent> _allEventsThisYear;

    List<string> renderdItems = new List<string>();
    List<string> renderdWeekItems = new List<string>();
    SchemaManager sm = SchemaManager.Instance;

    public List<tblEvent> AllObjectEventsThisYear;
    public string CountOfDays = "";


    /// <summary>
    /// The user control's Page_load event handler. Retrieves the future schema days to show,
    /// gets all schemas from the current user's company, 
    /// retrieves the events, orders them by work start date, and filters them based on the current user role.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {

            // Companies without a futureDaysToShow setting get a 60-day horizon.
            if (IxbeDex.CurrentCompany.GetCompany().futureDaysToShow == null)
            {
                CountOfDays = "60";
            }
            else
            {
                CountOfDays = IxbeDex.CurrentCompany.GetCompany().futureDaysToShow.ToString();
            }
            // The getter is read for its side effect: it shows or hides divShowAckTimes and
            // divHideAckTimes from the session flag. ASP.NET raises postback events after Load, so
            // a toggle posted in this request is not yet reflected here.
            bool test = DisplayAckTimes;
            SchemaManager sm = SchemaManager.Instance;
            AllSchemas = sm.GetSchemaAndStationFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            int week = Convert.ToInt32(GlobalFunctions.getISOWeek(StartDate.AddDays(-1)));
            DateTime currentWeekMonday = GlobalFunctions.GetMondayFromDate(StartDate.AddDays(-1));
            DateTime monday = DateTime.Parse(currentWeekMonday.ToString("yyyy-MM-dd"));
            string currentWeek = GlobalFunctions.getISOWeek(monday.Date);
            List<tblEvent> events = new List<tblEvent>();
            if (ShowRegularEvents)
            {
                // The query starts two days before StartDate. Without ShowRegularEvents the list
                // stays empty and the no-data label is shown.
                events = sm.GetEventFromDateIdAndUserId(StartDate.AddDays(-2), EndDate, CurrentUser).ToList();
            }

            // Order matters: GetDate and GetWeekNumber emit a header only for the first event of
            // each day or week they see. They rely on the repeater binding events in start order,
            // so the headers land above the right group.
            events = events.OrderBy(ev => ev.WorkStartDateTime).ToList();

            //If user is not pro or admin it should only see past event from their visible until date.
            if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel < 400 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null)
            {
                events = events.Where(f => f.tblSchema.VisibleUntilDate == null ? true : f.dateStart.Date <= f.tblSchema.VisibleUntilDate.Value).ToList();
            }
            //Exclude admins info events
            if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel <= 400 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null)
            {
                events = events.Where(c => c.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.GHOST_EVENT).ToList();
            }
            repEvents.DataSource = events;
            repEvents.DataBind();

            // The no-data label shows only when no event survives the role filters.
            if (events.Count == 0)
                divLblNoData.Visible = true;
            else
                divLblNoData.Visible = false;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MySchema", "Page_Load", ex);
        }
    }
    /// <summary>
    /// Callback event method for the button with logic for displaying the acknowledgement dates.  
    /// If eventArgument param is "showUserAckTimes", updates the ShowUserAckTime property and saves it in a session object.
    /// If eventArgument param is "toggleUserAckTimes", reads the Boolean value from the split string. Saves the boolean in a session object.
    /// </summary>
    /// <param name="eventArgument">The string for identifying the button that sent the callback,
    /// showUserAckTimes/toggleUserAckTimes reads the string tokens, holding boolean values for displaying the acknowledgement times</param>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        // The argument format is "name:value" with exactly one colon. Anything else is ignored.
        string[] x = eventArgument.Split(':');
        if (x.Length != 2)
            return;

        switch (x[0])
        {
            case "showUserAckTimes":
                // A value that is not an integer leaves ShowUserAckTime at 0.
                int.TryParse(x[1], out ShowUserAckTime);
                Session["_showUserAckTime"] = ShowUserAckTime;
                break;
            case "toggleUserAckTimes":
                // The value must parse as a boolean ("true" or "false", any case). DisplayAckTimes
                // reads it back from the session.
                bool displayAck = bool.Parse(x[1]);
                Session["ShowUserAckTimes"] = displayAck;
                break;
        }
    }
    /// <summary>
    /// Builds the image URL for the event's icon from its color, background image and date label.
    /// </summary>
    public string DrawEventImage(tblEvent evt)
    {
        string strImg = "static/gfx/event/img/EventImg2.ashx?c=";
        string bgImagePath = "bgE0.png";
        if (!String.IsNullOrEmpty(evt.tblEventType.BgImage))
            bgImagePath = evt.tblEventType.BgImage;

        // An event with a set absence always uses bgE3.png, overriding the event type's own
        // background.
        if (evt.Absence != null && evt.Absence.isSet)
            bgImagePath = "bgE3.png";
        strImg += evt.tblEventType.Color;
        // The separators are written as &amp; because the URL is emitted into HTML markup.
        strImg = strImg + "&amp;p=" + bgImagePath;
        strImg += "&amp;w=30&amp;h=30";
        strImg = strImg + "&amp;s=" + evt.tblEventType.DisplayDateLable;
        return strImg;
    }

    /// <summary>
    /// The MySchema's DisplayAckTimes property. Initializes the user interface elements for the acknowledgement times. If the Session object "ShowUserAckTimes" is not null
    /// and the value parses to a boolean, the method displays the directive for hiding acknowledgement times.
    /// Returns a boolean indicating whether the Session object "ShowUserAckTimes" exists and whether it parses to a boolean.
    /// </summary>
    private bool DisplayAckTimes
    {
        get
        {
            bool displayAckTimes = false;
            // The session stores a bool, whose ToString is "True" or "False". A missing or
            // unparsable value counts as false.
            if (Session["ShowUserAckTimes"] != null)
                bool.TryParse(Session["ShowUserAckTimes"].ToString(), out displayAckTimes);

            if (displayAckTimes)
            {
                divShowAckTimes.Visible = false;
                divHideAckTimes.Visible = true;
            }
            else
            {
                divShowAckTimes.Visible = true;
                divHideAckTimes.Visible = false;
            }
            return displayAckTimes;
        }
    }
    /// <summary>
    /// The method for retrieving acknowledgement times. Runs the GetAckTimes method if DisplayAckTimes property is true.
    /// Returns the acknowledgement times.
    /// </summary>
    public string GetUserAckTimes()
    {
        if (DisplayAckTimes)
            return GetAckTimes();
        else
            return "";
    }

    /// <summary>
    /// Builds an HTML summary of the current user's worked and scheduled hours for the coming week,
    /// this month and this year, with the OB compensated minutes in parentheses.
    /// </summary>
    public string GetAckTimes()
    {
        var renderUserId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;

        DateTime currentDate = DateTime.Now;
        string hours = "0:00";
        string hoursThisAndPrevMonth = "0:00";
        string workingHours = "0:00";
        string totalCalendarHours = "0:00";
        string hoursThisYear = "0:00";

        // The coming week is the 7 days from now, not the calendar week. Only the normal,
        // staff-timer-created and user-report classifications count.
        var evernts = AllEventsThisYear.Where(e => e.FkUserId == renderUserId && e.dateStart >= currentDate && e.dateStart < currentDate.AddDays(7) && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).ToList();
        int minutesPlanned = evernts.Sum(s => s.tblEventType.TimeUnit);
        // Events with absence rows lose the minutes of their first absence row. For example, a
        // 480-minute event with a 120-minute absence counts as 360 minutes.
        int minsPlanned = evernts.Where(e => e.FkUserId == renderUserId && e.tblEventAbsence != null && e.tblEventAbsence.Count > 0 && e.dateStart >= currentDate && e.dateStart < currentDate.AddDays(7) && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).Sum(s => s.tblEventAbsence.First().timeInMinutes);
        minutesPlanned -= minsPlanned;
        if (minutesPlanned > 0)
            hours = GlobalFunctions.GetDisplayHoursAndMinutes(minutesPlanned);

        DateTime start = new DateTime(currentDate.Year, currentDate.Month, 1);
        // The last day plus one day minus one tick gives the final instant of the month. For a
        // 30-day month this is day 30 at 23:59:59.9999999, so the window can be compared with <=.
        DateTime stop = new DateTime(currentDate.Year, currentDate.Month, DateTime.DaysInMonth(currentDate.Year, currentDate.Month)).AddDays(1).AddTicks(-1);

        var eventsThisMonth = AllEventsThisYear.Where(e => e.FkUserId == renderUserId && e.dateStart >= start && e.dateStart <= stop && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).ToList();
        int totalMinutesThisMonth = eventsThisMonth.Sum(s => s.tblEventType.TimeUnit);
        int minsThisAndPrevMonth = eventsThisMonth.Where(e => e.FkUserId == renderUserId && e.tblEventAbsence != null && e.tblEventAbsence.Count > 0 && e.dateStart >= start && e.dateStart <= stop && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).Sum(s => s.tblEventAbsence.First().timeInMinutes);
        totalMinutesThisMonth -= minsThisAndPrevMonth;

        if (totalMinutesThisMonth > 0)
            hoursThisAndPrevMonth = GlobalFunctions.GetDisplayHoursAndMinutes(totalMinutesThisMonth);

        // This window runs from the first of the month up to now, so it holds only minutes already
        // passed this month.
        var eventsUntilThisMonth = AllEventsThisYear.Where(e => e.FkUserId == renderUserId && e.dateStart >= start && e.dateStart <= currentDate && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).ToList();
        int minuteUntilThisMonth = eventsUntilThisMonth.Sum(s => s.tblEventType.TimeUnit);
        int minsUntilThisMonth = eventsUntilThisMonth.Where(e => e.FkUserId == renderUserId && e.tblEventAbsence != null && e.tblEventAbsence.Count > 0 && e.dateStart >= start && e.dateStart <= currentDate && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).Sum(s => s.tblEventAbsence.First().timeInMinutes);

        minuteUntilThisMonth -= minsUntilThisMonth;
        if (minuteUntilThisMonth > 0)
            workingHours = GlobalFunctions.GetDisplayHoursAndMinutes(minuteUntilThisMonth);
        var totalEventsForTheYear = AllEventsThisYear.Where(e => e.FkUserId == renderUserId && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).ToList();
        int totalCalendarMinutes = totalEventsForTheYear.Sum(s => s.tblEventType.TimeUnit);
        int minsThisYear = totalEventsForTheYear.Where(e => e.FkUserId == renderUserId && e.tblEventAbsence != null && e.tblEventAbsence.Count > 0 && (e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED || e.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT)).Sum(s => s.tblEventAbsence.First().timeInMinutes);

        totalCalendarMinutes -= minsThisYear;
        if (totalCalendarMinutes > 0)
            totalCalendarHours = GlobalFunctions.GetDisplayHoursAndMinutes(totalCalendarMinutes);

        // Year-to-date starts from every counted event this year that began before now, before the
        // absence adjustments below.
        var eventsCalendarUntilNow = totalEventsForTheYear.Where(e => e.dateStart < DateTime.Now).ToList(); //Get all events until now this year
        int minsCTN = eventsCalendarUntilNow.Sum(s => s.tblEventType.TimeUnit);
        // Whole-day absences of classification 2 that count toward the yearly hours and had no
        // origin event add one user work day for each absence row. For example, two rows with
        // workMinutesPerDay 480 add 960 minutes.
        int minsWholeDayAbsence = AllEventsThisYear.Where(e => e.FkUserId == renderUserId && e.tblEventAbsence != null && e.dateStart < DateTime.Now && e.tblEventType.FkEventTypeClassificationId == 2 && e.tblEventAbsence.Count > 0 && e.tblEventAbsence.FirstOrDefault().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.FirstOrDefault().isWholeEvent && !e.tblEventAbsence.FirstOrDefault().hadOriginEvent).Sum(s => s.tblEventAbsence.Count * (int)s.tblUsers.workMinutesPerDay);
        minsCTN += minsWholeDayAbsence;
        // Absences that do not count toward the yearly hours but replaced an origin event have
        // their minutes removed from the year-to-date total.
        int minsACTN = eventsCalendarUntilNow.Where(e => e.tblEventAbsence != null && e.tblEventAbsence.Count > 0 && !e.tblEventAbsence.FirstOrDefault().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.FirstOrDefault().hadOriginEvent).Sum(s => s.tblEventAbsence.First().timeInMinutes);
        minsCTN -= minsACTN;

        // The parenthesized figures are the base minutes plus OB compensation minutes. They are
        // formatted even when the base is zero or negative, unlike the plain figures, which stay
        // "0:00" in that case.
        int unplannedMinutes = minuteUntilThisMonth + GetTotalMinutesCalculatedFromEventList(eventsUntilThisMonth);
        int unplannedMinutesTM = totalMinutesThisMonth + GetTotalMinutesCalculatedFromEventList(eventsThisMonth);
        int unplannedHoursAndMinutes = minutesPlanned + GetTotalMinutesCalculatedFromEventList(evernts);

        if (minsCTN > 0)
            hoursThisYear = GlobalFunctions.GetDisplayHoursAndMinutes(minsCTN);

        return "<div style=\"padding:5px 10px\">Jobbat denna månad: " + workingHours + " (" + GlobalFunctions.GetDisplayHoursAndMinutes(unplannedMinutes) + ")<br />"
                + "<b>Schemalagd</b><br />"
                + "Denna vecka: " + hours + " (" + GlobalFunctions.GetDisplayHoursAndMinutes(unplannedHoursAndMinutes) + ")" + "<br />"
                + "Denna månad: " + hoursThisAndPrevMonth + " (" + GlobalFunctions.GetDisplayHoursAndMinutes(unplannedMinutesTM) + ")" + "<br />"
                + "Hela året: " + totalCalendarHours + "<br/>"
                + "Hittils i år: " + hoursThisYear
                + "</div>";
    }


    /// <summary>
    /// Sums the percentage based OB compensation minutes of the events that have OB entries and no absence.
    /// </summary>
    /// <returns>Returns the compensated minutes as an int.</returns>
    public int GetTotalMinutesCalculatedFromEventList(List<tblEvent> eventList)
    {
        // Only events with OB entries and no absence rows are counted. Both OB and tblEventAbsence
        // must be non-null on every event passed in.
        var unpaidEvents = eventList.Where(e => (e.OB.Any() && !e.tblEventAbsence.Any())).ToList();

        List<EventOB> obEvents = new List<EventOB>();
        foreach (var eventt in unpaidEvents)
            obEvents.AddRange(eventt.OB);

        Dictionary<string, decimal> nameTime = new Dictionary<string, decimal>();
        decimal total = 0;

        foreach (var item in obEvents)
        {
            // Non-percent entries only register their name with 0, so they never change the total.
            if (!item.isPercent)
            {
                if (!nameTime.ContainsKey(item.name))
                    nameTime.Add(item.name, 0);
            }
            else
            {
                if (!nameTime.ContainsKey(item.name))
                    nameTime.Add(item.name, 0);

                if (nameTime.ContainsKey(item.name))
                    nameTime[item.name] += item.minutes * (item.compValue / 100);
            }
        }

        total = nameTime.Sum(e => e.Value);
        // The cast truncates any fractional minutes toward zero.
        return (int)total;
    }

    /// <summary>
    /// The MySchema's AllEventsThisYear property. Returns all events of the current calendar year
    /// for the current company ID, loaded once and then cached.
    /// </summary>
    public List<tblEvent> AllEventsThisYear
    {
        get
        {
            DateTime currentDate = DateTime.Now;
            DateTime startDateThisYear = new DateTime(currentDate.Year, 1, 1);
            DateTime endDateThisYear = new DateTime(currentDate.Year, 12, 31);
            if (_allEventsThisYear == null)
                _allEventsThisYear = sm.GetEventFromDateIdAndCompany(startDateThisYear, endDateThisYear, IxbeDex.CurrentUser.CompanyId);

            return _allEventsThisYear;
        }
    }

    private DateTime _startDate;
    /// <summary>
    /// DateTime is a value type, so an unset value is DateTime.MinValue. The first read then fixes
    /// it to today.
    /// </summary>
    public DateTime StartDate { get { if (_startDate == null || _startDate == DateTime.MinValue) _startDate = DateTime.Today; return _startDate; } set { _startDate = value; } }

    private DateTime _endDate;
    /// <summary>
    /// CountOfDays must already hold an integer string when this is first read. Page_Load sets it
    /// before reading EndDate. The end date is then fixed for the life of the control, e.g. today
    /// plus 60 days when the company has no setting.
    /// </summary>
    public DateTime EndDate { get { if (_endDate == null || _endDate == DateTime.MinValue) _endDate = DateTime.Today.AddDays(int.Parse(CountOfDays)); return _endDate; } set { _endDate = value; } }

    private bool _showRegularEvents = true;
    /// <summary>
    /// Boolean property for filtering out regular events.
    /// </summary>
    public bool ShowRegularEvents { get { return _showRegularEvents; } set { _showRegularEvents = value; } }
    /// <summary>
    /// Boolean property telling whether the schema is rolled out.
    /// </summary>
    public bool RollOutSchema { get; set; }

    private string _currentUser;
    /// <summary>
    /// Id of the current user, taken from the logged in user when not set.
    /// </summary>
    public string CurrentUser { get { if (_currentUser == null) _currentUser = ((tblUsers)IxbeDex.CurrentUser.User).pkId; return _currentUser; } set { _currentUser = value; } }

    /// <summary>
    ///  The MySchema's GetDate method for aggregating a set of dates for controlling the display of dates. Takes a datestring and
    ///  initialize an empty string "". Checks if a list with rendered items does not contain the date string and returns "" or the dateString variable.
    /// </summary>
    public string GetDate(string dateString)
    {
        // renderdItems is shared with GetDate(tblEvent) and GetDayOfWeek. A string already emitted
        // by any of them returns "" here.
        if (renderdItems.Contains(dateString))
            return "";
        else
        {
            renderdItems.Add(dateString);
            return dateString;
        }
    }
    /// <summary>
    /// The MySchema's GetLabel method for building the label of an event. If the event has an absence set, the label is
    /// grayed out and the absence name is shown. The event type name is shown in bold followed by the start and end time,
    /// or only the start and end time when the event type has no name.
    /// </summary>
    /// <returns>Returns the labels for events. </returns>
    public string GetLabel(tblEvent evt)
    {
        string start = "<span>";

        string startTime = evt.tblEventType.DisplayStartTime;
        string endTime = evt.tblEventType.DisplayEndTime;
        if (evt.Absence != null && evt.Absence.isSet)
        {
            start = "<span style='color:gray'>";
            // Absence and type names are HTML-encoded. The display start and end times are
            // inserted as they are.
            start = start + "<b>Frånvaro:</b> <i>" + HttpUtility.HtmlEncode(evt.Absence.name) + "</i><br />";
        }

        if (!String.IsNullOrEmpty(evt.tblEventType.Name))
        {
            start += "<b>";
            start += HttpUtility.HtmlEncode(evt.tblEventType.Name);
            start += "</b> (";
            start += startTime;
            start += " - ";
            start += endTime;
            start += ")";
        }
        else
        {
            start += startTime;
            start += " - ";
            start += endTime;
        }

        start += "</span>";

        return start;
    }

    /// <summary>
    /// The MySchema's GetBreak method for displaying the break for an event. The string type "destr" is declared with
    /// an empty string, the nullable date "breakstart" is declared to the DateTime BreakStartDate. The string type variable "eventStart" 
    /// is declared as the DateTime string representation of the start format. The string type "breakend" is declared to the variable of
    /// the DateTime BreakEndDateTime, and the time format for break end. The nullable int "break" is declared to the eventTypes BreakInMinutes
    /// property, the string type breakMinutes are declared to the breaks value. If the breaks value is 0 or breakstart is empty or breakEnd is empty,
    /// it returns an empty string. Or else, it returns destr with a formatted string with the break start and end times with the breakMinutes.
    /// </summary>
    public string GetBreak(tblEvent tblEvent)
    {
        string destr = "";

        DateTime? breakStart = tblEvent.BreakStartDateTime;
        string eventStart = "";
        if (breakStart != null)
            eventStart = breakStart.Value.ToString("HH:mm");

        DateTime? breakEnd = tblEvent.BreakEndDateTime;
        string eventEnd = "";
        if (breakEnd != null)
            eventEnd = breakEnd.Value.ToString("HH:mm");

        int? _break = tblEvent.tblEventType.BreakInMinutes;
        string breakMinutes = _break.ToString();

        // Nothing is shown when the break is 0 minutes or when either break time is missing.
        if (breakMinutes == "0" || breakStart == null || breakEnd == null)
            return destr;

        destr = "<br /> Rast: ";
        destr += eventStart;
        destr += " - ";
        destr += eventEnd;
        destr += " (";
        destr += breakMinutes;
        destr += "min)";

        return destr;
    }
    /// <summary>
    /// The MySchema's GetWeekNumber method for displaying the week digit. The string variable "weeknumber" is initialized to an empty string.
    /// Gets the ISO 8601 week number from the event's start day. If the renderdWeekItems list does not include the week, the week number is added
    /// to the renderdWeekItems list and the weeknumber is prefixed with &quot;v.&quot; and a week digit.
    /// </summary>
    /// <returns>Returns the weeknumber formatted</returns>
    public string GetWeekNumber(tblEvent evt)
    {
        string weeknumber = "";
        DateTime currentDay = evt.dateStart;
        string week = GlobalFunctions.getISOWeek(currentDay.Date);

        // Only the number is kept as the key, so each week heading appears once per control
        // instance.
        if (!renderdWeekItems.Contains(week))
        {
            renderdWeekItems.Add(week);
            weeknumber = "<div class='weekHead'>v. " + week + "</div>";
        }

        return weeknumber;
    }

    /// <summary>
    /// The MySchema's GetDate method for building the day header of an event. Returns an empty string if the event's start date
    /// has already been rendered. Otherwise the day (&quot;dd&quot;), the month (&quot;MMM&quot;) and the day of week (&quot;dddd&quot;)
    /// of the start date are capitalized and appended as spans to an eventHeader div.
    /// </summary>
    /// <returns>Returns the eventheader string.</returns>
    public string GetDate(tblEvent evt)
    {
        DateTime current = evt.dateStart.Date;
        // The key is the invariant-culture text of the date at midnight, so all events on the same
        // day share one header.
        string dateString = current.ToString(CultureInfo.InvariantCulture);
        if (renderdItems.Contains(dateString))
            return "";
        else
        {
            renderdItems.Add(dateString);
            string day = evt.dateStart.ToString("dd");
            // Month and weekday names follow the current culture. Only their first letter is
            // capitalized.
            string startMonth = evt.dateStart.ToString("MMM");
            startMonth = char.ToUpper(startMonth[0]) + startMonth.Substring(1);
            string dayOfWeek = evt.dateStart.ToString("dddd");
            dayOfWeek = char.ToUpper(dayOfWeek[0]) + dayOfWeek.Substring(1);

            string header = "<div class=\"C eventHeader\">";
            header += "<span class=\"R\">" + day + " " + startMonth + "</span>";
            header += "<span class=\"L\">" + dayOfWeek + "</span>";
            header += "<div class=\"C\"></div></div>";

            return header;
        }
    }
    /// <summary>
    /// The MySchema's GetDayOfWeek method for handling day of week. Takes a date string and checks if it exists in the renderdItems list. 
    /// If so, an empty string is returned, or else the string is added to the renderdItems list and returned as is.
    /// </summary>
    /// <returns>Returns the datestring for the given day of week.</returns>
    public string GetDayOfWeek(string dateString)
    {
        if (renderdItems.Contains(dateString))
            return "";
        else
        {
            renderdItems.Add(dateString);
            return dateString;
        }
    }
    /// <summary>
    /// The GetComment method for displaying and parsing any events comment. 
    /// </summary>
    public string GetComment(tblEvent evt)
    {
        string comment = "";
        if (!String.IsNullOrEmpty(evt.tblEventType.Alias))
            comment = "<br />" + HttpUtility.HtmlEncode(evt.tblEventType.Alias);
        return comment;
    }
    /// <summary>
    /// The GetCustomerComment method for displaying customer comments. 
    /// </summary>
    public string GetCustomerComment(tblEvent evt)
    {
        string comment = "";
        if (!String.IsNullOrEmpty(evt.tblEventType.CustomerCommentsForEveryOne))
            comment = "<br /><b style=\"color:#555\">Kundinfo: </b>" + HttpUtility.HtmlEncode(evt.tblEventType.CustomerCommentsForEveryOne);
        return comment;
    }
    /// <summary>
    /// The MySchema's GetObject method for displaying the object. If the event's object is not null,
    /// the object name, and the object value are appended to label. Lastly the label is returned.
    /// </summary>
    public string GetObject(tblEvent evt)
    {
        string label = "";
        if (evt.tblObject != null)
            label = "<br /><b style=\"color:#555\">" + HttpUtility.HtmlEncode(evt.tblObject.objectName) + "</b> (" + HttpUtility.HtmlEncode(evt.tblObject.identificationValue) + ")";

        return label;
    }
    /// <summary>
    /// The MySchema's GetStationAndSchemaName method for displaying the station name and schema name.
    /// </summary>
    public string GetStationAndSchemaName(string schemaId)
    {
        // AllSchemas is filled in Page_Load and must be loaded before binding. An unknown schema
        // id gives "".
        var schema = AllSchemas.FirstOrDefault(e => e.pkId == schemaId);

        if (schema != null)
            return schema.tblStation.name + " / " + schema.name;
        else
            return "";
    }
    /// <summary>
    /// The MySchema's GetSchemaName method for displaying a tblSchemas name.
    /// </summary>
    public string GetSchemaName(string schemaId)
    {
        var schema = AllSchemas.FirstOrDefault(e => e.pkId == schemaId);

        if (schema != null)
            return schema.name;
        else
            return "";
    }
    /// <summary>
    /// The MySchema's GetEventTime method for getting the event type's DisplayDateLableAndName as a string.
    /// </summary>
    public string GetEventTime(tblEventType eventtype)
    {
        return eventtype.DisplayDateLableAndName;
    }

}
