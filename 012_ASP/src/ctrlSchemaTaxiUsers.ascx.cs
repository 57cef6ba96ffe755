/*
 * User control showing one month of a taxi schema per user. OnInit sets schema type 2 on its child
 * controls and stores the Monday of the selected date as the current week. Page_Load takes the
 * month from the "d" query value or stored state, sets StartDate and EndDate to its first and last
 * day, and loads events and users. EventList and UserList are fetched once per request and kept in
 * fields. CurrentDate persists in ViewState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;

public partial class ctrl_taxi_ctrlSchemaTaxiUsers : System.Web.UI.UserControl
{
    public string SelectedMonth { get; set; }
    public DateTime StartDate;
    public DateTime EndDate;
    public tblEvent currentEvent;
    public tblEventType currentEventType;

    public string today;
    public string selectedWeek;

    private DateTime _selectedCalendarDate;

    /// <summary>
    /// Recomputed on every read from "d", falling back to today. A value that does not parse gives
    /// DateTime.MinValue, because TryParse overwrites the field. The setter's value is lost on the
    /// next read.
    /// </summary>
    private DateTime selectedCalendarDate
    {

        get
        {
            _selectedCalendarDate = DateTime.Today;

            if (Request.QueryString["d"] != null && Request.QueryString["d"] != "")
            {
                DateTime.TryParse(Request.QueryString["d"], out _selectedCalendarDate);
            }
            return _selectedCalendarDate;
        }
        set { _selectedCalendarDate = value; }
    }
    public DateTime GetSelectedDate()
    {
        return selectedCalendarDate;
    }

    private Ixnerix.BusinessLogic.SchemaManager sm = Ixnerix.BusinessLogic.SchemaManager.Instance;
    private Ixnerix.BusinessLogic.ObjectManager om = new Ixnerix.BusinessLogic.ObjectManager();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A "d" value overrides the stored month with that date's short date string.
        if (Request.QueryString["d"] != null)
            CurrentState.SelectedMonth = GetSelectedDate().ToShortDateString();
        SelectedMonth = CurrentState.SelectedMonth;

        DateTime currentDate = CurrentState.SelectedDateByMonth;
        
        // Day 1 plus one month minus one day is the month's last day, for example day 30 in a
        // 30-day month.
        StartDate = new DateTime(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month, 1);        
        EndDate = StartDate.AddMonths(1).AddDays(-1);

        SetDate(StartDate);

        // Must follow the StartDate and EndDate setup, because the first EventList read uses them
        // and caches the result.
        LoadUsersAndEvents();
        
    }

    protected override void OnInit(EventArgs e)
    {
        ctrlTaxiSchemaPicker1.SchemaType = "2";
        ctrlSchemaUser1.CurrentSchemaType = 2;
        // Runs in OnInit, before Page_Load, so the stored week is set before any load logic reads
        // state.
        selectedWeek = GlobalFunctions.GetMondayFromDate(GetSelectedDate()).ToString("yyyy-MM-dd");
        CurrentState.SelectedWeek = selectedWeek;
        today = DateTime.Now.ToShortDateString();

        base.OnInit(e);
    }
    private List<tblEvent> _eventList = null;
    private List<tblUsers> _usrList = null;

    /// <summary>
    /// Reading both properties forces the events and users to load and be cached now.
    /// </summary>
    private void LoadUsersAndEvents()
    {

        List<tblEvent> EL = EventList;
        List<tblUsers> EU = UserList;
    }


    public List<Ixnerix.DataAccessLayer.tblEvent> GetEventsForUser(tblUsers user)
    {
        // Matches users by pkId rather than by reference, so an event mapped to the user is found
        // even through another tblUsers instance.
        return (from e in EventList
                where e.tblEventUserMapping.Any(m => m.tblUsers.pkId == user.pkId)
                select e).ToList();
    }

    public List<Ixnerix.DataAccessLayer.tblEvent> EventList
    {
        get
        {
            // Filled on first access only, so later changes to StartDate, EndDate or CurrentSchema
            // do not reload it.
            if (_eventList == null)
            {
                _eventList = new List<Ixnerix.DataAccessLayer.tblEvent>();
                // Sorted by the event type's start time of day.
                _eventList = sm.GetObjectEventsAndFullInfoFromDateAndSchemaId(StartDate, EndDate, CurrentSchema.pkId).OrderBy(ce => ce.tblEventType.TimeStart).ToList();
            }

            return _eventList;
        }
    }
    public List<tblUsers> UserList
    {
        get
        {
            if (_usrList == null)
            {
                _usrList = new List<tblUsers>();
                List<tblEventUserMapping> EUmList = new List<tblEventUserMapping>();
                foreach (tblEvent e in EventList)
                {
                    if (e.tblEventUserMapping.Count > 0)
                    {
                        EUmList.AddRange(e.tblEventUserMapping);
                    }
                }

                // Distinct uses tblUsers' default equality to drop repeats gathered from several
                // events.
                _usrList = (from e in EUmList
                            select e.tblUsers).Distinct().ToList();
            }

            return _usrList;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    public DateTime _CurrentMonth = new DateTime();
    public DateTime CurrentMonth
    {
        get
        {
            
            // The default DateTime serves as the "not set" marker, so the month is taken from
            // state on first read.
            if (_CurrentMonth == new DateTime())
                _CurrentMonth = new DateTime(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month, 1);

            return _CurrentMonth; 
        }
        set
        {
            _CurrentMonth = value;
        }
    }
    private tblSchema _CurrentSchema = null;
    public tblSchema CurrentSchema
    {
        get
        {
            // Loaded lazily from CurrentState and kept for the rest of the request.
            if (_CurrentSchema == null)
                _CurrentSchema = CurrentState.CurrentTaxiSchema;
            return _CurrentSchema;
        }
        set { _CurrentSchema = value; }
    }
    public void SetDate(DateTime date)
    {
        CurrentDate = date;
    }
    public void SetDate(string date)
    {

        // An empty string gives this week's Monday. A string that does not parse gives
        // DateTime.MinValue, since TryParse overwrites newDate.
        DateTime newDate = DateTime.Now;
        if (!String.IsNullOrEmpty(date))
            DateTime.TryParse(date, out newDate);
        else
            newDate = GlobalFunctions.GetMondayFromDate(DateTime.Now);

        CurrentDate = newDate;
    }

    private DateTime _CurrentDate = new DateTime();
    public DateTime CurrentDate
    {
        get
        {
            // Year 1 means unset. The value is then restored from ViewState after a postback, or
            // else set to the current time.
            if (_CurrentDate.Year == 1)
            {
                if (ViewState["currentDate"] != null)
                    _CurrentDate = (DateTime)ViewState["currentDate"];
                else
                    _CurrentDate = DateTime.Now;
            }
            return _CurrentDate;
        }
        set
        {
            _CurrentDate = value;
            // Stored in ViewState, so the date survives postbacks.
            ViewState["currentDate"] = value;
        }
    }
}
