/*
 * Shows one user's events day by day for a requested range. Page_Load parses userId, start and
 * days, then binds the repeater to DateList. The public helpers then run per row, and several keep
 * state between calls, so they rely on rows arriving in date order. SetCurrentDate and
 * GetWeekNumber blank repeated dates and week labels, and GetEventRowClass marks only the first
 * row of each Monday. Events and holidays are loaded once and cached in private fields.
 */
#region NameSpace
using System;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using MELVALIN;
using System.Transactions;
using System.Data;
using System.Data.Common;
using System.Collections;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;
using Ixnerix.MessageSystem;
using Ixnerix.Common;
using System.Collections.Generic;
using ClosedXML;
using System.Linq;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web;
using System.Text.RegularExpressions;
#endregion

public partial class Ajax_V2_UserDetailedEventList : System.Web.UI.Page, IRequiresSessionState
{
    #region Controls
    protected Repeater repDates;
    #endregion

    #region Private Properties

    public string CurrentDateString = "";
    private SchemaManager sm = SchemaManager.Instance;
    public int daysToLoad = 6;

    public string test = "";
    /// <summary>
    /// Holds the date of the last Monday that got the monday class, so later events on that same
    /// Monday don't get it again.
    /// </summary>
    private DateTime prevMonday;

    // Page relevant settings
    private DateTime dateEnd = DateTime.Now.Date.AddDays(6);
    /// <summary>
    /// This default is overwritten by Page_Load; a failed TryParse leaves DateTime.MinValue here.
    /// </summary>
    public DateTime dateStart = DateTime.Now.Date;

    public string UserId = "";
    public string UserName = "";
    /// <summary>
    /// Week numbers already labelled, so GetWeekNumber prints each week only once.
    /// </summary>
    private List<string> renderdWeekItems = new List<string>();
    #endregion
    public DateTime CurrentDate;

    #region Public Methodes

    public IEnumerable<DateTime> DateList
    {
        get
        {

            // The loop starts a day early and steps before yielding, so it gives every date from
            // dateStart through dateEnd inclusive. For example, a Monday start with days=6 sets
            // dateEnd to Sunday and yields seven dates, Monday through Sunday.
            for (var dt = dateStart.AddDays(-1); dt < dateEnd; )
            {
                dt = dt.AddDays(1);
                yield return dt;
            }

        }
    }
    #endregion

    #region Page Events
    protected void Page_Load(object sender, System.EventArgs e)
    {

        string userId = Request.QueryString["userId"];
        string start = Request.QueryString["start"];
        string days = Request.QueryString["days"];

        // All three values must be valid, or nothing is bound. The && short-circuits, so a bad
        // start leaves daysToLoad at 6.
        if (DateTime.TryParse(start, out dateStart) && int.TryParse(days, out daysToLoad) && !string.IsNullOrEmpty(userId))
        {

            dateEnd = dateStart.AddDays(daysToLoad);
            UserId = userId;
            if (CurrUser != null) UserName = CurrUser.FullName;
            LoadData();
        }
    }
    #endregion

    #region Data logic
    private void LoadData()
    {

        repDates.DataSource = DateList;
        repDates.DataBind();
 

    }
    public string GetEventBreak(tblEvent evt)
    {
        string breakTime = "-";
        
        // Returns "HH:mm - HH:mm" only when both break ends are set, and otherwise the dash.
        if (evt.BreakStartDateTime.HasValue)
        {
            if (evt.BreakEndDateTime.HasValue)
            {
                breakTime = evt.BreakStartDateTime.Value.ToString("HH:mm")+" - " +  evt.BreakEndDateTime.Value.ToString("HH:mm");
            }    
        }
        return breakTime;
    }
    public string SetCurrentDate(DateTime theDate)
    {
        // Returns an empty string so it can be called inline. CurrentDateString holds the date
        // only on the first row of each new date and is blanked for later rows of the same date.
        if (CurrentDate != theDate)
        {
            CurrentDate = theDate;
            CurrentDateString = theDate.ToShortDateString();
        }
        else
        {
            CurrentDateString = "";
        }
        
        return "";
    }
    public string GetCurrentDay()
    {

        return CurrentDate.ToString("ddd");
    }

    public string GetWeekNumber()
    {
        string retVal = "";
        string weekNumber = GlobalFunctions.getISOWeek(CurrentDate).ToString();
        // Each week number is labelled once, on the first row where it appears, for example
        // "v.12"; later rows return empty.
        if (!renderdWeekItems.Contains(weekNumber))
        {
            renderdWeekItems.Add(weekNumber);
            retVal = "v."+ weekNumber;
        }
        return retVal;
    }

    public string GetSchemaId(tblEvent evt)
    {
        return evt.FkSchemaId;
    }
    public string GetStationAndSchema(tblEvent evt)
    {
        if (evt != null && evt.tblSchema != null)
        {
            tblSchema evSchema = evt.tblSchema;
            return evSchema.name;
        }
        return "";
    }
    public string GetEventName(tblEvent evt)
    {
        if (evt.tblEventType != null)
            return evt.tblEventType.Name;
        return "";
    }

    public bool ShowExtraInfoForEvent(tblEvent evt)
    {
        if (evt.tblEventType != null && ! string.IsNullOrEmpty(evt.tblEventType.Alias))
            return true;

        return false;
    }
    public string GetEventDescription(tblEvent evt)
    {
        string retVal = "";
        if (evt.tblEventType != null)
        {
            string alias = evt.tblEventType.Alias;
            if (!string.IsNullOrEmpty(alias))
            {
                // Decoding before encoding keeps already-encoded text from being encoded twice;
                // newlines then become line breaks.
                alias = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(alias));
                alias = alias.Replace("\n", "<br />");
                // Turns http, https and ftp addresses into anchors that open a new window. The
                // match runs on the encoded text, so an ampersand appears there as &amp;.
                retVal = Regex.Replace(alias, @"((http|https|ftp)\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(:[a-zA-Z0-9]*)?/?([a-zA-Z" + "\u200C\u200B" + @"0-9\-\._\?\,\'/\\\+&amp;%\$#\=~])*)", "<a href='$1' target='_blank'>$1</a>");
            }
        }

