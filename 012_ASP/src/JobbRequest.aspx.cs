/*
 * Page and web methods for job requests on a chosen date. On load it redirects unauthenticated
 * requests and reads the date and event ids from the query string. It raises the date to now when
 * it is earlier and feeds the company's employee groups and users to a user select list. Both
 * lists are loaded lazily and cached per page instance. Static web methods let client script
 * create a request event, run a bulk double-booking check and list the day's events that have no
 * users booked.
 */
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

public partial class Ajax_taxi_JobbRequest : System.Web.UI.Page
{

    private SchemaManager sm = SchemaManager.Instance;

    private UserManger uManager = new UserManger();

    public string Date = "";
    private string eventId = "";
    private string eventTypeId = "";
    public string DisabledOption = "disabled='disabled'";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response caching and view state are turned off so each request rebuilds from current
        // data.
        Response.Cache.SetNoStore();
        this.EnableViewState = false;
     
        if(!this.Request.IsAuthenticated) 
            this.Response.Redirect("UserNotLoggedIn.aspx");

        Date = Request.QueryString["d"];
        // If d does not parse, TryParse sets the value to DateTime.MinValue, which the next check
        // then raises to now.
        DateTime.TryParse(Date, out TheDateWeWant);
        if (TheDateWeWant < DateTime.Now)
            TheDateWeWant = DateTime.Now;

        eventId = Request.QueryString["eid"];
        eventTypeId = Request.QueryString["etid"];

        ctrlUserList1.UserEmployeeGroup = UserEmployeeGroup;
        ctrlUserList1.UserList = UserList;
    }

    public DateTime TheDateWeWant = DateTime.Now;

    private List<tblEmployeeGroup> _userEmployeeGroup;
    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);

            return _userEmployeeGroup;
        }
    }

    private List<tblUsers> _userListFromGroup;
    private List<tblUsers> _userList;
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                UserManger um = new UserManger();
                _userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId,"");
            }
            return _userList;
        }
    }

    public string GetTitle(string pkId, string name)
    {
        // Stores the group's active users in _userListFromGroup, which is what GetUserList
        // returns, so GetTitle must run for a group before GetUserList; the bold heading is
        // returned only when the group has at least one active user.
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive).ToList();

        if (_userListFromGroup.Count() > 0)
        {
            return "<b>" + name + "</b><br />";
        }
        else
        {
            return "";
        }

    }

    public List<tblUsers> GetUserList(string pkId)
    {
        return _userListFromGroup;
    }

    /// <summary>
    /// Builds a list label: the object's identification value in brackets when present, then the
    /// event type's display date; a value X gives "[X] " followed by that text.
    /// </summary>
    public static string GetEventDescriptionForList(tblEvent evt)
    {
        string text = "";
        if (evt.tblObject != null && !string.IsNullOrEmpty(evt.tblObject.identificationValue))
            text = "[" + evt.tblObject.identificationValue + "] ";

        text += evt.tblEventType.DisplayDate;
        return text;
    }

    /// <param name="day">Morgondagen e 0</param>
    [System.Web.Services.WebMethod]
    public static string CreateJobRequestEvent(string date, string eventTypeId,int day, int eventCount)
    {
        if (HttpContext.Current != null && HttpContext.Current.Request.IsAuthenticated)
        {
            var sm = SchemaManager.Instance;

            DateTime dat;
            if (!DateTime.TryParse(date, out dat))
                return "#2";

            // The parsed date is moved forward by day days before it is used.
            dat=dat.AddDays(day);

            tblEvent evt = new tblEvent();
            evt.Body = "rjob";
            evt.Subject = "rjob";
            evt.dateEnd = dat;
            evt.dateStart = dat;
            evt.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
            evt.tblEventType = new tblEventType() { pkId = eventTypeId };
            // The event is assigned to the company's job-request user, with the current user as
            // creator.
            evt.tblUsers = new tblUsers() { pkId = IxbeDex.CurrentCompany.CurrentRequestJobbUser() };
            evt.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };

            // A count below 0 or above 50 is replaced by 1; 0 through 50 pass unchanged.
            if (eventCount < 0 || eventCount > 50) eventCount = 1;
            evt.Count = eventCount;

            string ticketNumbers = "";
            // On success the ticket numbers filled in by CreateEvent are returned; a failed create
            // or an unauthenticated call yields an empty string.
            if (sm.CreateEvent(evt, ref ticketNumbers,false))
                return ticketNumbers;
        }
        return "";
    }

    [System.Web.Services.WebMethod]
    public static object CheckForDoubleBookings(string date, string eventTypeId)
    {
        if (HttpContext.Current != null && HttpContext.Current.Request.IsAuthenticated)
        {
            var sm = SchemaManager.Instance;
            // Here the event checked is the one fetched for the eventTypeId argument rather than
            // one built from the date; if none is found, an empty string is returned.
            tblEvent evtType = sm.RetriveEventWithEventType(eventTypeId);

            DateTime dat;
            if (!DateTime.TryParse(date, out dat))
                return "#2";

            if (evtType != null)
            {
                UserManger uManager = new UserManger();
                List<tblUsers> usrlist = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId,"").Where(u => u.tblEmployeeGroup.isInternal == false).ToList();

                var result = sm.IsDoubleBookedBulkCheckForBookableItem(evtType, usrlist,IxbeDex.CurrentUser.CompanyId);

                return result.Select(u => new { u.Key, u.Value }).ToList();
            }
            return "";
        }
        return "#1";
    }
        
    [System.Web.Services.WebMethod]
    public static object GetUnbookedEventForDay(string date)
    {
        // Any unparsable date falls back to today.
        DateTime dat = DateTime.Today;
        if (!DateTime.TryParse(date, out dat))
            dat = DateTime.Today;

        var sm = SchemaManager.Instance;
        // Keeps the single day's events in the current schema that have no user mappings, whether
        // null or empty, ordered by their type's start time.
        var result = sm.GetObjectEventsAndFullInfoFromDateAndSchemaId(dat, dat, CurrentState.CurrentSchema.pkId).Where(e=>e.tblEventUserMapping == null ? true : e.tblEventUserMapping.Count < 1).OrderBy(e=>e.tblEventType.TimeStart).ToList();
        // Each event becomes an Id/Text pair, with Text built by GetEventDescriptionForList.
        var finalResult = result.Select(evt => new { Id = evt.pkId, Text = GetEventDescriptionForList(evt) });
        return finalResult;
    }
}
