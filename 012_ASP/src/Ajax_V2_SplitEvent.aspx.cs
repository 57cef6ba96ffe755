/*
 * Prepares a dialog for splitting one event into two at a chosen time. Page_Load loads the event
 * by the "eid" query value, fills hour lists for four time pickers (whole event start and end,
 * first part end, second part start) and proposes a split point near the middle of the working
 * time. The two hour-list helpers also set picker values as a side effect, and Page_Load
 * overwrites some of them afterwards, so the call order decides the final defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public partial class Ajax_V2_SplitEvent : System.Web.UI.Page
{
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as DefaultProfile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }

	private SchemaManager sm = SchemaManager.Instance;

    public string EventId;
    public string EventStartTime;
    public string EventEndTime;
    public string EventBreak = "";
    public string EventHasTimeclass = "none";

    protected void Page_Load(object sender, EventArgs e)
    {
        EventId = Request.QueryString["eid"];
        tblEvent tblEvent = sm.RetriveEvent(EventId);

        // With no matching event, every public field keeps its default and the pickers are left
        // untouched.
        if (tblEvent != null)
        {
            tblEventType evt = tblEvent.tblEventType;

            EventStartTime = evt.DisplayStartTime;
            EventEndTime = evt.DisplayEndTime;

            // Half the working minutes, rounded to the nearest 5 with Math.Round's banker's
            // rounding; for example, TimeUnit 450 gives 225 minutes, so a start of 08:00 proposes
            // 11:45.
            DateTime halfWorkTime = tblEvent.WorkStartDateTime + TimeSpan.FromMinutes(Math.Round(evt.TimeUnit / 2.0 / 5.0) * 5.0);

            string s = halfWorkTime.ToString("HH:mm");
            string shour = s.Substring(0, 2);
            string smin = s.Substring(3);

            // The display times are assumed to be "HH:mm", and the first two characters give the
            // hour.
            string[] hours = DisplayHoursArray(EventStartTime.Substring(0, 2), EventEndTime.Substring(0, 2));
            string[] Endhours = DisplayEndHoursArray(EventStartTime.Substring(0, 2), EventEndTime.Substring(0, 2));

            tpEventStartTime.DisplayHours = hours;
            tpEventStartTime.Value = EventStartTime;
            tpEventEndTime.DisplayHours = Endhours;

            // An end hour of "00" is shown as "24" so it matches the "24" entry produced by
            // DisplayEndHoursArray for events ending at midnight.
            if (EventEndTime.Substring(0, 2) == "00")
                tpEventEndTime.Value = "24:" + EventEndTime.Substring(3);
            else
                tpEventEndTime.Value = EventEndTime;

            tpFirstEventEndTime.DisplayHours = hours;
            tpSecondEventStartTime.DisplayHours = Endhours;

            // This replaces the value DisplayHoursArray set earlier.
            tpFirstEventEndTime.Value = shour + ":" + smin;

            // Only the second part's start maps midnight to "24"; the first part's end keeps "00".
            if (shour == "00")
                shour = "24";

            tpSecondEventStartTime.Value = shour + ":" + smin;



            if (sm.ListEventClassesForEvent(tblEvent).Count > 0)
                EventHasTimeclass = "block";

            // The break text appears only when both ends of the break are set.
            if (tblEvent.BreakStartDateTime != null 
                && tblEvent.BreakEndDateTime != null)
                EventBreak = tblEvent.BreakStartDateTime.Value.ToString("HH:mm") + " - " + tblEvent.BreakEndDateTime.Value.ToString("HH:mm");
        }
    }

    /// <summary>
    /// Returns start hours from start up to, but excluding, stop. When stop is not after start, the
    /// range wraps past midnight; for example, 22 to 06 gives 22, 23, 00..05, and equal hours give
    /// all 24 hours.
    /// </summary>
    private string[] DisplayHoursArray(string start, string stop)
    {
        int startHour = int.Parse(start);
        int stopHour = int.Parse(stop);
        var hours = new List<string>();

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

        // Side effect: the first part's end picker defaults to the first listed hour until
        // Page_Load overwrites it.
        tpFirstEventEndTime.Value = hours[0] + ":00";

        return hours.ToArray();
    }

    /// <summary>
    /// Like DisplayHoursArray, but it includes the stop hour. When the range wraps, it runs
    /// start..24 and then 1..stop, so midnight appears as "24" instead of "00"; for example, 22 to
    /// 06 gives 22, 23, 24, 01..06.
    /// </summary>
    private string[] DisplayEndHoursArray(string start, string stop)
    {
        int startHour = int.Parse(start);
        int stopHour = int.Parse(stop);
        var hours = new List<string>();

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

        // Both pickers default to the last listed hour, and Page_Load later replaces both values.
        tpSecondEventStartTime.Value = hours.Last() + ":00";
        tpEventEndTime.Value = hours.Last() + ":00";

        return hours.ToArray();
    }
}
