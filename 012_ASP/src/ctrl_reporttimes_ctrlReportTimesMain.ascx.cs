/*
 * Renders a user's own time report as one row group per day, by default the 32 days ending today,
 * or ending at a date taken from the "d" query string or from the date textbox posted back with a
 * "setDate" event. Page_Load or SetDate fixes _dateStart and _dateEnd and binds the repeater to
 * DateList. The public helpers then turn events into strings for the rendered rows: times,
 * comments, CSS classes and schema select boxes. They read schemas, stations, staff-time entries
 * and events from lists that are loaded lazily, once per control instance, using the date window
 * in force at first access. The day, week and holiday helpers read CurrentDate, so SetCurrentDate
 * must run for a date before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Text;
using Ixnerix.Common;
using System.Data;
using Ixnerix.BusinessObject;
using Ixnerix.MessageSystem;
using System.Transactions;
using Ixnerix.BusinessLogic.StaffTimer;

public partial class ctrl_reporttimes_ctrlReportTimesMain : System.Web.UI.UserControl, System.Web.UI.IPostBackEventHandler
{
    /// <summary>
    /// End of the reported window, today at midnight unless the query string or a posted date
    /// replaces it.
    /// </summary>
    DateTime _dateEnd = DateTime.Now.Date;
    
    /// <summary>
    /// Start of the window, always kept 31 days before _dateEnd, so DateList yields 32 days.
    /// </summary>
    DateTime _dateStart = DateTime.Now.Date.AddDays(-31);
    /// <summary>
    /// Shared schema manager used to load single events and the period's events from the database.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;

    /// <summary>
    /// Date of the row currently being rendered; written by SetCurrentDate and read by
    /// GetCurrentDay, GetHolidayNameFromCurrentDate and GetWeekNumber.
    /// </summary>
    public DateTime CurrentDate;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A valid "d" value moves the window and binds on every request, postbacks included;
        // without it, binding happens only on the first load, and a later bind comes from SetDate.
        var dEnd = Request.QueryString["d"];
        if (!string.IsNullOrEmpty(dEnd) && DateTime.TryParse(dEnd, out _dateEnd))
        {
            _dateStart = _dateEnd.AddDays(-31);
            if (!Page.IsPostBack)
                tbDateEnd.Text = _dateEnd.ToShortDateString();
            LoadData();
        }
        else
        {
            if (!Page.IsPostBack)
            {
                tbDateEnd.Text = _dateEnd.ToShortDateString();
                repDates.DataSource = DateList;
                repDates.DataBind();
            }
        }
    }

    /// <summary>
    /// Rebinds the repeater to DateList, which is rebuilt from the current _dateStart and _dateEnd
    /// on each enumeration.
    /// </summary>
    private void LoadData()
    {
        repDates.DataSource = DateList;
        repDates.DataBind();
    }

    #region IPostBackEventHandler Members
    /// <summary>
    /// Expects an argument of exactly two colon-separated parts, such as "setDate:1"; anything else
    /// is ignored. Only the part before the colon is used, and the new date itself is read from
    /// tbDateEnd.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument))
            return;

        var eventArg = eventArgument.Split(':');
        if (eventArg.Length != 2)
            return;

        switch (eventArg[0])
        {
            case "setDate":
                SetDate();
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// On a successful parse it moves the window start to 31 days before the new end. Either way it
    /// writes the end date back to the textbox in short-date form and rebinds.
    /// </summary>
    private void SetDate()
    {
        if (DateTime.TryParse(tbDateEnd.Text, out _dateEnd))
            _dateStart = _dateEnd.AddDays(-31);

        tbDateEnd.Text = _dateEnd.ToShortDateString();
        LoadData();
    }

    /// <summary>
    /// Date text for the current row; set to the date only for the first row of a new date and to
    /// empty for the rows that follow, so a day's date is shown once.
    /// </summary>
    public string CurrentDateString = "";
    /// <summary>
    /// Check if new month and add to var
    /// </summary>
    /// <param name="theDate"></param>
    /// <returns></returns>
    public string SetCurrentDate(DateTime theDate)
    {
        // Comparing with the previous value is what detects the first event of a new day. The
        // method always returns an empty string, so writing its result emits nothing.
        if (CurrentDate != theDate)
        {
            CurrentDate = theDate;
            CurrentDateString = theDate.ToShortDateString();
        }
        else
            CurrentDateString = "";

        return "";
    }
    /// <summary>
    /// Get current iterated day
    /// </summary>
    /// <returns></returns>
    public string GetCurrentDay()
    {
        // Abbreviated day name of CurrentDate, in the thread's current culture.
        return CurrentDate.ToString("ddd");
    }
    /// <summary>
    /// Get holiday if date is found in holiday array
    /// </summary>
    /// <returns></returns>
    public string GetHolidayNameFromCurrentDate()
    {
        // Holidays maps a name to a date, so the first key whose value equals CurrentDate becomes
        // the tooltip title. A holiday row also gets data-offline="offline".
        if (Holidays.ContainsValue(CurrentDate))
        {
            return "class=\"date tooltip\" title=\"" + Holidays.Where(x => (x.Value == CurrentDate)).FirstOrDefault().Key + "\"" + " data-offline=\"offline\"";
        }
        else
        {
            return "class=\"date\"";
        }
    }

    /// <summary>
    /// Week labels already emitted; GetWeekNumber uses them to show each week label only once.
    /// </summary>
    List<string> renderdWeekItems = new List<string>();

    public string GetWeekNumber()
    {
        string strWeek = "";

        // Returns "v." plus the ISO week on the first date of each week and an empty string
        // afterwards. For example, Monday and Tuesday of week 12 yield "v.12" and then "".
        string theWeek = GlobalFunctions.getISOWeek(CurrentDate);
        if (!renderdWeekItems.Contains(theWeek))
        {
            renderdWeekItems.Add(theWeek);
            strWeek = "v." + theWeek;
        }

        return strWeek;
    }

    /// <summary>
    /// Get schemaId from event
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    public string GetSchemaIdFromEvent(string eventId)
    {
        // Loads the event from the database on each call, unlike GetSchemaId, which reads the
        // object it is given.
        return sm.RetriveEvent(eventId).FkSchemaId;
    }

    /// <summary>
    /// Gets the Id from a passed tblEvent
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetSchemaId(tblEvent evt)
    {
        return evt.FkSchemaId;
    }

    /// <summary>
    /// Get station and schema from event
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetStationAndSchema(tblEvent evt)
    {
        // The select box is chosen for events classified 10 whose event type has no TimeStart,
        // which includes the synthetic events built from staff-time entries.
        bool renderSelectBox = false;
        if (evt != null &&
            evt.tblEventType != null && evt.tblEventType.TimeStart == null && evt.tblEventType.tblEventTypeClassification != null &&
            evt.tblEventType.tblEventTypeClassification.pkId == 10 /* Atestera */)
            renderSelectBox = true;

        // Precedence: an editable select box with the event's schema preselected, then the
        // HTML-encoded schema name, then the shared placeholder select list for events with no
        // schema.
        if (evt != null && evt.tblSchema != null && !renderSelectBox)
            return HttpUtility.HtmlEncode(evt.tblSchema.name);
        else if (renderSelectBox)
        {
            return GenerateSchemaSelectBox(evt);
        }
        else
            return SchemaSelectList;
    }

    /// <summary>
    /// Get the data event/1 from the eventId string
    /// </summary>
    /// <param name="eventId"></param>
    /// <returns></returns>
    public tblEvent GetEvent(string eventId)
    {
        return sm.RetriveEvent(eventId);
    }

    /// <summary>
    /// Get the event time if a Date is specified for the eventType Absence
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAbsenceTime(tblEvent evt)
    {
        // Requires evt.Absence to be non-null. Returns the first five characters of the absence
        // start's string form.
        if (evt.Absence.TimeStart != null)
            return evt.Absence.TimeStart.ToString().Substring(0, 5);
        else
            return "";
    }

    /// <summary>
    /// Get the event time if a Date is specified for the eventType Absence
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAbsenceTimeEnd(tblEvent evt)
    {
        // Uses the same Absence.TimeStart condition as the other absence helpers, but the end
        // value comes from the event's WorkEndDateTime.
        if (evt.Absence.TimeStart != null)
            return evt.WorkEndDateTime.ToString("HH:mm");
        else
            return "";
    }

    /// <summary>
    /// Get the event time if a Date is specified for the eventType Absence
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAbsenceText1(tblEvent evt)
    {
        // The four absence helpers share one condition, so for a given event they all produce text
        // or all return empty.
        if (evt.Absence.TimeStart != null)
            return "(F) ";
        else
            return "";
    }

    /// <summary>
    /// Get the event time if a Date is specified for the eventType Absence
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAbsenceText2(tblEvent evt)
    {
        if (evt.Absence.TimeStart != null)
            return "-";
        else
            return "";
    }

    /// <summary>
    /// Get the Event description if a event type is set
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetEventDescription(tblEvent evt)
    {
        // Empty for events without a type, such as the placeholder rows GetEventsFromDate adds for
        // days with no events.
        if (evt.tblEventType != null)
            return evt.tblEventType.Name;
        else
            return "";
    }

    /// <summary>
    /// Get the start time if a Time is specified for the eventType schema
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetSchemaStartTime(tblEvent evt)
    {
        // Planned start from the event's WorkStartDateTime, shown only when the event type defines
        // a start time.
        if (evt.tblEventType != null)
            if (evt.tblEventType.TimeStart != null)
                return evt.WorkStartDateTime.ToString("HH:mm");

        return "";
    }

    /// <summary>
    ///  Get the end time if a Time is specified for the eventType schema
    /// </summary>
    /// <returns></returns>
    public string GetSchemaEndTime(tblEvent evt)
    {
        // Planned end from WorkEndDateTime, shown only when the event type defines an end time.
        if (evt.tblEventType != null)
            if (evt.tblEventType.TimeEnd != null)
                return evt.WorkEndDateTime.ToString("HH:mm");

        return "";
    }

    /// <summary>
    /// Get the end time if a Time is specified for the eventType schema
    /// </summary>
    /// <returns></returns>
    public string GetSchemaBreakInMinutes(tblEvent evt)
    {
        // Planned break taken from the event type, as whole minutes.
        if (evt.tblEventType != null)
            if (evt.tblEventType.BreakInMinutes != null)
                return evt.tblEventType.BreakInMinutes.Value.ToString();

        return "";
    }

    /// <summary>
    /// Get comment status icon
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetCommentIcon(tblEvent evt)
    {
        // "comment_add" is the default; "comment_edit" is used once the first staff-time entry has
        // an in or out comment.
        string retVal = "comment_add";
        
        if (evt != null)
        {
            // Only the first staff-time entry of an event is ever consulted for comments and
            // times.
            var staff = evt.tblStaffTime.FirstOrDefault();
            if (staff != null && (!string.IsNullOrEmpty(staff.ComentIn) || !string.IsNullOrEmpty(staff.ComentOut)))
                retVal = "comment_edit";
        }

        return retVal;
    }

    /// <summary>
    /// Get comment
    /// </summary>
    /// <returns></returns>
    public string GetCommentIn( tblEvent evt)
    {
        if (evt != null)
        {
            var staff = evt.tblStaffTime.FirstOrDefault();
            if (staff != null && !string.IsNullOrEmpty(staff.ComentIn))
                return staff.ComentIn;
        }
            return "";
    }

    /// <summary>
    /// Get comment
    /// </summary>
    /// <returns></returns>
    public string GetCommentOut(tblEvent evt)
    {
        if (evt != null)
        {
            var staff = evt.tblStaffTime.FirstOrDefault();
            if (staff != null && !string.IsNullOrEmpty(staff.ComentOut))
                return staff.ComentOut;
        }
            return "";
    }

    /// <summary>
    /// Get logged times
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetLoggedStartTime(tblEvent evt)
    {
        // Unlike the other helpers, this one does not check evt for null, so the event must exist.
        if (evt.tblStaffTime.FirstOrDefault() != null)
            if (evt.tblStaffTime.FirstOrDefault().DateIn != null)
                return evt.tblStaffTime.FirstOrDefault().DateIn.Value.ToString("HH:mm");

        return "";
    }
    /// <summary>
    /// Actual clock-out time from the first staff-time entry, or empty when there is no entry or no
    /// DateOut.
    /// </summary>
    public string GetLoggedEndTime(tblEvent evt)
    {
        if (evt != null)
        {
            var statTime = evt.tblStaffTime.FirstOrDefault();
            if (statTime != null)
                if (statTime.DateOut != null)
                    return statTime.DateOut.Value.ToString("HH:mm");
        }
        return "";
    }

    /// <summary>
    /// Resolves the id against EventList, so it finds only events loaded for the current window,
    /// synthetic ones included.
    /// </summary>
    public string GetEventFlexTime(string eventid)
    {
        var evt = EventList.FirstOrDefault(e => e.pkId == eventid);

        try
        {
            // UseFlex returns a lower-cased bool, so the only enabled value is "true".
            if (UseFlex() == "true")
            {
                if (evt != null)
                {
                    UserManger um = new UserManger();
                    var flexUser = um.RetriveUser(evt.FkUserId, true);

                    // A user found without flex gets "0". When no user is found, the code still
                    // goes on to read the flex history.
                    if (flexUser != null && !flexUser.HasFlex)
                        return "0";

                    var Flex = um.GetFlexTimeByUserId(evt.FkUserId);
                    var flexHistory = um.ListFlexTimeHistoryByFlexId(Flex.pkId, evt.FkUserId);

                    // Adds up every history entry booked on this event. For example, entries of 15
                    // and -5 give "10".
                    int _flexSaldo = 0;
                    foreach (var hist in flexHistory)
                        if (hist.fkEventId == evt.pkId)
                            _flexSaldo += hist.flexSaldo;

                    return _flexSaldo.ToString();
                }
            }

            return "0";
        }
        catch
        {
            // Any failure while loading the user, flex account or history shows as "0" instead of
            // failing the page.
            return "0";
        }
    }

    /// <summary>
    /// Used in the row template to render the presented start time
    /// Added so that default times or times added by the admin can be overridden by the user
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetUserReportedStartTime(tblEvent evt)
    {
        // Precedence: the user's own desired start, then the planned schema start while the event
        // is not attested, otherwise empty.
        if (evt != null)
        {
            var statTime = evt.tblStaffTime.FirstOrDefault();
            if (statTime != null)
                if (statTime.DateInDesired != null)
                    return statTime.DateInDesired.Value.ToString("HH:mm");

            if (!evt.IsAttested)
                return GetSchemaStartTime(evt);
        }

        return "";
    }

    /// <summary>
    /// Precedence: the break stored on the staff-time entry, then the event type's break, otherwise
    /// empty; attestation plays no part here.
    /// </summary>
    public string GetUserReportedBreakInMinutes(tblEvent evt)
    {
        if (evt != null)
        {
            var statTime = evt.tblStaffTime.FirstOrDefault();
            var eventType = evt.tblEventType;
            if (statTime != null)
                if (statTime.breakInMinutes != null)
                    return statTime.breakInMinutes.Value.ToString();
            if (eventType != null)
               if(eventType.BreakInMinutes != null)
                    return eventType .BreakInMinutes.Value.ToString();
        }

        return "";
    }

    /// <summary>
    /// Mirrors GetUserReportedStartTime for the end time, using DateOutDesired and
    /// GetSchemaEndTime.
    /// </summary>
    public string GetUserReportedEndTime(tblEvent evt)
    {
        if (evt != null)
        {
            var statTime = evt.tblStaffTime.FirstOrDefault();
            if (statTime != null)
                if (statTime.DateOutDesired != null)
                    return statTime.DateOutDesired.Value.ToString("HH:mm");

            if (!evt.IsAttested)
                return GetSchemaEndTime(evt);
        }

        return "";
    }

    /// <summary>
    /// Get eventId
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetEventId(tblEvent evt)
    {
        // Both a null and an empty pkId yield an empty string.
        if (evt.pkId != null && evt.pkId != "")
            return evt.pkId;
        else
            return "";
    }

    /// <summary>
    /// Get staffTimerId
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetStaffTimerId(tblEvent evt)
    {
        // HasStaffTime must be true before the first entry's id is read; otherwise the result is
        // empty.
        if(evt != null)
            if (evt.HasStaffTime)
            {
                var staffTime = evt.tblStaffTime.FirstOrDefault();
                if (staffTime != null)
                    return staffTime.pkId;
            }

        return "";
    }

    /// <summary>
    /// Ids of the database events, used to leave out staff-time entries that already belong to an
    /// event.
    /// </summary>
    private List<string> _eventIdList;
    /// <summary>
    /// The merged result, built on the first call and returned unchanged on later calls, whatever
    /// their arguments.
    /// </summary>
    private List<tblEvent> _eventAndStaffTimerList;

    public List<tblEvent> GenerateEventListFromEventListAndStaffTimerList(List<tblEvent> eventList ,List<tblStaffTime> staffTimerList)
    {
        // Stays null, and is returned as null, while no event list has been supplied.
        if (_eventAndStaffTimerList == null && eventList != null)
        {
            _eventAndStaffTimerList = new List<tblEvent>();
            _eventIdList = eventList.Select(e => e.pkId).ToList();

            if (staffTimerList != null)
            {
                // Keeps staff-time entries whose FkEventType does not match any loaded event id.
                // Each one becomes its own row.
                var staffTimerOnlyList = staffTimerList.Where(e => !_eventIdList.Contains(e.FkEventType) ).ToList();

                foreach (tblStaffTime staffTimer in staffTimerOnlyList)
                {
                    // The synthetic event carries the entry's schema, named from SchemaList, and
                    // classification 10, so it renders with a schema select box.
                    var eventFromStaffTimer = new tblEvent();
                    eventFromStaffTimer.pkId = new Guid().ToString();
                    eventFromStaffTimer.tblSchema = new tblSchema { pkId = staffTimer.tblSchema.pkId, name = GetSchemaNameByIdFromList(staffTimer.tblSchema.pkId) };
                    // Uses the actual clock-in date when present, otherwise the desired one, so at
                    // least one of the two must be set.
                    eventFromStaffTimer.dateStart = staffTimer.DateIn != null ? staffTimer.DateIn.Value.Date : staffTimer.DateInDesired.Value.Date;
                    eventFromStaffTimer.tblEventType = new tblEventType { tblEventTypeClassification = new tblEventTypeClassification { pkId = 10 } };
                    // Points the entry's event reference at the synthetic event's id, keeping the
                    // entry tied to the event that now holds it.
                    staffTimer.tblEventReference.EntityKey = new EntityKey("IxnerixEntities.tblEvent", "pkId", eventFromStaffTimer.pkId);
                    eventFromStaffTimer.tblStaffTime.Add(staffTimer);
                    _eventAndStaffTimerList.Add(eventFromStaffTimer);
                }
            }

            // Database events come after the synthetic ones in the merged list.
            _eventAndStaffTimerList.AddRange(eventList);
        }
        return _eventAndStaffTimerList;
    }

    /// <summary>
    /// get a List<tblEvent> with events from a certain day
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public List<tblEvent> GetEventsFromDate(DateTime date)
    {
        // Half-open range [date, date + 1 day), so an event at exactly midnight belongs to that
        // day only.
        var retVal = EventList.Where(e => e.dateStart >= date.Date && e.dateStart < date.Date.AddDays(1)).ToList();
        // A day with no events gets a placeholder event that has only dateStart, so each day still
        // produces one row.
        if (retVal.Count == 0)
            retVal.Add(new tblEvent() { dateStart = date });

        return retVal;
    }

    /// <summary>
    /// Get list of dates between start date and end date
    /// </summary>
    public IEnumerable<DateTime> DateList
    {
        get
        {
            // Starts one day early because the loop adds a day before yielding. With an end of 31
            // March 2023 and a start of 28 February, it yields 28 February through 31 March: 32
            // dates.
            DateTime theDate = _dateStart.AddDays(-1);
            while (theDate < _dateEnd)
            {
                theDate = theDate.AddDays(1);
                yield return theDate;
            }
        }
    }

    /// <summary>
    /// Get css class for row based on event
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetEventRowClass(tblEvent evt)
    {
        // Classes are appended with leading spaces. A Monday that is a holiday and is attested,
        // for example, gets " redDay monday attested".
        string cssClass = "";

        // Check holiday, weekend and/or today
        cssClass += GetRedDayCss(evt.dateStart.Date);

        // First day of the week according to system - swedish format
        if (evt.dateStart.DayOfWeek == DayOfWeek.Monday)
            if (_prevMonday != evt.dateStart.Date)
            {
                // _prevMonday limits " monday" to the first row of each Monday, even when that day
                // has several events.
                cssClass += " monday";
                _prevMonday = evt.dateStart.Date;
            }
            
        // Check for absence
        if ((evt.Absence != null && evt.Absence.isSet) || (evt.tblEventType != null && (evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF || evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.GHOST_EVENT)))
            cssClass += " absence";

        // Attested wins over staff-time state. Otherwise " ownTimes" needs both desired times on
        // the first entry, and any other entry gives " hasStaff".
        if (evt.IsAttested)
            cssClass += " attested";
        else if (evt.HasStaffTime == true)
        {
            var insAndOuts = evt.tblStaffTime.FirstOrDefault();
            if (insAndOuts != null && insAndOuts.DateInDesired != null && insAndOuts.DateOutDesired != null)
                cssClass += " ownTimes";
            else
                cssClass += " hasStaff";
        }

        return cssClass;
    }

    /// <summary>
    /// Get CSS if weekend or swedish holiday
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public string GetRedDayCss(DateTime date)
    {
        // Returns a single class with precedence today, then holiday, then Sunday (DayOfWeek value
        // 0); Saturdays get no class.
        int dayWeek = (int)date.DayOfWeek;

        bool isHoliday = Holidays.ContainsValue(date);

        if (date.Date == DateTime.Today.Date)
            return " today";
        if (isHoliday)
            return " redDay";
        if (dayWeek == 0)
            return " sunday";

        return "";
    }

    /// <summary>
    /// Last Monday that received the " monday" class; it starts at DateTime.MinValue, which is not
    /// a Monday.
    /// </summary>
    DateTime _prevMonday = new DateTime();

    /// <summary>
    /// Built on first access to Holidays, from the years of the window as they stand at that time.
    /// </summary>
    Dictionary<string, DateTime> _holidays;

    /// <summary>
    /// Get list of holidays
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, DateTime> Holidays
    {
        get
        {
            if (_holidays == null)
            {
                // Copies the start year's holidays. When the window crosses New Year, the end
                // year's names get a " " + year suffix so they do not collide with the same names
                // from the start year.
                _holidays = new Dictionary<string, DateTime>(SwedishHolidays.GetHolidays(_dateStart.Year));
                if (_dateStart.Year != _dateEnd.Year)
                {
                    var newYearsList = SwedishHolidays.GetHolidays(_dateEnd.Year);
                    foreach (KeyValuePair<string, DateTime> n in newYearsList)
                    {
                        if (!_holidays.ContainsKey(n.Key + " " + _dateEnd.Year))
                            _holidays.Add(n.Key + " " + _dateEnd.Year, n.Value);
                    }
                }
            }
            return _holidays;
        }
    }

    /// <summary>
    /// Get schema name from sechemaId from list
    /// </summary>
    /// <param name="schemaId"></param>
    /// <returns></returns>
    public string GetSchemaNameByIdFromList(string schemaId)
    {
        // Returns an empty string when the id is not among the loaded schemas.
        var schemaName = SchemaList.FirstOrDefault(e => e.pkId == schemaId);
        if(schemaName != null)
            return schemaName.name;
        return "";
    }

    /// <summary>
    /// Builds the placeholder variant, which has no preselected schema.
    /// </summary>
    public string GenerateSchemaSelectBox()
    {
        return GenerateSchemaSelectBox(null);
    }

    public string GenerateSchemaSelectBox(tblEvent evt)
    {
        StringBuilder schemaSelectHtmlList = new StringBuilder();

        // Classification 10 makes this an edit box, with no placeholder and the event's own schema
        // preselected; otherwise a disabled "-1" option is shown as the selection.
        bool renderSelectBox = evt != null && evt.tblEventType != null &&
        evt.tblEventType.tblEventTypeClassification != null && evt.tblEventType.tblEventTypeClassification.pkId == 10 /* Atestera */;

        schemaSelectHtmlList.Append("<select class=\"selSchemaSelector tb\">");

        if (!renderSelectBox)
            schemaSelectHtmlList.Append("<option disabled selected value=\"-1\">-- Välj schema --</option>");

        foreach (var station in StationList)
        {
            // One optgroup per station, holding that station's schemas; station names and ids are
            // attribute-encoded and schema names HTML-encoded.
            schemaSelectHtmlList.Append("<optgroup label=\"" + HttpUtility.HtmlAttributeEncode(station.name) + "\">");

            //
            // Done to solve compilation issuse caused by new c# language :/
            // compiles to gibberish otherwise
            //
            string stationId = station.pkId;
            foreach (var schemaS in SchemaList.Where(s => s.FkStationId == stationId))
            {
                string selected = "";
                if (renderSelectBox && schemaS.pkId == evt.FkSchemaId)
                    selected = "selected";

                schemaSelectHtmlList.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(schemaS.pkId) + "\" " + selected + ">" + HttpUtility.HtmlEncode(schemaS.name) + "</option>");
            }
            schemaSelectHtmlList.Append("</optgroup>");
        }

        schemaSelectHtmlList.Append("</select>");
        return schemaSelectHtmlList.ToString();
    }

    /// <summary>
    /// Cached placeholder box, built once and returned for every event that has no schema.
    /// </summary>
    private string _schemaSelectList;
    public string SchemaSelectList
    {
        get
        {
            if (_schemaSelectList == null)
                _schemaSelectList = GenerateSchemaSelectBox();
            return _schemaSelectList;
        }
    }


    private List<tblSchema> _schemaList;
    public List<tblSchema> SchemaList
    {
        get
        {
            if (_schemaList == null)
                _schemaList = sm.GetSchemaAndStationFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(s => s.FkSchemaType == "1").ToList();
            return _schemaList;
        }
        set { _schemaList = value; }
    }

    private List<tblStation> _stationList;
    public List<tblStation> StationList
    {
        get
        {
            // Derived from SchemaList, so a station appears only if it has at least one listed
            // schema; Distinct uses tblStation's own equality.
            if (_stationList == null)
                if (SchemaList != null)
                    _stationList = SchemaList.Select(s => s.tblStation).Distinct().ToList();
                else
                    _stationList = new List<tblStation>();

            return _stationList;
        }
    }

    private List<tblStaffTime> _staffTimerList;
    public List<tblStaffTime> StaffTimerList
    {
        get
        {
            // Loads the current user's staff-time entries from the start date up to the day after
            // the end date, covering the whole last day.
            if (_staffTimerList == null)
                _staffTimerList = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetListFromUserIdByDate(IxbeDex.CurrentUser.User.pkId, _dateStart.Date, _dateEnd.Date.AddDays(1));
            return _staffTimerList;
        }
    }

    private List<tblEvent> _eventList;
    public  List<tblEvent> EventList
    {
        get
        {
            if (_eventList == null)
            {
                // Merges the database events with staff-time entries that have no event, then
                // caches the result for this control instance.
                _eventList = GenerateEventListFromEventListAndStaffTimerList(EventListFromDb, StaffTimerList);
                // Users at level 400 or below do not see events classified 4 or 14, the same
                // classifications GetEventRowClass marks as absence. Events without a type are
                // kept.
                if (IxbeDex.CurrentUser.User.UserLevel <= 400)
                    _eventList = _eventList.Where(e => e.tblEventType == null || (e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.GHOST_EVENT && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.TIME_OFF)).ToList();
            }
            return _eventList;
        }

        set { _eventList = value; }
    }

    private List<tblEvent> _eventListFromDb;
    public  List<tblEvent> EventListFromDb
    {
        get
        {
            // Queries one day before the window start through one day after its end, for the
            // current user.
            if (_eventListFromDb == null)
                _eventListFromDb = sm.GetEventFromDateIdAndUserId(_dateStart.Date.AddDays(-1), _dateEnd.Date.AddDays(1), IxbeDex.CurrentUser.User.pkId);
            return _eventListFromDb;
        }

        set { _eventListFromDb = value; }
    }

    public static string IsSickLeaveActive()
    {
        // Returns "show()" only when the company's sick-leave setting exists and is true; a
        // missing or null setting gives "hide()".
        var setting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.SickLeave);
        if (null != setting)
            if (null != setting.val_bool)
                if (setting.val_bool.Value)
                    return "show()";

        return "hide()";
    }

    public string CurrentUser()
    {
        // Id of the signed-in user.
        return IxbeDex.CurrentUser.User.pkId;
    }

    public int UserLevel()
    {
        // A user with no level reads as 0.
        return IxbeDex.CurrentUser.User.UserLevel.GetValueOrDefault();
    }

    public string UseFlex()
    {
        // The company's flex setting as the string "true" or "false", which GetEventFlexTime
        // compares against.
        return CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.UseFlexSaldo).ToString().ToLower();
    }

} 
