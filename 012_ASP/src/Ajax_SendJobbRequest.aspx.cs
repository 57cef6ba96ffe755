/*
 * Serves the job-request dialog and its two AJAX page methods. When the query string carries an
 * eid, Page_Load narrows the weekday and event-type repeaters to that one stored event's weekday
 * and type. Without an eid, it lists every weekday and the company's active, non-bookable event
 * types. CheckForDoubleBookings and CreateJobRequestEvent both turn the posted date plus a day
 * offset into a single-day event for the selected schema. The first asks SchemaManager which users
 * would be double-booked, and the second saves the event.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_SendJobbRequest : System.Web.UI.Page, IRequiresSessionState
{
    SchemaManager sm = SchemaManager.Instance;
    UserManger uManager = new UserManger();
    public string Date = "";
    string eventId = "";
    public string DisabledOption = "disabled='disabled'";

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        this.EnableViewState = false;
        GlobalFunctions.AjaxUserLoggedOutMessage("/");

        Date = Request.QueryString["d"];
        eventId = Request.QueryString["eid"];

        ctrlUserList1.UserEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        ctrlUserList1.UserList = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");

        if (eventId != null && eventId != string.Empty)
        {
            List<tblEventType> eTypes = new List<tblEventType>();

            var eventObj = sm.RetriveEvent(eventId);
            // An unknown event id returns before binding, so neither repeater gets a data source.
            if (eventObj == null)
                return;

            // Only the start weekday's entry is offered, picked by its Monday-based index, so the
            // request lands on the same weekday as the stored event.
            repWeekDays.DataSource = WeekDays.GetListByDayZeroBasedIndex(Ixnerix.Common.Util.GetDayIndexMondayZeroBased(eventObj.dateStart.DayOfWeek));
            repWeekDays.DataBind();

            eTypes.Add(eventObj.tblEventType);
            repEventTypes.DataSource = eTypes;
            repEventTypes.DataBind();
        }
        else
        {
            repWeekDays.DataSource = WeekDays.WeekDaysList;
            repWeekDays.DataBind();

            // The placeholder empty type, inactive types and bookable-item types are dropped; the
            // rest sort by name, then by start time.
            repEventTypes.DataSource = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId)
                .Where(f => f.Name != Constants.EMPTY_EVENTTYPE_NAME && f.isActive && f.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT)
                .OrderBy(f => f.Name)
                .ThenBy(f => f.TimeStart)
                .ToList();
            repEventTypes.DataBind();
        }
    }

    [System.Web.Services.WebMethod]
    public static string CreateJobRequestEvent(string date,
        string eventTypeId, int day, int eventCount)
    {
        // "#1" covers both a missing HTTP context and an unauthenticated request.
        if (HttpContext.Current == null)
            return "#1";

        if (!HttpContext.Current.Request.IsAuthenticated)
            return "#1";

        var sm = SchemaManager.Instance;

        DateTime evtDate;
        // "#2" is returned for an empty or unparsable date string.
        if (String.IsNullOrEmpty(date))
            return "#2";
        
        if(!DateTime.TryParse(date, out evtDate))
            return "#2";

        //Calculate event date based on what weekday is selected
        evtDate = evtDate.AddDays(day);

        //Create a new event to represent the job request
        tblEvent evt = new tblEvent();
        evt.Body = "rjob";
        evt.Subject = "rjob";
        evt.dateEnd = evtDate;
        evt.dateStart = evtDate;
        evt.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
        evt.tblEventType = new tblEventType() { pkId = eventTypeId };
        // The event is assigned to the company's request-job user, not to the caller, who is
        // recorded only as its creator.
        evt.tblUsers = new tblUsers() { pkId = IxbeDex.CurrentCompany.CurrentRequestJobbUser() };
        evt.tblUsersCreateBy = new tblUsers() { pkId = IxbeDex.CurrentUser.User.pkId };

        // Counts outside 0 to 50 fall back to 1, e.g. 60 or -3 become 1 while 0 and 50 are kept as
        // they are.
        if (eventCount < 0 || eventCount > 50)
            eventCount = 1;

        evt.Count = eventCount;

        string response = "";
        // On success CreateEvent leaves the new event's key in response; a failed create yields an
        // empty string instead.
        if (sm.CreateEvent(evt, ref response, false))
        {
            //The event was created. Return the pkdId so the job request
            //can be accepted for instant feedback to user
            return response;
        }

        return "";      
    }

    /// <summary>
    /// Returns object so the same method can send either an error-code string or the list of
    /// conflicting users.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object CheckForDoubleBookings(string date,
        string eventTypeId, int day)
    {
        if (HttpContext.Current == null)
            return "#1";

        if (!HttpContext.Current.Request.IsAuthenticated)
            return "#1";

        var sm = SchemaManager.Instance;

        DateTime evtDate;
        if (String.IsNullOrEmpty(date))
            return "#2";

        if (!DateTime.TryParse(date, out evtDate))
            return "#2";

        //Calculate event date based on what weekday is selected
        evtDate = evtDate.AddDays(day);

        //Get user in the system
        var uManager = new UserManger();
        var usersInTheSystem = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");

        //Create a new event to represent the job request
        tblEvent evt = new tblEvent();
        evt.Body = "";
        evt.Subject = "";
        evt.dateEnd = evtDate;
        evt.dateStart = evtDate;
        evt.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
        evt.tblEventType = new tblEventType() { pkId = eventTypeId };
        evt.tblUsersCreateBy = new tblUsers() { pkId = IxbeDex.CurrentUser.User.pkId };

        // The unsaved event carries the same date, schema and type a real request would, so the
        // bulk check runs against every company user without creating anything.
        var result = sm.IsDoubleBookedBulkCheck(evt, usersInTheSystem, IxbeDex.CurrentUser.CompanyId);

        // Each Key/Value pair of the result becomes an object with UserId and Name for the caller.
        return result.Select(u => new { UserId = u.Key, Name = u.Value }).ToList();
    }
}
