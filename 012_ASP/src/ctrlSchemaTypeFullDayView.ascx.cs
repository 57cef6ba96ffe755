/*
 * Shows a seven-day schedule for the selected schema, one repeater row per station unit. Page_Load
 * copies the selected date into CurrentDate, builds DayList, and loads events from one day before
 * to seven days after that date, along with the company's users. It binds the repeater to the
 * schema's station units only when there are events. For each unit, SetCurrStationUnitId must run
 * first, because GetInnerEventList looks the unit up by that id to get its time window. GetUser
 * and GetEventName then read one event by currentEventIndex from that day's filtered list, and
 * SetCurrEventIndex and GetBGColor step through and shade the rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_schema_ctrlSchemaTypeFullDayView : System.Web.UI.UserControl
{
    /// <summary>
    /// The schema manager is the shared instance, while the user manager is created new for each
    /// control instance.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;
    UserManger um = new UserManger();

    /// <summary>
    /// Stays null when there is no schema id or no events, so the repeater binds to nothing and
    /// ListEvents returns null.
    /// </summary>
    private List<tblStationUnitMapping> stationUnits = null;
    private List<tblEvent> eventList = null;
	private List<tblUsers> userList = null;
    /// <summary>
    /// Holds the result of the latest GetInnerEventList call; ListEvents reads this field directly
    /// after each call.
    /// </summary>
    private List<tblEvent> innerEventsList = null;
    /// <summary>
    /// Index of the event being shown within the current unit's list for a day; it is reset to 0 by
    /// SetCurrStationUnitId and advanced by SetCurrEventIndex.
    /// </summary>
    private int currentEventIndex;
    /// <summary>
    /// Has to be set before GetInnerEventList runs, since that method looks up the unit's time
    /// window by this id.
    /// </summary>
    private int CurrentStationUnitId;
    private DateTime _CurrentDate;

    public DateTime StartDate { get; set; }    

    protected void Page_Load(object sender, EventArgs e)
    {
        // Set first because LoadDays and the event query both read CurrentDate; the setter also
        // stores the value in ViewState.
        CurrentDate = CurrentState.SelectedDate;

        LoadDays();
        if (!string.IsNullOrEmpty(CurrentState.CurrentSchema.pkId))
        {
            // The query covers one day before to seven days after the date, and GetInnerEventList
            // later narrows this to the seven days starting at the date. For example, a Monday
            // date loads Sunday to the following Monday but shows Monday through Sunday.
            eventList = sm.GetEventFromDateIdAndSchema(CurrentDate.AddDays(-1), CurrentDate.AddDays(7), CurrentState.CurrentSchema.pkId);
            userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            if (eventList != null && eventList.Count > 0)
            {
                stationUnits = sm.ListAllStationUnitsBySchemaId(CurrentState.CurrentSchema.pkId);
            }
        }
        repStationUnit.DataSource = stationUnits;
        repStationUnit.DataBind();
    }

    private List<tblEvent> GetInnerEventList(DayOfWeek currDay)
    {
        List<tblEvent> innerCurEventList = null;
        // If no unit has this id, Find returns null and reading DateStart throws; GetUser and
        // GetEventName catch this and return an empty string.
        tblStationUnitMapping currObj = stationUnits.Find(s => s.pkId == CurrentStationUnitId);

        // The unit's DateStart and DateEnd are times of day that set which event types belong to
        // this unit.
        TimeSpan timeStart = currObj.DateStart;
        TimeSpan timeEnd = currObj.DateEnd;

        // Matches on weekday, limited to the seven displayed days starting at the selected date.
        innerCurEventList = eventList.Where(e => e.dateStart.DayOfWeek == currDay && e.dateStart.Date >= CurrentDate.Date && e.dateStart.Date < CurrentDate.Date.AddDays(7)).OrderBy(es => es.tblEventType.TimeStart).ToList();

        // A new list for every call, so callers see only this call's matches, and an empty list
        // rather than null when nothing matches.
        innerEventsList = new List<tblEvent>();

        if (innerCurEventList != null && innerCurEventList.Count > 0)
        {
            // When start equals end the unit has no window, so the whole weekday list is returned
            // unfiltered.
            if (timeStart != timeEnd)
            {
                // Example for a 06:00–14:00 window: a 13:00–15:00 event type is kept by the second
                // test, and a 14:00–22:00 one fails both tests.
                if (timeStart < timeEnd)
                {
                    foreach (tblEvent e in innerCurEventList)
                    {
                        // Start times exactly equal to the window start are matched by the
                        // first test.
                        if (
                            (e.tblEventType.TimeStart >= timeStart && e.tblEventType.TimeStart < timeEnd) ||	// velzens starttid ligger innanför intervallet
                            (e.tblEventType.TimeStart < timeEnd && e.tblEventType.TimeEnd > timeEnd)		// velzens starttid ligger före yttre gräns men velzens sluttid ligger efter intervallets sluttid
                            )
                        {
                            innerEventsList.Add(e);
                        }
                    }
                }
                else
                {
                    // The "0#" format pads to two digits, so 22:05 becomes the string "2205" and
                    // then the integer 2205, which allows HHmm times to be compared as numbers.
                    string strTimeStart = timeStart.Hours.ToString("0#") + timeStart.Minutes.ToString("0#");
                    string strTimeEnd = timeEnd.Hours.ToString("0#") + timeEnd.Minutes.ToString("0#");
                    int intStartTime = int.Parse(strTimeStart);
                    // The window covers from the start to midnight and from midnight to the end.
                    int intEndTime = int.Parse(strTimeEnd);

                    foreach (tblEvent e in innerCurEventList)
                    {
                        // The event type's times get the same conversion; int.Parse drops a
                        // leading zero, so 06:05 becomes 605.
                        string strStartTime = e.tblEventType.TimeStart.Value.Hours.ToString("0#") + e.tblEventType.TimeStart.Value.Minutes.ToString("0#");
                        string strEndTime = e.tblEventType.TimeEnd.Value.Hours.ToString("0#") + e.tblEventType.TimeEnd.Value.Minutes.ToString("0#");
                        int intCurrTimeStart = int.Parse(strStartTime);
                        int intCurrTimeEnd = int.Parse(strEndTime);
                        // Example with window 22:00–06:00 (2200 and 600): an event from 23:00 to
                        // 07:00 is kept because its start of 2300 is at least 2200.
                        if (
                            (intCurrTimeStart >= intStartTime || intCurrTimeStart < intEndTime) ||
                            (intCurrTimeEnd > intStartTime || intCurrTimeEnd < intEndTime))
                        {
                            innerEventsList.Add(e);
                        }
                    }
                }
            }
            else
            {
                innerEventsList = innerCurEventList;
            }
        }
        return innerEventsList;
    }

    /// <summary>
    /// Returns the longest of the seven weekday lists for the current unit, or null when
    /// stationUnits is null or every day is empty. Because the comparison is strict, ties keep the
    /// earlier day: for counts 2, 3, 3 the first list of 3 wins.
    /// </summary>
    public List<tblEvent> ListEvents()
    {
        int currCount = 0;
        List<tblEvent> inner = null;
        List<tblEvent> result = null;

        // Checks day indexes 0 to 6, Sunday to Saturday as GetDayOfWeekFromDayIndex maps them.
        for (int i = 0; i < 7; i++)
        {
            DayOfWeek currDay = Ixnerix.Common.Util.GetDayOfWeekFromDayIndex(i);
            if (stationUnits != null)
            {
                inner = GetInnerEventList(currDay);

                if (inner.Count > currCount)
                {
                    // innerEventsList is the same list object GetInnerEventList just returned as
                    // inner.
                    result = innerEventsList;
                    currCount = inner.Count;
                }
            }
        }

        return result;
    }

    public string GetUnitName(int stationUnitMappingId)
    {
        string str = "";
        try
        {
            if (stationUnits != null && stationUnits.Count > 0)
            {
                // An id that is not found makes Find return null, and the exception is caught so
                // an empty name is returned.
                str = stationUnits.Find(u => u.pkId == stationUnitMappingId).tblUnit.name;
            }
            return str;
        }
        catch
        {
            return "";
        }
    }

    public ArrayList DayList { get; set; }

    private void LoadDays()
    {
        // Seven yyyy-MM-dd strings, from CurrentDate through six days later.
        DayList = new ArrayList();

        for (int day = 0; day < 7; day++)
        {
            DayList.Add(CurrentDate.AddDays(day).ToString("yyyy-MM-dd"));
        }
    }

    /// <summary>
    /// Returns an empty string so it can be placed in output while only moving the event index
    /// forward.
    /// </summary>
    public string SetCurrEventIndex()
    {
        currentEventIndex++;
        return "";
    }

    public string GetBGColor()
    {
        // Even indexes get the first colour and odd ones the second, so rows alternate as
        // SetCurrEventIndex advances.
        if (currentEventIndex % 2 == 0)
        {
            return "#f5f4f4";
        }
        else
        {
            return "#f9d6ba";
        }
    }

    public string GetUser(object date)
    {
        try
        {
            string str = "";
            // Only the weekday of the parsed date is used; GetInnerEventList's seven-day limit
            // then picks the matching date.
            DateTime d = DateTime.Parse(date.ToString());

            List<tblEvent> evList = GetInnerEventList(d.DayOfWeek);
            string eventUserId = null;

            if (evList != null && evList.Count > 0 && evList.Count > currentEventIndex)
            {
                eventUserId = evList[currentEventIndex].FkUserId;
				// When the event's user is the one returned by CurrentRequestJobbUser, the fixed
				// label "Extra" is shown instead of a name.
				if(IxbeDex.CurrentCompany.CurrentRequestJobbUser() != eventUserId)
				{
					// Builds the first name plus the first letter of the last name; a user not
					// found or an empty last name throws, and the catch returns an empty string.
					str = userList.Find(u => u.pkId == eventUserId).FirstName + " " + userList.Find(u => u.pkId == eventUserId).LastName.Substring(0, 1);
				}
				else
				{
					str = "Extra";
				}
            }

            return str;
        }
        catch
        {
            return "";
        }
    }

    public string GetEventName(object date)
    {
        try
        {
            string str = "";
            DateTime d = DateTime.Parse(date.ToString());
            List<tblEvent> evList = GetInnerEventList(d.DayOfWeek);

            if (evList != null && evList.Count > 0 && evList.Count > currentEventIndex)
            {
                str = evList[currentEventIndex].tblEventType.DisplayDate;
            }
            return str.Trim();
        }
        catch
        {
            return "";
        }
    }

    public string SetCurrStationUnitId(int pkId)
    {
        // Resets the index so each unit's rows start at its first event.
        this.currentEventIndex = 0;
        this.CurrentStationUnitId = pkId;
        return "";
    }

    public string GetPrevWeek()
    {
        DateTime dt;
        DateTime.TryParse(CurrentState.SelectedWeek, out dt);

        if (DateTime.TryParse(CurrentState.SelectedWeek, out dt))
        {
            // Links back seven days from SelectedWeek through the d query parameter, formatted as
            // yyyy-MM-dd.
            return string.Format("<a href='?d={0}' class='prev'>Föregående vecka</a>", dt.AddDays(-7).ToString("yyyy-MM-dd"));
        }

        return "";
    }

    public string GetSchemaWeek()
    {
        DateTime dt;
        DateTime.TryParse(CurrentState.SelectedWeek, out dt);
        // If SelectedWeek does not parse, TryParse leaves dt as DateTime.MinValue and the week
        // number is computed for that date.
        string weekNo = GlobalFunctions.getISOWeek(dt);
        return string.Format("Vecka {0}", weekNo);
    }

    public string GetNextWeek()
    {
        DateTime dt;
        if (DateTime.TryParse(CurrentState.SelectedWeek, out dt))
        {
            return string.Format("<a href='?d={0}' class='next'>Kommande vecka</a>", dt.AddDays(7).ToString("yyyy-MM-dd"));
        }

        return "";
    }

    public string SchemaName
    {
        get { return CurrentState.CurrentSchema.name; }
    }

    public DateTime CurrentDate
    {
        get
        {
            // Year 1 marks an unset DateTime field; the value then comes from ViewState from an
            // earlier request, otherwise from the current time, and it is cached in the field.
            if (this._CurrentDate.Year == 1)
            {
                if (this.ViewState["currentDate"] != null) this._CurrentDate = (DateTime)this.ViewState["currentDate"];
                else this._CurrentDate = DateTime.Now;
            }
            return _CurrentDate;
        }
        set
        {
            _CurrentDate = value;
            this.ViewState["currentDate"] = value;
        }
    } 
}
