/*
 * Prepares a form for editing part of an event. Page_Load resolves the event id from eid, or from
 * arrId when eid is missing or "undefined", and LoadEvent reads the event type to fill the public
 * time fields and the hour lists of the two time pickers. CalculateTotalHours is a static page
 * method that checks a proposed start and end against the original length in minutes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using Ixnerix.BusinessLogic.UrbanAirship;
using Ixnerix.Common;
using Ixnerix.MessageSystem;
using System.Web.Services;
using System.Configuration.Provider;
using System.Web.Security;

public partial class Ajax_V2_StaffNeedsPartOfEvent : System.Web.UI.Page
{
    public int EventTypeTimeUnitInt = 0;
    public string eventId = "";
    public string EventTypeOrgTimeEnd = "00:00";
    public string EventTypeOrgTimeStart = "00:00";
    public string EventTypeTimeEnd = "00:00";
    public string EventTypeTimeStart = "00:00";
    private SchemaManager sm = SchemaManager.Instance;
    private string eid = "";
    private string arrId = "";
    public string EventBreak = "";
    public string EventHasTimeclass = "none";
    
    protected void Page_Load(object sender, EventArgs e)
    {
        eid = Request.QueryString["eid"];
        arrId = Request.QueryString["arrId"];

        eventId = eid;
        // arrId is a comma list whose second element is the event id, for example "x,123" gives
        // "123".
        if (!String.IsNullOrEmpty(arrId) && arrId!="undefined") arrId = arrId.Split(',')[1];
        if (eventId == "undefined" || eventId == null) eventId = arrId;

        if (!String.IsNullOrEmpty(eventId) && eventId!="undefined") LoadEvent(eventId);
    }

    private void LoadEvent(string eid)
    {
        tblEvent eventBase = sm.RetriveEventWithEventType(eid);

        if (eventBase != null)
        {
            if (eventBase.tblEventType != null)
            {
                tblEventType et = eventBase.tblEventType;

                tblSchema schema = sm.GetSchema(eventBase.FkSchemaId);

                // The unit is extended by the type's break minutes when these are set, for example
                // 480 plus a 30 minute break gives 510.
                EventTypeTimeUnitInt = et.TimeUnit;

                if (eventBase.tblEventType.BreakInMinutes.HasValue)
                {
                    EventTypeTimeUnitInt += eventBase.tblEventType.BreakInMinutes.Value;
                    if (eventBase.BreakStartDateTime.HasValue)
                        if (eventBase.BreakEndDateTime.HasValue)
                            EventBreak = eventBase.BreakStartDateTime.Value.ToString("HH:mm") + " - " + eventBase.BreakEndDateTime.Value.ToString("HH:mm");
                }

                EventTypeTimeStart = et.TimeStart.ToString();
                EventTypeOrgTimeStart = et.TimeStart.ToString();
                EventTypeTimeEnd = et.TimeEnd.ToString();
                EventTypeOrgTimeEnd = et.TimeEnd.ToString();

                if (!String.IsNullOrEmpty(EventTypeTimeStart) && !String.IsNullOrEmpty(EventTypeTimeEnd))
                {
                // The first two characters of the time text are read as the hour. Both helpers
                // also assign the picker values, but the assignments below run after them, so the
                // pickers end up holding the event type's own times.
                string[] displayHours = DisplayHoursArray(et.TimeStart.ToString().Substring(0, 2), et.TimeEnd.ToString().Substring(0, 2));

                string[] displayEndHours = DisplayEndHoursArray(et.TimeStart.ToString().Substring(0, 2), et.TimeEnd.ToString().Substring(0, 2));
                
                tpNewEventStartTime.DisplayHours = displayHours;
                tpNewEventStartTime.Value = EventTypeTimeStart;
                tpNewEventEndTime.DisplayHours = displayEndHours;
                tpNewEventEndTime.Value = EventTypeTimeEnd;
                }

                if (sm.ListEventClassesForEvent(eventBase).Count > 0)
                    EventHasTimeclass = "block";
            }
        }
    }

    /// <summary>
    /// Start hours run from start up to but not including stop, for example 08 and 16 give 08 to
    /// 15. When stop is not later than start the list wraps: 22 and 06 give 22, 23, then 00 to 05,
    /// and equal hours give all 24.
    /// </summary>
    string[] DisplayHoursArray(string start, string stop)
    {
        int startHour = int.Parse(start);
        int stopHour = int.Parse(stop);
        List<string> hours = new List<string>();

        if (startHour < stopHour)
        {
            for (int i = startHour; i < stopHour; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }
        else
        {
            for (int i = startHour; i < 24; i++)
            {
                hours.Add(i.ToString("0#"));
            }
            for (int i = 0; i < stopHour; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }

        // Se till det första värdet är det som ska visas i combon. Tex 22:00
        tpNewEventStartTime.Value = hours[0] + ":00";

        return hours.ToArray();
    }

    /// <summary>
    /// End hours include stop, and when the range wraps they use 24 for midnight and skip 00: 22
    /// and 06 give 22, 23, 24, then 01 to 06, so the last entry is the latest end that can be
    /// chosen.
    /// </summary>
    string[] DisplayEndHoursArray(string start, string stop)
    {
        int startHour = int.Parse(start);
        int stopHour = int.Parse(stop);
        List<string> hours = new List<string>();

        if (startHour < stopHour)
        {
            for (int i = startHour; i <= stopHour; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }
        else
        {
            for (int i = startHour; i <= 24; i++)
            {
                hours.Add(i.ToString("0#"));
            }
            for (int i = 1; i <= stopHour; i++)
            {
                hours.Add(i.ToString("0#"));
            }
        }

        // Se till vi har med sista värdet i listan. Tex 00:00
        tpNewEventEndTime.Value = hours.Last() + ":00";

        return hours.ToArray();
    }

    /// <summary>
    /// Returns true when the times are unchanged or when the new span is shorter than orgEvMinutes;
    /// an equal span counts only if start and end differ. Any parse error yields false.
    /// </summary>
    [WebMethod]
    public static bool CalculateTotalHours(string orgEvMinutes, string newEvStart, string newEvEnd, string orgEvStart, string orgEvEnd)
    {
        try
        {
            TimeSpan startTime = TimeSpan.Parse(newEvStart);
            TimeSpan stopTime = TimeSpan.Zero;

            if (newEvStart == orgEvStart && newEvEnd == orgEvEnd)
                return true;

            if (newEvEnd != "24:00")
                stopTime = TimeSpan.Parse(newEvEnd);
            else
                stopTime = TimeSpan.FromDays(1);

            TimeSpan newTime = stopTime - startTime;

            // A span that crosses midnight is refused when the original end is 24:00 or 00:00:00.
            if (newTime < TimeSpan.Zero)
                if (orgEvEnd == "24:00" || orgEvEnd == "00:00:00")
                    return false;

            // Otherwise the span wraps past midnight: 22:00 to 06:00 gives 24h minus 16h, which is
            // 480 minutes, so against 510 original minutes the result is true.
            if (startTime >= stopTime)
                newTime = TimeSpan.FromDays(1) - (startTime - stopTime);
            


            double evMinutes = double.Parse(orgEvMinutes);
            double newTimeMinutes = newTime.TotalMinutes;

            if (newTimeMinutes < evMinutes || (newTimeMinutes == evMinutes && newEvStart != newEvEnd))
                return true;
            else
                return false;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
