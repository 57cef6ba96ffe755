/*
 * Page code for booking staff to an event. On load it reads the date, event id and event type id
 * from the query string. It loads the company's employee groups and its non-internal users and
 * hands them to a user list and a user combo box. The event is fetched once through GetEvent,
 * which caches it. From that event the page takes the type's user limit, the current booking count
 * and the booked users, which are shown in a repeater that is hidden when nobody is booked. A
 * static web method lets client script run a bulk double-booking check for the same user set on a
 * given date.
 */
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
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

public partial class Ajax_taxi_BookStaff : System.Web.UI.Page
{

    private SchemaManager sm = SchemaManager.Instance;

    private UserManger uManager = new UserManger();
    private ObjectManager om = new ObjectManager();

    private List<tblEmployeeGroup> empgroup;
    private List<tblUsers> usrlist;
    /// <summary>
    /// Filled by GetBookedUsersFromEvent; created empty here so the Count check in Page_Load works
    /// even when no event is found.
    /// </summary>
    private List<tblUsers> eventuserlist = new List<tblUsers>();
    public int maxUserCount;
    /// <summary>
    /// Number of user mappings on the event at load; stays 0 if the event, its type or its mappings
    /// are missing.
    /// </summary>
    public int currentBookedUserCount;
    public string Date = "";
    private string eventId = "";
    private string eventTypeId = "";
    public string DisabledOption = "disabled='disabled'";
    public tblEvent TheEvent;
    /// <summary>
    /// Cache behind GetEvent; once set, later calls return it whatever id is passed.
    /// </summary>
    private tblEvent _TheEvent;

    protected void Page_Load(object sender, EventArgs e)
    {
        Date = Request.QueryString["d"];
        eventId = Request.QueryString["eventId"];
        eventTypeId = Request.QueryString["eventTypeId"];
        empgroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        // Users whose employee group is flagged internal are left out, so both controls and the
        // double-booking check work on the same external set.
        usrlist = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId,"").Where(u => u.tblEmployeeGroup.isInternal == false).ToList();

        TheEvent = GetEvent(eventId);
        if (TheEvent != null)
            SetEventMaxUserCount(TheEvent);

        this.ctrlUserList1.UserEmployeeGroup = empgroup;
        this.ctrlUserList1.UserList = usrlist;
        this.CtrlUserComboBox1.ShowTaxiInfo = true;
        this.CtrlUserComboBox1.Width = "300";
        this.CtrlUserComboBox1.UserList = usrlist;
        this.ctrlUserList1.ShowTaxiInfo = true;
        // Must run after TheEvent is set because it reads the event's user mappings; it appends to
        // eventuserlist, so a second call would list each user twice.
        GetBookedUsersFromEvent();
        if (eventuserlist.Count == 0)
        {
            divBookedUsers.Visible = false;
        }

        repBookedUsers.DataSource = eventuserlist;
        repBookedUsers.DataBind();
    }

    public List<tblUsers> GetBookedUsersFromEvent()
    {
        if (TheEvent != null && TheEvent.tblEventUserMapping != null)
        {
            foreach (tblEventUserMapping t in TheEvent.tblEventUserMapping)
            {
                eventuserlist.Add(t.tblUsers);
            }
        }
        return eventuserlist;
    }

    public tblEvent GetEvent(string eventId)
    {
        if (_TheEvent == null)
            _TheEvent = sm.RetriveEventWithEventUsersAndEventType(eventId);

        return _TheEvent;
    }

    private void SetEventMaxUserCount(tblEvent evt)
    {
        if (evt != null && evt.tblEventType != null)
        {
            // A type without a user count leaves maxUserCount at 0.
            if (evt.tblEventType.userCount.HasValue)
                maxUserCount = evt.tblEventType.userCount.Value;

            if (evt.tblEventUserMapping != null)
                this.currentBookedUserCount = evt.tblEventUserMapping.Count();
        }
    }


    [System.Web.Services.WebMethod]
    public static object CheckForDoubleBookings(string date, string eventTypeId)
    {
        // Returns "#1" when there is no authenticated request and "#2" when the date does not
        // parse; otherwise a list of Key/Value pairs.
        if (HttpContext.Current != null && HttpContext.Current.Request.IsAuthenticated)
        {
            var sm = SchemaManager.Instance;


            DateTime dat;
            if (!DateTime.TryParse(date, out dat))
                return "#2";

            UserManger uManager = new UserManger();
            List<tblUsers> usrlist = uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId,"").Where(u => u.tblEmployeeGroup.isInternal == false).ToList();

            // A transient event that only describes the check: start and end are both the parsed
            // date, with the selected schema, the given event type and the current user as
            // creator.
            tblEvent evt = new tblEvent();
            evt.Body = "";
            evt.Subject = "";
            evt.dateEnd = dat;
            evt.dateStart = dat;
            evt.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
            evt.tblEventType = new tblEventType() { pkId = eventTypeId };
            evt.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };

            var result = sm.IsDoubleBookedBulkCheckForBookableItem(evt, usrlist,IxbeDex.CurrentUser.CompanyId);

            // Projects the result to anonymous Key/Value objects so it serializes as a plain array
            // for the client.
            return result.Select(u => new { u.Key, u.Value }).ToList();
        }
        else
            return "#1";
    }
}
