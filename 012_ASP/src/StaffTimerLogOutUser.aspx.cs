/*
 * Serves a page and an AJAX endpoint for closing an open staff time record. Page_Load loads the
 * record by the "i" query value, drops it when it belongs to another company, and fills display
 * strings and epoch millisecond bounds before DataBind. LogOutUser, called separately, reloads the
 * record, sets its out time and comment, and, when it has no event type, builds one with
 * PopulateEventType and a matching event with PopulateEvent before saving. Page state lives in
 * instance fields, while the static web method shares none of it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Ixnerix.BusinessObject;
using System.Web.Services;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.StaffTimer;


public partial class Ajax_StaffTimerLogOutUser : System.Web.UI.Page
{
    /// <summary>
    /// Set in Page_Load and read later by GetEventData during DataBind; it stays null when no id is
    /// given, no record is found or the company does not match.
    /// </summary>
    private tblStaffTime item;

    /// <summary>
    /// These public strings all start empty and stay empty unless a record for the current company
    /// loads.
    /// </summary>
    public string pkId = "";
    public string DateIn = "";
    public string DateOut = "";
    public string TimeOut = "";
    public string coment = "";
    public string DateInMilli = "";
    public string DateOutMilli = "";

    public string DefaultCommentOut = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        pkId = Request.QueryString["i"];

        if (!String.IsNullOrEmpty(pkId))
        {
            // A record from another company is treated exactly like a missing one, so nothing
            // about it is shown.
            item = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetFromId(pkId);
            if (item != null && item.FkComapnyId != IxbeDex.CurrentUser.CompanyId)
                item = null;
            if (item != null)
            {
                SetDefaultComment();
                if (item.DateIn.HasValue)
                {
                    DateIn = item.DateIn.Value.ToString("yyyy-MM-dd HH:mm");
                    DateTime start = new DateTime(1970, 1, 1);
                    // Milliseconds since 1970-01-01 are taken straight from the ticks, with no
                    // time zone conversion.
                    TimeSpan startTimeSpan = new TimeSpan(item.DateIn.Value.Ticks - start.Ticks);

                    DateTime end = new DateTime(1970, 1, 1);
                    // The upper bound is exactly one day after the check-in time.
                    TimeSpan endTimeSpan = new TimeSpan(item.DateIn.Value.AddDays(1).Ticks - end.Ticks);

                    

                    TimeOut = item.DateIn.Value.AddMinutes(6).ToString("HH:mm"); //add 6 mins to timeout

                    DateInMilli = startTimeSpan.TotalMilliseconds.ToString();
                    DateOutMilli = endTimeSpan.TotalMilliseconds.ToString();

                }
                else
                    DateIn = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

                // The out date defaults to now whether or not a check-in time exists.
                DateOut = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            }

        }
        this.DataBind();

    }
    void SetDefaultComment()
    {
        DefaultCommentOut = "Utstämplad av schemaläggare " + IxbeDex.CurrentUser.User.FullName + "";
    }
    public string GetEventData()
    {
        string eventString = "Ej schemalagd";
        // When there is no linked event, the fixed default text is returned.
        if (item != null && item.tblEvent != null && item.tblEvent.Count > 0)
            eventString = item.tblEvent.tblEventType.DisplayDateLableAndName;

        return eventString;
    }

    [WebMethod]
    public static bool LogOutUser(string pkId, string timeOut, string comment)
    {
        if (!HttpContext.Current.Request.IsAuthenticated)
            return false;
        var item = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetFromId(pkId);

        if (item == null || item.FkComapnyId != IxbeDex.CurrentUser.CompanyId)
            return false;

        DateTime dateIn = item.DateIn ?? DateTime.Now;
        DateTime dateOut = dateIn.Date;
        TimeSpan timeIn = dateIn.TimeOfDay;
        TimeSpan time = TimeSpan.Parse(timeOut);

        // The out time is placed on the check-in day when it is later than check-in, otherwise on
        // the next day. For check-in 22:30, "23:00" gives the same day and "06:15" gives 06:15 the
        // next day; an equal time also moves to the next day.
        if (time > timeIn)
            dateOut = dateOut.Add(time);
        else
            dateOut = dateOut.AddDays(1).Add(time);

        item.Coment = comment;
        // This must be set before PopulateEventType, which reads DateOut.Value.
        item.DateOut = dateOut;

        // Creating the event type and the event can each fail silently, which skips the later
        // steps, but the record is still updated below.
        if (item.FkEventType == null)
        {
            var itemType = PopulateEventType(item);
            itemType.Alias = itemType.Alias + " " + comment;

            string eventTypeId = "", eventid = "";

            if (Ixnerix.BusinessLogic.SchemaManager.Instance.CreateEventType(itemType, IxbeDex.CurrentUser.CompanyId, ref eventTypeId))
            {
                string schemaId = "";
                if (item.tblSchema != null)
                    schemaId = item.tblSchema.pkId;
                var itemNew = PopulateEvent(item, schemaId, eventTypeId, item.FkUserId);
                if (Ixnerix.BusinessLogic.SchemaManager.Instance.CreateEvent(itemNew, ref eventid, false))
                    Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.UpdateEventFK(eventid, item.pkId);
            }
        }

        return Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.Update(item, (int)Ixnerix.Common.Constants.FlexTimeTrigger.Ändrat);
    }

    private static tblEventType PopulateEventType(tblStaffTime item)
    {
        var itemType = new tblEventType();
        itemType.IsCustom = true;

        DateTime timeStart = item.DateIn ?? DateTime.Now;
        DateTime timeEnd = item.DateOut.Value;

        if (item.DateInDesired.HasValue)
            timeStart = item.DateInDesired.Value;
        if (item.DateOutDesired.HasValue)
            timeEnd = item.DateOutDesired.Value;

        //round the time to the closest 5 min (up or down acording to if >2.5min or <2.49min)
        try
        {
            // The minute is rounded to the nearest multiple of five. For example, 37 gives 7.4,
            // which becomes 35; 58 gives 11.6, which becomes 60, and AddMinutes(2) rolls into the
            // next hour.
            Decimal minitudeDiffDecimal = Math.Round((Decimal)timeStart.Minute / 5) * 5; //calc the rounded minutes
            timeStart = timeStart.AddMinutes((Int32)minitudeDiffDecimal - timeStart.Minute); //add the diff to the timestring
            timeStart = timeStart.AddSeconds(-timeStart.Second); //remove all seconds
            timeStart = timeStart.AddMilliseconds(-timeStart.Millisecond); //remove all milliseconds

            minitudeDiffDecimal = Math.Round((Decimal)timeEnd.Minute / 5) * 5; //calc the rounded minutes
            timeEnd = timeEnd.AddMinutes((Int32)minitudeDiffDecimal - timeEnd.Minute); //add the diff to the timestring      
            timeEnd = timeEnd.AddSeconds(-timeEnd.Second); //remove all seconds      
            timeEnd = timeEnd.AddMilliseconds(-timeEnd.Millisecond); //remove all milliseconds
        }
        catch
        {

        }
        //lets pin the time (5m accurate) >>>

        itemType.TimeStart = new TimeSpan(timeStart.Hour, timeStart.Minute, 0);
        itemType.TimeEnd = new TimeSpan(timeEnd.Hour, timeEnd.Minute, 0);
        itemType.Name = "";
        itemType.BreakInMinutes = 0;
        itemType.Alias = "Skapat genom personalliggaren.";
        itemType.tblEventTypeClassification = new tblEventTypeClassification() { pkId = 5 };
        itemType.Color = "FC7600";

        DateTime timeStart1 = DateTime.Now;
        // Both times are put on one fixed date so they can be subtracted.
        DateTime.TryParse("2001-01-01 " + itemType.TimeStart, out timeStart1);
        DateTime timeEnd1 = DateTime.Now;
        DateTime.TryParse("2001-01-01 " + itemType.TimeEnd, out timeEnd1);

        // An end at or before the start counts as the next day, so 22:00 to 06:00 gives 480
        // minutes and equal times give 1440.
        if (timeEnd1 <= timeStart1)
            timeEnd1 = timeEnd1.AddDays(1);

        // A null break makes the whole difference null, and 0 is then used.
        itemType.TimeUnit = (int)(timeEnd1 - timeStart1).TotalMinutes - itemType.BreakInMinutes ?? 0;

        return itemType;
    }
    private static tblEvent PopulateEvent(tblStaffTime item, string schemaId, string eventTypeId, string userId)
    {



        var itemNew = new tblEvent();

        itemNew.Body = "stafftimer";
        itemNew.Subject = "stafftimer";

        // Desired times take priority over the recorded ones.
        if (item.DateOutDesired.HasValue)
            itemNew.dateEnd = item.DateOutDesired.Value;
        else
            itemNew.dateEnd = item.DateOut.Value;

        if (item.DateInDesired.HasValue)
            itemNew.dateStart = item.DateInDesired.Value;
        else
            itemNew.dateStart = item.DateIn ?? DateTime.Now;




        // Both dates are cut back to midnight, so the event keeps only the days, and the time of
        // day stays on the event type.
        itemNew.dateStart = itemNew.dateStart.AddHours(-itemNew.dateStart.Hour);
        itemNew.dateStart = itemNew.dateStart.AddMinutes(-itemNew.dateStart.Minute);
        itemNew.dateStart = itemNew.dateStart.AddSeconds(-itemNew.dateStart.Second);
        itemNew.dateStart = itemNew.dateStart.AddMilliseconds(-itemNew.dateStart.Millisecond);

        itemNew.dateEnd = itemNew.dateEnd.AddHours(-itemNew.dateEnd.Hour);
        itemNew.dateEnd = itemNew.dateEnd.AddMinutes(-itemNew.dateEnd.Minute);
        itemNew.dateEnd = itemNew.dateEnd.AddSeconds(-itemNew.dateEnd.Second);
        itemNew.dateEnd = itemNew.dateEnd.AddMilliseconds(-itemNew.dateEnd.Millisecond);

        itemNew.tblSchema = new tblSchema { pkId = schemaId };
        itemNew.tblEventType = new tblEventType { pkId = eventTypeId };
        itemNew.tblUsers = new tblUsers { pkId = userId };
        itemNew.tblUsersCreateBy = new tblUsers { pkId = ((tblUsers)(IxbeDex.CurrentUser.User)).pkId };
        itemNew.row = 0;

        return itemNew;
    }
}
