/*
 * Builds a user's schedule from StartDate to EndDate. On each load it first generates repeating
 * events from every company schema week by week, then binds the user's events, sorted by start, to
 * a repeater that draws one positioned bar per event. The public Get methods format rows during
 * that binding, and the date-header methods share renderdItems so each date prints once.
 * StartDate, EndDate, CurrentUser and both flags must be set before Load; unset dates default to
 * today and today plus 60 days.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;

public class ctrl_user_ctrlUserSchema : System.Web.UI.UserControl
{
    protected Repeater repEvents;
    protected HtmlGenericControl divLblNoData;

    #region local variables
    /// <summary>
    /// Keys already emitted in this render. Both string overloads share this list, so a key passed
    /// to one comes back empty from the other.
    /// </summary>
    private List<string> renderdItems = new List<string>();

    /// <summary>
    /// Filled in Page_Load before binding. GetStationAndSchemaName and GetSchemaName look schemas
    /// up here.
    /// </summary>
    public List<tblSchema> allSchemas;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        SchemaManager manager = SchemaManager.Instance;
        #region dataCollection

        allSchemas = manager.GetSchemaAndStationFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);

        #endregion

        #region RolloutSchema
        Int32 startWeek = Convert.ToInt32(GlobalFunctions.getISOWeek(StartDate.AddDays(-1)));

        // Rollout starts at midnight on the Monday of the week holding the day before StartDate.
        // For a StartDate of Wednesday the 10th, the day before is Tuesday the 9th, so the rollout
        // begins on Monday the 8th.
        DateTime dtOfMonday = GlobalFunctions.GetMondayFromDate(StartDate.AddDays(-1));
        DateTime dateOfMonday = DateTime.Parse((dtOfMonday).ToString("yyyy-MM-dd"));
        DateTime dtmStart = dateOfMonday.Date;
        DateTime firstDateInWeek = dtmStart;

        Int32 week = Convert.ToInt32(GlobalFunctions.getISOWeek(dtmStart));


        Int32 tmpStartWeek = startWeek;
        if (RollOutSchema)
        {
            foreach (var item in allSchemas)
            {
                // Both counters are reset for each schema, so every schema is rolled out over the
                // same weeks.
                startWeek = tmpStartWeek;
                dtmStart = firstDateInWeek;
                // The do-while gives each schema at least one week even when EndDate is not after
                // the first Monday. With the default 60-day range it runs nine or ten weeks per
                // schema.
                do
                {
                    manager.CreateRepeatingEvents(startWeek, item, dtmStart, IxbeDex.CurrentUser.CompanyId);
                    startWeek = startWeek + 1;
                    dtmStart = dtmStart.AddDays(7);
                } while (dtmStart < EndDate);
            }
        }
        #endregion

        #region Event

        List<tblEvent> allEvents = new List<tblEvent>();
        if (ShowRegularEvents)
            allEvents = SchemaManager.Instance.GetEventFromDateIdAndUserId(StartDate.AddDays(-2), EndDate, CurrentUser).ToList();

        // Mapped events are always added, and both queries use the window from two days before
        // StartDate to EndDate.
        var userMappingEvents = SchemaManager.Instance.GetEventFromDateIdAndFkUserMappingId(StartDate.AddDays(-2), EndDate, CurrentUser).ToList();
        allEvents.AddRange(userMappingEvents);

        // The sort by start lets the date-header methods print each date once, at its first event.
        allEvents = allEvents.OrderBy(ev => ev.dateStart).ToList();

        repEvents.DataSource = allEvents;
        repEvents.DataBind();
        if (allEvents == null || allEvents.Count == 0)
        {
            divLblNoData.Visible = true;
        }
        else
        {
            divLblNoData.Visible = false;
        }
        #endregion
    }

    #region properties
    private DateTime _StartDate;
    public DateTime StartDate
    {
        get{
            if (_StartDate.ToString() == "0001-01-01 00:00:00")
                _StartDate = DateTime.Today;
            return _StartDate; 
        }
        set{ _StartDate = value; }
    }
    private DateTime _EndDate;
    public DateTime EndDate
    {
        get
        {
            if (_EndDate.ToString() == "0001-01-01 00:00:00")
                _EndDate = DateTime.Today.AddDays(60);
            return _EndDate;
        }
        set { _EndDate = value; }
    }

    private bool _ShowRegularEvents = true;
    public bool ShowRegularEvents
    {
        get { return _ShowRegularEvents; }
        set { _ShowRegularEvents = value; }
    }

    private bool _RollOutSchema = true;
    public bool RollOutSchema
    {
        get { return _RollOutSchema; }
        set { _RollOutSchema = value; }
    }

    private string _CurrentUser;
    public string CurrentUser
    {
        get
        {
            // Falls back to the signed-in user's id on first read when none was assigned.
            if (_CurrentUser == null)
                _CurrentUser = IxbeDex.CurrentUser.User.pkId;
            return _CurrentUser;
        }
        set { _CurrentUser = value; }
    }

    #endregion



    public string GetDate(string dateString)
    {
        if (renderdItems.Contains(dateString))
            return "";
        else
        {
            renderdItems.Add(dateString);
            return dateString;
        }
    }


    public string GetLabel(tblEvent evt)
    {
        string ret = "";
        if (!string.IsNullOrEmpty(evt.tblEventType.Name))
            ret = "<b>" + HttpUtility.HtmlEncode(evt.tblEventType.Name) + "</b>";

        return ret;
    }

    public string GetGantContainerStyle(tblEvent evt)
    {
        string left = "0";
        string width = "0";
        int minutes = 0;
        // The chart runs from 05:00 at three minutes per pixel. Both times are read with .Value,
        // so an event type without a start or end time throws.
        TimeSpan timeStart = evt.tblEventType.TimeStart.Value;
        TimeSpan timeEnd = evt.tblEventType.TimeEnd.Value;
        if (timeStart < new TimeSpan(5, 0, 0))
            timeStart = new TimeSpan(5, 0, 0);
        // An overnight event ending after 05:00 has its end cut back to 05:00.
        if (timeStart > timeEnd && timeEnd>new TimeSpan(5,0,0))
            timeEnd = new TimeSpan(5, 0, 0);
        // Take 22:00 to 06:00: the end becomes 05:00, minutes = 1440 - 1320 + 300 = 420, width 140
        // px and left 340 px. An event from 08:00 to 16:00 gives left 60 px and width 160 px.
        if (timeStart > timeEnd)
            minutes = Convert.ToInt32(new TimeSpan(24, 0, 0).TotalMinutes - timeStart.TotalMinutes + timeEnd.TotalMinutes);
        else
            minutes = Convert.ToInt32(timeEnd.TotalMinutes - timeStart.TotalMinutes);

        // Left is rounded from floating division, while width uses integer division of minutes.
        int i_left = Convert.ToInt32((timeStart.TotalMinutes - 5 * 60) / 3);
        int i_width = Convert.ToInt32(minutes / 3);

        left = i_left.ToString();
        width = i_width.ToString();

        return "left: " + left + "px; width: " + width + "px";

    }

    public string GetDate(tblEvent evt)
    {
        // The key is the start date at midnight as text, so every event on that day shares one
        // header.
        string dateString = evt.dateStart.Date.ToString();
        if (renderdItems.Contains(dateString))
            return "";
        else
        {
            renderdItems.Add(dateString);

            string dateVal = evt.dateStart.ToString("yyyy-MM-dd");
            string day = evt.dateStart.ToString("dddd");

            // The day name comes from the current culture and gets a capitalised first letter.
            day = char.ToUpper(day[0]) + day.Substring(1);


            string ret = "<div class=\"C headerNew eventHeader\">";
            ret += "<span class=\"L\">" + dateVal + "</span>";
            ret += "<span class=\"R\">" + day + "</span>";
            ret += "<div class=\"C\"></div></div>";

            return ret;
        }
    }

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

    public string GetComment(tblEvent evt)
    {
        string ret = "";
        if (!string.IsNullOrEmpty(evt.tblEventType.Alias))
            ret = evt.tblEventType.Alias;


        return ret;
    }

    public string GetObject(tblEvent evt)
    {
        string ret = "";
        if (evt.tblObject != null)
            ret = "<b style=\"color:#555\">" + HttpUtility.HtmlEncode(evt.tblObject.objectName) + "</b> (" + HttpUtility.HtmlEncode(evt.tblObject.identificationValue) + ")";
        return ret;
    }

    public string GetStationAndSchemaName(string schemaId)
    {
        // Reads the station's name directly, so the matched schema must have its station loaded.
        tblSchema result = allSchemas.Where(e => e.pkId == schemaId).FirstOrDefault();
        if (result != null)
            return result.tblStation.name + " / " + result.name;

        return "";
    }

    public string GetSchemaName(string schemaId)
    {
        tblSchema result = allSchemas.Where(e => e.pkId == schemaId).FirstOrDefault();
        if (result != null)
            return result.name;

        return "";
    }

    public string GetEventTime(tblEventType eventtype)
    {
        return eventtype.DisplayDateLableAndName;
    }
}
