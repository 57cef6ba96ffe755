/*
 * Builds a time-bank report for a chosen period. Page_Load reads the period, loads the company's
 * events and users, then binds two repeaters. The first repeater lists users who have events on
 * schemas the current user owns. The second lists active, non-internal users without such events.
 * AddUserHoursToTimeBank builds each row from scheduled and attested minutes less break minutes,
 * and compares them to a target derived from the period length and the stored bank. The lists are
 * cached in lazily built properties, so LoadPeriod must run before their first read. Postback
 * events, which ASP.NET raises after Page_Load, rebind the same cached lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class ctrl_reports_ctrlTimeBank : UserControl, IPostBackEventHandler
{
    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }

    public List<tblEvent> EventList { get; set; }
    public List<tblEvent> FullEventList { get; set; }
    public List<tblUsers> UserList { get; set; }
    public List<tblUsers> UserListFromEvents { get; set; }
    public List<string> UserIdListFromEvents { get; set; }

    public string Test;

    /// <summary>
    /// Built on first read and kept for the rest of the request. If it is read before LoadPeriod
    /// has filled UserListFromEvents, it caches an empty list.
    /// </summary>
    private List<TimeBankSummaryEntry> _timeBankList;
    public List<TimeBankSummaryEntry> TimeBankList
    {
        get
        {
            if (_timeBankList != null)
                return _timeBankList;

            _timeBankList = GenerateTimeBank();
            return _timeBankList;
        }

        set { _timeBankList = value; }
    }

    /// <summary>
    /// Same lazy caching as TimeBankList, but for users with no events on the current user's
    /// schemas.
    /// </summary>
    private List<TimeBankSummaryEntry> _timeBankListAllStaff;
    public List<TimeBankSummaryEntry> TimeBankListAllStaff
    {
        get
        {
            if (_timeBankListAllStaff != null)
                return _timeBankListAllStaff;

           _timeBankListAllStaff = GenerateTimeBankForNonScheduelledUsers();
           return _timeBankListAllStaff;
        }

        set { _timeBankListAllStaff = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LoadPeriod();
        LoadData();
    }

    /// <summary>
    /// The period posted in the date boxes (this month when none is), and the events and users the
    /// time bank is computed from: EventList holds the events on schemas the current user owns,
    /// FullEventList every event of the company in the period.
    /// </summary>
    private void LoadPeriod()
    {
        DateTime start, end;
        // If either posted box is missing or not a date, both fall back to the current month. A
        // valid start is not kept when the end is invalid.
        if (!DateTime.TryParse(Request.Form[tbDateStart.UniqueID], out start) || !DateTime.TryParse(Request.Form[tbDateEnd.UniqueID], out end))
        {
            start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            end = start.AddMonths(1).AddDays(-1);
        }
        DateStart = start;
        DateEnd = end;
        tbDateStart.Text = start.ToString("yyyy-MM-dd");
        tbDateEnd.Text = end.ToString("yyyy-MM-dd");

        string companyId = IxbeDex.CurrentUser.CompanyId;
        FullEventList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndCompanyForSalary(start, end, companyId).ToList();
        // A schema the current user does not own keeps its events in FullEventList but drops them
        // from EventList. AddUserHoursToTimeBank uses this difference.
        EventList = FullEventList.Where(ev => IxbeDex.CurrentUser.IsOwnerSchema(ev.FkSchemaId)).ToList();
        UserList = new Ixnerix.BusinessLogic.UserManger().GetUserListFromCompanyId(companyId, "");
        UserIdListFromEvents = EventList.Select(ev => ev.FkUserId).Distinct().ToList();
        UserListFromEvents = UserList.Where(u => UserIdListFromEvents.Contains(u.pkId)).ToList();
    }

    /// <summary>
    /// Assigning both sources before binding means each getter builds its list once, from the data
    /// LoadPeriod loaded.
    /// </summary>
    private void LoadData()
    {
        repTimeBankSummary.DataSource = TimeBankList;
        repTimeBankSummaryAllStaff.DataSource = TimeBankListAllStaff;
        repTimeBankSummary.DataBind();
        repTimeBankSummaryAllStaff.DataBind();
    }

    /// <summary>
    /// The argument is expected as "name:value". Anything empty or without exactly one colon is
    /// ignored, and unknown names do nothing.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument))
            return;

        string[] args = eventArgument.Split(':');
        if(args.Length != 2)
            return;

        switch (args[0])
        {
            case "setDate":
                SetDate();
                break;
            case "toggleAttested":
                // bool.Parse accepts only "true" or "false" in any case; any other value throws.
                bool showAttested = bool.Parse(args[1]);
                Session["showAttested"] = showAttested;
                SetDate();
                break;
        }
    }

    private void SetDate()
    {
        LoadData();
    }

    private List<TimeBankSummaryEntry> GenerateTimeBank()
    {
        List<TimeBankSummaryEntry> timeBankList = new List<TimeBankSummaryEntry>();

        if (UserListFromEvents != null)
        {
            foreach (tblUsers currentUser in UserListFromEvents)
            {
                timeBankList.Add(AddUserHoursToTimeBank(currentUser));
            }
        }

        return timeBankList;
    }

    private List<TimeBankSummaryEntry> GenerateTimeBankForNonScheduelledUsers()
    {
        List<TimeBankSummaryEntry> timeBankList = new List<TimeBankSummaryEntry>();

        if (UserList != null && UserIdListFromEvents != null)
        {
            // Users who appear in UserIdListFromEvents are left out, so nobody appears in both
            // repeaters.
            foreach (tblUsers currentUser in UserList.Where(u => (!UserIdListFromEvents.Contains(u.pkId) && u.IsActive) && !u.tblEmployeeGroup.isInternal))
            {
                timeBankList.Add(AddUserHoursToTimeBank(currentUser));
            }
        }

        return timeBankList;
    }

    /// <summary>
    /// The end date is inclusive, so one day is added before the subtraction. For a 30-day period:
    /// 30 / 7 = 4.2857 weeks, times 5 = 21.43 workdays, times 480 minutes per day = 10285.7, which
    /// truncates to 10285 minutes.
    /// </summary>
    private int GetEmploymentRateFromUser(tblUsers currentUser)
    {
        DateTime endDate = DateEnd.AddDays(+1).Date;
        DateTime startDate = DateStart.Date;
        TimeSpan timeSpane = endDate - startDate;

        decimal numberOfDays = timeSpane.Days;
        decimal numberOfWeeks = numberOfDays / 7;
        decimal numberOfDaysForWeeks = numberOfWeeks * 5;

        return (int)(numberOfDaysForWeeks * currentUser.workMinutesPerDay);
        
    }

    /// <summary>
    /// Räknar ut alla faktioska timmar
    /// </summary>
    private TimeBankSummaryEntry AddUserHoursToTimeBank(tblUsers currentUser)
    {
        TimeBankSummaryEntry entry = new TimeBankSummaryEntry();

        if (EventList != null && FullEventList != null)
        {
            var events = EventList.Where(ev => ev.FkUserId == currentUser.pkId).ToList();
            var fullEvents = FullEventList.Where(ev => ev.FkUserId == currentUser.pkId).ToList();
            entry.FirstName = currentUser.FirstName;
            entry.LastName = currentUser.LastName;
            entry.UserId = currentUser.pkId;
            entry.Ico = currentUser.Ico;
            entry.EmploymentRate = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(GetEmploymentRateFromUser(currentUser));
            entry.EmpGroup = currentUser.tblEmployeeGroup.name;
            // True only when every event the user has in the period lies on a schema the current
            // user owns.
            entry.FullAccess = events.Count == fullEvents.Count;

            // Only the first extended row is used. Without one, CurrentBank, TimeBankLastUpdate
            // and SuggestedNewBank stay null.
            tblUsersExtended row = currentUser.tblUsersExtended.FirstOrDefault();
            if (row != null)
            {
                entry.CurrentBank = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(row.timeBank);
                entry.TimeBankLastUpdate = row.timeBankLastUpdate.ToShortDateString();
            }
            double totMinScheduelled = events.Sum(e => (e.OriginalWorkEndDateTime - e.OriginalWorkStartDateTime).TotalMinutes);
            // Sum over int? skips event types whose BreakInMinutes is null. The same break total
            // is taken off both the attested and the scheduled minutes.
            int? totMinBreakInMinutes = events.Sum(e => e.tblEventType.BreakInMinutes);
            int bufferInt = 0;
            if (totMinBreakInMinutes != null)
                bufferInt = (int)totMinBreakInMinutes;
            double totMinAttested = events.Sum(e => (e.AttestedWorkEndDateTime - e.AttestedWorkStartDateTime).TotalMinutes);

            // Example: 2400 attested and 2280 scheduled minutes with 120 break minutes give 2280
            // attested and 2160 scheduled, so AttestedMinusScheduelled is 120 minutes.
            entry.AttestedHoursString = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes((int)(totMinAttested-bufferInt));
            entry.ScheduelledHoursString = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes((int)(totMinScheduelled-bufferInt));
            entry.AttestedMinusScheduelled = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes((int)(totMinAttested - bufferInt) - (int)(totMinScheduelled-bufferInt));
            entry.AttestedMinusEmploymentRate = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes((int)(totMinAttested - bufferInt) - GetEmploymentRateFromUser(currentUser));
            // The suggested bank is the stored bank plus the attested-minus-scheduled difference;
            // in the example above, a stored bank of 300 gives 420.
            if (row != null)
                entry.SuggestedNewBank = GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(row.timeBank + (int)(totMinAttested - bufferInt) - (int)(totMinScheduelled - bufferInt));
        }

        return entry;
    }

    /// <summary>
    /// One repeater row. Every duration is already formatted as a display string, so no arithmetic
    /// happens after binding.
    /// </summary>
    public class TimeBankSummaryEntry
    {
        public string Ico { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmpGroup { get; set; }
        public string UserId { get; set; }
        public string UnionDeal { get; set; }
        public string EmploymentRate { get; set; }
        public string ScheduelledHoursString { get; set; }
        public string AttestedHoursString { get; set; }
        public string AttestedMinusScheduelled { get; set; }
        public string AttestedMinusEmploymentRate { get; set; }
        public bool FullAccess { get; set; }
        public string CurrentBank { get; set; }
        public string TimeBankLastUpdate { get; set; }
        public string SuggestedNewBank { get; set; }
    }
}
