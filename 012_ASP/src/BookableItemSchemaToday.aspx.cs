/*
 * Builds a page listing today's bookings for the current user's company: events for the current
 * date are loaded once and cached, the distinct objects they belong to feed one repeater, and the
 * events mapped to the current user feed another. The public helper methods are called from the
 * markup's binding expressions to turn each event into image tags. Timeline images are placed by
 * converting clock minutes to pixels at two minutes per pixel. Everything is bound in one DataBind
 * call at the end of Page_Load.
 */
using Ixnerix.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class Ajax_taxi_BookableItemSchemaToday : System.Web.UI.Page
{
    /// <summary>
    /// Today at midnight, passed as both start and end of the event query, so only one day is
    /// fetched.
    /// </summary>
    DateTime StartDate = DateTime.Now.Date;

    SchemaManager sm = SchemaManager.Instance;
    ObjectManager om = new ObjectManager();

    protected void Page_Load(object sender, EventArgs e)
    {
        string date = Request.QueryString["d"];
        DateTime ddtt = DateTime.Now;
        DateTime.TryParse(date, out ddtt);

        LoadObjectsAndEvents();
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // These are set in OnInit, after base.OnInit, so the context menu hides its create-event,
        // edit-event and event-type controls on this page.
        this.ctrlContextMenu1.DisplayUserBtnCreateEvent = false;
        this.ctrlContextMenu1.DisplayUserBtnEditEvent = false;
        this.ctrlContextMenu1.DisplayUserEventTypeSelector = false;
    }

    List<tblEvent> _eventList = null;
    /// <summary>
    /// Fetched lazily on first access and cached per request, so ObjectList, the repeaters and the
    /// helper methods all share one query.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (_eventList == null)
            {
                _eventList = new List<tblEvent>();
                _eventList = sm.GetObjectEventsFromDateAndCompanyId(StartDate, StartDate, IxbeDex.CurrentUser.CompanyId);
            }

            return _eventList;
        }
    }

    List<tblObject> _objList = null;
    public List<tblObject> ObjectList
    {
        get
        {
            if (_objList == null)
            {
                _objList = new List<tblObject>();

                // Projects each event to its object, so only objects with at least one event today
                // are listed.
                _objList = EventList.Select(obj => obj.tblObject).Distinct().ToList();

            }

            return _objList;
        }
    }

    private void LoadObjectsAndEvents()
    {
        var eventList = EventList;
        var objList = ObjectList;

        // Keeps objects whose pkId matches some event's FkObjectId; Distinct collapses an object
        // with several events to one entry.
        objList = ObjectList.Join(EventList, u => u.pkId, e => e.FkObjectId, (u, e) => u).Distinct().ToList();

        // Only events where the current user appears in the user mappings, earliest event-type
        // start time first.
        this.repUserBookings.DataSource = eventList.Where(fe => fe.tblEventUserMapping.Any(i => i.tblUsers.pkId == IxbeDex.CurrentUser.User.pkId)).OrderBy(t => t.tblEventType.TimeStart).ToList();
        this.repTodaysBookings.DataSource = objList;
        // The context menu acts on the booking the script opened it on (CurrentEvent), not on one of the page's.
        this.ctrlContextMenu1.currentEvent = new tblEvent();
        // Must run after both DataSource assignments, because it binds the repeaters and evaluates
        // the markup's calls to the helpers below.
        this.DataBind();
    }

    public List<tblEvent> GetEventsFromObject(tblObject obj)
    {
        // Matches on the object reference, then sorts by start time, for a per-object nested list.
        return EventList.Where(e => e.tblObject == obj).OrderBy(e => e.tblEventType.TimeStart).ToList();
    }

    public string GetTodaysDate()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    public string GetDayOfMonth()
    {
        return DateTime.Now.Day.ToString();
    }

    public string GetBookedUsersCssClass(tblEvent evt)
    {
        // Booked once mappings reach the type's userCount: userCount 3 with 3 mappings gives
        // divBooked; zero mappings is never booked, even if userCount is 0.
        if (evt != null && evt.tblEventUserMapping != null && evt.tblEventUserMapping.Count > 0 && evt.tblEventUserMapping.Count >= evt.tblEventType.userCount)
            return " divBooked ";
        return " divNotBooked ";
    }

    public string GetImageForEvent(tblEvent evt)
    {
        String w = "20",
            h = "20",
            c = "",
            bg,
            fg,
            scd = "";

        // Events whose type display value equals the empty-type constant get a blank 20 by 20
        // placeholder instead of an image.
        if (evt != null && evt.tblEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
        {
            c = "770e0e";
            bg = "bgE0.png";
            fg = "";
            String t = "?",
                lc = "" + evt.Count;

            if (evt.tblEventType != null)
            {
                scd = "";

                if (evt.tblEventType.Color != null)
                    c = evt.tblEventType.Color;

                if (evt.tblEventType.BgImage != null)
                    bg = evt.tblEventType.BgImage;

                // A full event (mappings at least evt.Count) switches to the grey colour and
                // background, overriding any type colour.
                if (evt.tblEventUserMapping.Count >= evt.Count)
                {
                    bg = "bgE4.png";
                    c = "999999";
                }

                if (evt.tblEventUserMapping.Count > 0)
                {
                    Int32 userSelected = (from e in evt.tblEventUserMapping where (e.tblUsers.pkId == IxbeDex.CurrentUser.User.pkId) select e).Count();

                    // Adds the user icon after the image when the current user is among the
                    // event's mappings.
                    if (userSelected > 0)
                        fg = "<img class=\"passIcon\" src=\"static/gfx/ico/user.png\">";
                }
            }
            // Colour, background and subtitle are URL-encoded in the query string, and the whole
            // URL is attribute-encoded at 146.
            string src = String.Format("static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3}&t={4}&s={5}&lc={6}", HttpUtility.UrlEncode(c), HttpUtility.UrlEncode(bg), w, h, t, HttpUtility.UrlEncode(scd), lc);
            return String.Format("<img src='{0}' />{1}", HttpUtility.HtmlAttributeEncode(src), fg);
        }
        else
            return String.Format("<div style='width:{0}px;height:{1}px;'></div>", w, h);
    }

    public string GetImageForGantEvent(tblEvent evt)
    {
        String w = GetImageWidth(evt),
            c = "2B9600",
            bg = "static/gfx/event/img/EventImg2.ashx?c=2B9600&p=bgE0.png&h=35&lc=1",
            t = GetEventDesc(evt),
            scd = "";

        string left = GetLeftPosForImageFromEvent(evt);

        // With no object identification number the label becomes the title; otherwise the number
        // is the title and the label goes into s and data-timeStamp.
        if (string.IsNullOrEmpty(t))
            t = evt.tblEventType.DisplayDateLable;
        else
            scd = evt.tblEventType.DisplayDateLable;

        string src = String.Format("{0}&w={1}&t={2}&s={3}", bg, w, HttpUtility.UrlEncode(t), HttpUtility.UrlEncode(scd));

        return String.Format("<img class='tooltip' src='{0}' style='position:absolute;left:{1}px' data-timeStamp='{2}' title='{3}' data-offline>", HttpUtility.HtmlAttributeEncode(src), left, HttpUtility.HtmlAttributeEncode(scd), HttpUtility.HtmlAttributeEncode(t));
    }

    public string GetLeftPosForImageFromEvent(tblEvent evt)
    {
        // Start 09:30 is 570 minutes, giving left 285.
        return GetPixelsFromMinutes((Int32)evt.WorkStartDateTime.TimeOfDay.TotalMinutes).ToString();
    }

    public string GetImageWidth(tblEvent evt)
    {
        DateTime workEnd = evt.WorkEndDateTime;

        // An event crossing midnight and ending after 05:00 is cut off at 05:00 on its end day:
        // 22:00 to 07:00 becomes 420 minutes, width 210.
        if (evt.WorkEndDateTime.Date != evt.WorkStartDateTime.Date)
            if (workEnd.TimeOfDay > new TimeSpan(5, 0, 0)) 
                workEnd = new DateTime(evt.WorkEndDateTime.Year, evt.WorkEndDateTime.Month, evt.WorkEndDateTime.Day, 5, 0, 0);

        Int32 minutes = (Int32)(workEnd - evt.WorkStartDateTime).TotalMinutes;
        return GetPixelsFromMinutes(minutes).ToString();
    }

    public Int32 GetPixelsFromMinutes(Int32 minutes)
    {
        // Integer division drops odd minutes, so 45 minutes gives 22 pixels and a full day 720.
        return minutes / 2;
    }

    public string GetObjectCarNumber(tblObject obj)
    {
        string scd = "";

        // Gives "[ X ]" for identification number X, or an empty string when there is none.
        if (!String.IsNullOrEmpty(obj.identificationNumber))
            scd = String.Format("[ {0} ]", obj.identificationNumber);

        return scd;
    }

    public string GetEventDesc(tblEvent evt)
    {
        string scd = "";

        if (evt.tblObject != null && !String.IsNullOrEmpty(evt.tblObject.identificationNumber))
            scd = evt.tblObject.identificationNumber;

        return scd;
    }

    public string GetEventTime(tblEvent evt)
    {
        return evt.tblEventType.DisplayDateLable;
    }
}
