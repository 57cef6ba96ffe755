/*
 * Builds, for each user with events in a date range, a list of rest periods and rest warnings,
 * then binds that list to a repeater. Page_Load calls GenerateUserEventList. Enumerating it first
 * loads EventList through GetEventsFromDate, which also sets the dateStart and dateEnd fields that
 * each UserEvents then receives. Each UserEvents runs GenerateCheckListFromEvents on its own
 * events and splits the result into rest entries and warning entries. The ids of warned events are
 * collected once and serialized to JSON in warnedEventsString.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using MELVALIN;
public partial class Ajax_schema_workLaw : System.Web.UI.Page
{
    SchemaManager sm = SchemaManager.Instance;
    UserManger um = new UserManger();
    DateTime dateStart = DateTime.Today;
    DateTime dateEnd = DateTime.Today;
    string startdate = DateTime.Now.Date.ToShortDateString();
    int days = 6;
    public List<string> warnedEvents = new List<string>();
    public string warnedEventsString = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!GlobalFunctions.AjaxCheckIsAutheniticated()) return;
        // When the value is absent or not numeric, TryParse sets days to 0 and not to its default
        // of 6. GetEventsFromDate then keeps dateStart at today and sets dateEnd to the same day.
        int.TryParse(Request.QueryString["days"], out days);
        List<UserEvents> _UserWarnings = GenerateUserEventList();

        // Flattens the warnings of every user into one list of event ids. Distinct drops an id
        // that is reported more than once.
        warnedEvents = _UserWarnings.SelectMany(k => k.warnings.SelectMany(f => f.warnedEvents)).Distinct().ToList();        
        if (warnedEvents != null)
            warnedEventsString = MELVALIN.Serialize.JSON.SerializeJson(warnedEvents);

        repResult.DataSource = _UserWarnings;
        repResult.DataBind();
    }

    public List<UserEvents> GenerateUserEventList()
    {
        List<UserEvents> uList = new List<UserEvents>();

        // Maps each event of the current schema to its company user and drops users not found or
        // with UserLevel 1 or less. FirstOrDefault returns the same UserList entry for every event
        // of one user, so Distinct leaves one entry per user. The query runs lazily at the
        // foreach.
        var users = userFromEventData
            .Select(u => UserList.FirstOrDefault(x => x.pkId == u.FkUserId))
            .Where(x => x != null && x.UserLevel > 1)
            .Distinct();

        foreach (var user in users)
        {
            var temp = EventList.Where(e => e.FkUserId == user.pkId).ToList();

            if (temp != null)
                uList.Add(new UserEvents(temp, user, dateStart, dateEnd));
        }

        return uList;
    }

    /// <summary>
    /// Returns an HTML label with the number of checks, or "-" when the list is null or empty.
    /// </summary>
    public string GetLabelForWorkStatus(List<WorkLawCheck> list)
    {
        if (list != null && list.Any())
            return "<span class='sprite sprite-bullet_arrow_down L'></span><b>" + list.Count() + "</b> stycken";
        else
            return "-";
    }

    /// <summary>
    /// Walks each day from StartDate through EndDate and records gaps of at least 11 hours before
    /// an event as rest. A day with events but no such gap gets one warning entry that lists that
    /// day's event ids. Events must be ordered by start, as GetEventsFromDate returns them, because
    /// lastEndDatetime carries the previous end across days.
    /// </summary>
    public static List<WorkLawCheck> GenerateCheckListFromEvents(List<tblEvent> events, DateTime StartDate, DateTime EndDate)
    {
        List<WorkLawCheck> checkList = new List<WorkLawCheck>();
        if (events != null)
        {
            bool _hasRest = false;
            // The first event is measured from midnight one day before StartDate. For example, an
            // event at 07:00 on StartDate gives a 31 hour gap and counts as rest.
            DateTime lastEndDatetime = StartDate.AddDays(-1);
            for (DateTime start = StartDate; start <= EndDate; start = start.AddDays(1))
            {
                var filterList = events.Where(e => e.dateStart.Date == start.Date).ToList();              

                // A day without events is recorded as a full rest day, from midnight to the next
                // midnight.
                if (filterList.Count() < 1)
                {
                    if (checkList.Where(w => w.date == start).Count() < 1)
                    {
                        checkList.Add(new WorkLawCheck()
                        {
                            date = start.Date,
                            Start = start.Date,
                            End = start.AddDays(1).Date,
                            hasRest = true
                        });
                        _hasRest = true;
                    }
                }
                else
                {
                    foreach (var item in filterList)
                    {
                        // Example: if the previous work ended at 22:00 and this event starts at
                        // 07:00, the gap is 9 hours and no rest entry is made. An end at 18:00
                        // gives 13 hours and a rest entry from 18:00 to 07:00.
                        TimeSpan t = item.WorkStartDateTime - lastEndDatetime;
                        double diff = t.TotalHours;
                        if (diff >= 11)
                        {
                            checkList.Add(new WorkLawCheck()
                            {
                                date = item.dateStart.Date,
                                Start = lastEndDatetime,
                                End = item.WorkStartDateTime,
                                hasRest = true
                            });
                            _hasRest = true;
                        }
                        lastEndDatetime = item.WorkEndDateTimeExclAbsenceAndBreak;
                    }

                    //Generera varning
                    if (!_hasRest)
                        checkList.Add(new WorkLawCheck()
                        {
                            date = start,
                            Start = start,
                            End = start,
                            hasRest = false,
                            warnedEvents = filterList.Select(e => e.pkId).ToList()
                        });
                }
                // Reset, so that each day is judged only on its own gaps.
                _hasRest = false;
            }
        }
        return checkList;
    }

    /// <summary>
    /// Returns the events sorted by start, or null if startdate fails to parse. It also sets
    /// dateStart and dateEnd. With the AllSchema cookie set to "1" it loads the company's type 1
    /// schema events for the exact range; otherwise it loads the current schema with one extra day
    /// on each side.
    /// </summary>
    public List<tblEvent> GetEventsFromDate()
    {
        HttpCookie rCookie = HttpContext.Current.Request.Cookies["SchemaSetup"];
        bool _showAllSchema = false;
        
        tblSchema currentSchema = CurrentState.CurrentSchema;

        //show all schemas for this company
        if (rCookie != null && rCookie.Value != null)
        {
            string cookieValue = rCookie["AllSchema"];
            if (!String.IsNullOrEmpty(cookieValue) && cookieValue == "1")
                _showAllSchema = true;
        }

        //Set 1st and last day for the current week
        if (DateTime.TryParse(startdate, out dateStart))
        {
            var _FirstDayInWeek = GlobalFunctions.GetMondayFromDate(dateStart);
            if (days != 0) dateStart = _FirstDayInWeek;
            // Example: from a Wednesday with days 6, the range runs from Monday through the
            // following Sunday.
            dateEnd = dateStart.AddDays(days);

            List<tblEvent> elist = new List<tblEvent>();

            if (_showAllSchema)
                elist = sm.GetEventsFromDateIdAndCompanyAndSchemaType(dateStart, dateEnd, IxbeDex.CurrentCompany.GetCompany().pkId, 1).ToList();
            else
                elist = sm.GetEventFromDateIdAndSchema(dateStart.AddDays(-1), dateEnd.AddDays(1), currentSchema.pkId).ToList();

            if (elist != null)
                return elist.OrderBy(e => e.dateStart).ToList();
            else
                return null;

        }
        return null;
    }

    private List<tblEvent> _userFromEventData;
    /// <summary>
    /// Computed once: the current schema's events, plus a placeholder event carrying only the user
    /// for each selected user who has no such event.
    /// </summary>
    public List<tblEvent> userFromEventData
    {
        get
        {
            if (_userFromEventData == null)
            {
                _userFromEventData = EventList.Where(e => e.FkSchemaId == CurrentState.CurrentSchema.pkId).ToList();

                //Add the user that pop's up since it must be in the list of users that are to be presented
                foreach (string userId in CurrentState.SelectedUsers)
                    if (_userFromEventData.Count(x => x.FkUserId == userId) == 0)
                        userFromEventData.Add(new tblEvent() { tblUsers = new tblUsers() { pkId = userId } });
            }
            return _userFromEventData;
        }
    }

    private List<tblEvent> _EventList;
    /// <summary>
    /// Cached per page instance. A null result becomes an empty list, so callers can always
    /// enumerate it.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (_EventList == null)
            {
                _EventList = GetEventsFromDate();
                if (_EventList == null)
                    _EventList = new List<tblEvent>();
            }
            return _EventList;
        }
        set { _EventList = value; }
    }

    private List<tblUsers> _UserList;
    public List<tblUsers> UserList
    {
        get
        {
            if (_UserList == null)
            {
                _UserList = um.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
                if (_UserList == null)
                    _UserList = new List<tblUsers>();
            }
            return _UserList;
        }
        set { _UserList = value; }
    }

    private List<tblSchemaOwnerMapping> _OwnerList;
    public List<tblSchemaOwnerMapping> OwnerList
    {
        get
        {
            if (_OwnerList == null)
            {
                _OwnerList = sm.GetOwnersFromSchemaId(CurrentState.CurrentSchema.pkId);
                if (_OwnerList == null)
                    _OwnerList = new List<tblSchemaOwnerMapping>();
            }
            return _OwnerList;
        }
        set { _OwnerList = value; }
    }

    /// <summary>
    /// checks is computed on first read and then kept. confirmed and warnings filter and sort it by
    /// date again on every read.
    /// </summary>
    public class UserEvents
    {
        public UserEvents(List<tblEvent> eventList, tblUsers usr, DateTime startDate, DateTime endDate)
        {
            events = eventList;
            user = usr;
            StartDate = startDate;
            EndDate = endDate;
        }

        public tblUsers user { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public List<tblEvent> events { get; set; }

        private List<WorkLawCheck> _checks;
        public List<WorkLawCheck> checks
        {
            get
            {
                if (_checks == null)
                    _checks = Ajax_schema_workLaw.GenerateCheckListFromEvents(this.events, this.StartDate, this.EndDate);
                return _checks;
            }
        }

        public List<WorkLawCheck> confirmed { get { return checks.Where(e => e.hasRest).OrderBy(f => f.date).ToList(); } }
        public List<WorkLawCheck> warnings { get { return checks.Where(e => !e.hasRest).OrderBy(f => f.date).ToList(); } }
    }

    public class WorkLawCheck
    {
        public DateTime date { get; set; }
        public string DateString { get { return date.ToShortDateString(); } }
        public string StartTime { get { return Start.ToString("HH:mm"); } }
        /// <summary>
        /// StartTime shows only hours and minutes, but this returns the full date and time text.
        /// </summary>
        public string EndTime { get { return End.ToString(); } }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool hasRest { get; set; }

        /// <summary>
        /// Set only on warning entries; rest entries leave it null.
        /// </summary>
        public List<string> warnedEvents { get; set; }
    }
}