        return retVal;
    }

    public string GetSchemaStartTime(tblEvent evt)
    {
        // The time shown is the event's own work start, and only when its type defines a start
        // time.
        if (evt.tblEventType != null)
            if(evt.tblEventType.TimeStart.HasValue)
                return evt.WorkStartDateTime.ToString("HH:mm");
        
        return "";
    }

    public string GetSchemaEndTime(tblEvent evt)
    {
        if (evt.tblEventType != null)
            if (evt.tblEventType.TimeEnd.HasValue)
                return evt.WorkEndDateTime.ToString("HH:mm");

        return "";
    }

    public string GetEventRowClass(tblEvent evt)
    {
        string retVal = "";

        // Classes are appended with leading spaces, giving for example " today monday attested".
        retVal += GetRedDayCss(evt.dateStart.Date);

        if (evt.dateStart.DayOfWeek == DayOfWeek.Monday)
        {
            if (prevMonday != evt.dateStart.Date)
            {
                retVal += " monday";
                prevMonday = evt.dateStart.Date;
            }
        }


        if (evt.Absence != null && evt.Absence.isSet)
                retVal += " absence";

        // Attested takes precedence over the staff-time classes. For unattested events, ownTimes
        // needs both desired in and out times on the first staff-time row.
        if (evt.IsAttested)
            retVal += " attested";
        else
        {
            if (evt.HasStaffTime)
            {
                if (evt.tblStaffTime.FirstOrDefault().DateInDesired.HasValue && evt.tblStaffTime.FirstOrDefault().DateOutDesired.HasValue)
                    retVal += " ownTimes";
                else
                    retVal += " hasStaff";
            }    
        }
        return retVal;
    }

    public string GetRedDayCss(DateTime date)
    {
        int day = (int)date.DayOfWeek;
        bool isHoliday = false;
        
        if (Holidays.ContainsValue(date)){
            isHoliday = true;
        }

        // Only one class is returned, checked in priority order: today, then holiday, then Sunday
        // (DayOfWeek value 0).
        if (date.Date == DateTime.Today.Date)
            return " today";

        if (isHoliday)
            return " redDay";

        if (day == 0)
            return " sunday";    

        return "";
    }

    public List<tblEvent> GetEventsFromDate(DateTime date)
    {
        // Selects events that start on that calendar day, ordered by work start. A day with no
        // events gets one placeholder event holding only the date, so every date still yields a
        // row.
        var retVal = EventList.Where(e => e.dateStart >= date.Date && e.dateStart < (date.Date.AddDays(1))).OrderBy(l => l.WorkStartDateTime).ToList();
        if (retVal.Count == 0){
            retVal.Add(new tblEvent { dateStart = date });
        }
        return retVal;

    }
    #endregion

    #region properties
    public tblUsers CurrUser
    {
        get
        {
            if (_CurrUser == null)
            {
                UserManger um = new UserManger();
                _CurrUser = um.RetriveUser(UserId, true);
            }
            return _CurrUser;
        }
        set { _CurrUser = value; }
    }
    #endregion
    public List<tblEvent> EventList
    {
        get 
        {
            List<tblEvent> forbiden = new List<tblEvent>();

            // Events are fetched once, with one day of margin on each side of the range.
            if (_EventList == null)
                _EventList =  sm.GetEventFromDateIdAndUserId(dateStart.Date.AddDays(-1), dateEnd.Date.AddDays(1), UserId);
            
            // Each read drops events whose absence minutes equal the type's time unit, and also
            // ghost-classified events. They are collected first because a list can't be changed
            // while it is being enumerated.
            foreach (tblEvent evt in _EventList)
            {
                if (evt.Absence.minutes == evt.tblEventType.TimeUnit)
                    forbiden.Add(evt);
                else if(evt.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.GHOST_EVENT)
                    forbiden.Add(evt);
            }

            foreach (tblEvent f in forbiden)
            {
                _EventList.Remove(f);

            }

            return _EventList; 
        }
        set { _EventList = value; }
    }
    public Dictionary<string, DateTime> Holidays
    {
        get 
        { 
            if (_Holidays == null)
            {
                // The start year's holidays are copied into a new dictionary, so the second year's
                // entries are added to that copy.
                _Holidays = new Dictionary<string, DateTime>(SwedishHolidays.GetHolidays(dateStart.Year));

                if (dateStart.Year != dateEnd.Year)
                {
                    Dictionary<string, DateTime> nextYearHolidays = SwedishHolidays.GetHolidays(dateEnd.Year);
                    foreach (var kvp in nextYearHolidays)
                    {
                        // When the range crosses a year boundary, the later year's entries are
                        // added with the year appended to the key. This keeps names already
                        // present from the first year from colliding.
                        if (!_Holidays.ContainsKey(kvp.Key + " " + dateEnd.Year.ToString()))
                            _Holidays.Add(kvp.Key+" "+dateEnd.Year.ToString(), kvp.Value);
                    }
                }
            }
            return _Holidays;
        }
    }

    private tblUsers _CurrUser;
    private List<tblEvent> _EventList;
    private Dictionary<string, DateTime> _Holidays;
}
