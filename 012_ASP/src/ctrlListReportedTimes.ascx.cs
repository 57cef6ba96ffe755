/*
 * Code-behind of a user control that lists, for each user, the reported work times of a date range
 * next to the planned schema times. The date range defaults to the current calendar month. On load
 * it resolves the company's internal customer id, creates repeating schema events for every week
 * of the range, and then binds the user repeater to UserList. StartDate, EndDate and the event,
 * time report and user lists are cached in fields on first read, so dates have to be set before
 * anything reads the lists. Schema events and time report rows are turned into CPAEvent rows,
 * keyed by customer, project, activity or absence prefixes, and MergeCPAForUser joins them per
 * user and day. The public Get methods turn one CPAEvent or an id into display strings: HH:mm
 * times, yyyy-MM-dd dates, CSS class names and hour totals summed from minutes.
 */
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
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_ctrlListReportedTimes : System.Web.UI.UserControl
{
    /// <summary>
    /// Set in Page_Load before any list is built. It is the key of the fallback "C_" row for schema
    /// events and time report rows that have no customer, project or activity.
    /// </summary>
    public string internalCustomerId;
    /// <summary>
    /// Lazy cache for MergedEventList. It stays null until first read. Assigning null through the
    /// property forces a rebuild on the next read.
    /// </summary>
    private List<CPAEvent> _MergedEventList = null;
    private List<tblUsers> _UserList = null;
    private List<tblTimeReportEvent> _TimeReportEventList = null;
    private List<tblEvent> _EventList = null;
    /// <summary>
    /// Null means "not chosen yet". The StartDate and EndDate getters then fill in the first or
    /// last day of the current month and keep that value for the rest of the request.
    /// </summary>
    private DateTime? _StartDate = null;
    private DateTime? _EndDate = null;
    /// <summary>
    /// Shared SchemaManager instance. It reads the schemas and absence types and creates the
    /// repeating schema events.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;

    public List<tblTimeReportEvent> userlistTR = new List<tblTimeReportEvent>();
    public List<tblEvent> userlistEV = new List<tblEvent>();
    public List<tblTimeReportEvent> projectlist = new List<tblTimeReportEvent>();
    public List<tblTimeReportEvent> customerlist = new List<tblTimeReportEvent>();

    /// <summary>
    /// Order matters here: internalCustomerId must exist before any CPA row is built, and the
    /// repeating events are created before LoadEvents first touches the lazy lists.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        List<tblTimeReportCompanyConfig> configs = new List<tblTimeReportCompanyConfig>();
        configs = TimeReportManager.Instance.GetConfigFromCompany(IxbeDex.CurrentUser.CompanyId);

        // Looked up from the current user's company id and the current company's name.
        internalCustomerId = TimeReportManager.Instance.GetInternalCustomerId(IxbeDex.CurrentUser.CompanyId, IxbeDex.CurrentCompany.GetCompany().Name);

        // Running this first means EventList is first read, and so loaded, only after the
        // CreateRepeatingEvents calls have been made for the period.
        rollOutEvents();
        LoadEvents();
    }

    /// <summary>
    /// Only the user repeater is bound here. Nested data is produced per user by the public methods
    /// that take a user id.
    /// </summary>
    private void LoadEvents()
    {
        DateTime date = StartDate;
        DateTime endDate = EndDate;

        // Reading UserList loads EventList and TimeReportEventList as a side effect. Both use the
        // StartDate and EndDate values current at this moment.
        repUserList.DataSource = UserList;
        repUserList.DataBind();
    }

    // creates the repeating schema events for every week in the period
    private void rollOutEvents()
    {
        // Every schema of the current user's company is rolled out over the same range of weeks.
        List<tblSchema> schemas = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
        DateTime weekStart = GlobalFunctions.GetMondayFromDate(StartDate);
        DateTime firstWeekStart = weekStart;
        // The week number is taken from the ISO week of the first week start and then increased by
        // one for each following week. It is not recomputed from later dates.
        int week = Convert.ToInt32(GlobalFunctions.getISOWeek(weekStart));
        int firstWeek = week;
        foreach (tblSchema schema in schemas)
        {
            // Week and week start are reset for each schema, so every schema starts at the same
            // first week.
            week = firstWeek;
            weekStart = firstWeekStart;
            // The do-while makes at least one call per schema even when the range is shorter than
            // a week. Example: if the first week start is the 1st of a 31-day month, calls are
            // made for the 1st, 8th, 15th, 22nd and 29th. The loop stops once the week start
            // reaches the 36th, which is past EndDate (the 31st at 00:00).
            do
            {
                sm.CreateRepeatingEvents(week, schema, weekStart, IxbeDex.CurrentUser.CompanyId);
                week++;
                weekStart = weekStart.AddDays(7);
            } while (weekStart < EndDate);
        }
    }

    /// <summary>
    /// Returns "attested" only for a non-null event whose isAttested is true. A null or unattested
    /// event gets "notAttested".
    /// </summary>
    public string GetAttestStatusClass(CPAEvent evt = null)
    {
        string cls = "notAttested";
        if(evt != null)
            if (evt.isAttested)
                cls = "attested";

        return cls;
    }

    /// <summary>
    /// Marks a row "notEqualSchemaTime" only when all four times are present, the event is not
    /// attested, and the reported start or end differs from the schema. The comparison uses the
    /// full DateTime, not just the clock time. Example: schema 08:00–17:00 against reported
    /// 08:00–16:30 on an unattested row gives "notEqualSchemaTime". The same times on an attested
    /// row, or a row missing any time, give "equalSchemaTime".
    /// </summary>
    public string GetSchemaEqualReportedStatusClass(CPAEvent evt = null)
    {
        string cls = "equalSchemaTime";
        if (evt != null)
            if (evt.schemaStartTime != null && evt.schemaEndTime != null && evt.startTime != null && evt.endTime != null)
                if ((evt.schemaStartTime != evt.startTime || evt.schemaEndTime != evt.endTime) && evt.isAttested == false)
                    cls = "notEqualSchemaTime";
        return cls;
    }

    /// <summary>
    /// The reverse of the attest state: "checked" for null or unattested events, an empty string
    /// for attested ones.
    /// </summary>
    public string GetChecked(CPAEvent evt = null)
    {
        string chk = "checked";
        if (evt != null)
            if (evt.isAttested)
                chk = "";

        return chk;
    }

    /// <summary>
    /// Picks the first start time present in this order: attested, reported, clocked staff time,
    /// schema. Only the attested value is used once the event is attested. Example: an attested
    /// event with no attestStartTime shows "" even if startTime is set. An unattested event with
    /// only a schema start of 07:30 shows "07:30".
    /// </summary>
    public string GetAttestStartTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.attestStartTime != null)
                return evt.attestStartTime.Value.ToString("HH:mm");
            else if (evt.startTime != null && evt.isAttested != true)
                return evt.startTime.Value.ToString("HH:mm");
            else if (evt.staffTimeStart != null && evt.isAttested != true)
                return evt.staffTimeStart.Value.ToString("HH:mm");
            else if (evt.schemaStartTime != null && evt.isAttested != true)
                return evt.schemaStartTime.Value.ToString("HH:mm");
            else
                return "";
        else
            return "";
    }
    /// <summary>
    /// Mirrors GetAttestStartTime for end times, with the same priority order and the same rule
    /// that an attested event shows only its attested end.
    /// </summary>
    public string GetAttestEndTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.attestEndTime != null)
                return evt.attestEndTime.Value.ToString("HH:mm");
            else if (evt.endTime != null && evt.isAttested != true)
                return evt.endTime.Value.ToString("HH:mm");
            else if (evt.staffTimeEnd != null && evt.isAttested != true)
                return evt.staffTimeEnd.Value.ToString("HH:mm");
            else if (evt.schemaEndTime != null && evt.isAttested != true)
                return evt.schemaEndTime.Value.ToString("HH:mm");
            else
                return "";
        else
            return "";
    }

    /// <summary>
    /// GetStartTime, GetEndTime and the schema and clocked variants below each format a single
    /// field as 24-hour "HH:mm". A null event or null field gives "".
    /// </summary>
    public string GetStartTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.startTime != null)
                return evt.startTime.Value.ToString("HH:mm");
        return "";
    }
    public string GetEndTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.endTime != null)
                return evt.endTime.Value.ToString("HH:mm");
        return "";
    }

    public string GetSchemaStartTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.schemaStartTime != null)
                return evt.schemaStartTime.Value.ToString("HH:mm");
        return "";
    }
    public string GetSchemaEndTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.schemaEndTime != null)
                return evt.schemaEndTime.Value.ToString("HH:mm");
        return "";
    }

    /// <summary>
    /// Clocked times are the staffTimeStart and staffTimeEnd values, which CreateCPAFromEvent
    /// copies from the event's first staff time row.
    /// </summary>
    public string GetClockedStartTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.staffTimeStart != null)
                return evt.staffTimeStart.Value.ToString("HH:mm");
        return "";
    }
    public string GetClockedEndTime(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.staffTimeEnd != null)
                return evt.staffTimeEnd.Value.ToString("HH:mm");
        return "";
    }

    /// <summary>
    /// Uses the reported date and falls back to the schema date, which covers schema-only rows.
    /// Both are formatted as yyyy-MM-dd.
    /// </summary>
    public string GetDate(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.date != null)
                return evt.date.Value.ToString("yyyy-MM-dd");
            else if (evt.schemaDate != null)
                return evt.schemaDate.Value.ToString("yyyy-MM-dd");
            else
                return "";
        else
            return "";
    }

    /// <summary>
    /// totalHours is treated as minutes, the same as in the month totals. It is turned into a
    /// string, parsed back to an int, and then formatted by MinutesToHoursNoRound.
    /// </summary>
    public string GetTotalHours(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.totalHours != null)
                return GlobalFunctions.MinutesToHoursNoRound(GlobalFunctions.StringToInt(evt.totalHours.Value.ToString())).ToString();

        return "";
    }

    /// <summary>
    /// Shows the attested total when present. Otherwise it falls back to the reported total, so an
    /// unattested row still shows its reported hours.
    /// </summary>
    public string GetAttTotal(CPAEvent evt = null)
    {
        if (evt != null)
            if (evt.attestTotalHours != null)
                return GlobalFunctions.MinutesToHoursNoRound(GlobalFunctions.StringToInt(evt.attestTotalHours.Value.ToString())).ToString();
            else
                return GetTotalHours(evt);

        return "";
    }

    // get hours from active user
    public string GetUserActualMonthTotalByUserId(string userid)
    {
        int minuteTotal = 0;
        // LINQ Sum over int? skips null values and returns 0 for no matching rows, so a user with
        // no rows gets 0 minutes. Every row's tblUsers is read, so each row needs its user loaded.
        if (TimeReportEventList.Where(e => e.tblUsers.pkId == userid).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblUsers.pkId == userid).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // get hours from active user
    public string GetUserAttestedMonthTotalByUserId(string userid)
    {
        int minuteTotal = 0;
        // Only rows flagged isAttested count, and they are summed by attestTotalHours rather than
        // totalHours.
        if (TimeReportEventList.Where(e => e.tblUsers.pkId == userid && e.isAttested == true).Sum(e => e.attestTotalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblUsers.pkId == userid && e.isAttested == true).Sum(e => e.attestTotalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    public string GetUserMonthAbsenceTotalByUserId(string userid)
    { 
        int minuteTotal = 0;
        // Absence rows are those with a tblAbsence. They are summed on totalHours like the other
        // totals.
        if (TimeReportEventList.Where(e => e.tblUsers.pkId == userid && e.tblAbsence != null).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblUsers.pkId == userid && e.tblAbsence != null).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // get hours from active user
    public string GetUserMonthTotalByUserId(string userid)
    {
        int minuteTotal = 0;
        // Counts only non-absence rows, so this total plus the absence total equals the actual
        // total. Example: 480 worked minutes plus 240 absence minutes give an actual total of 720
        // minutes.
        if (TimeReportEventList.Where(e => e.tblUsers.pkId == userid && e.tblAbsence == null).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblUsers.pkId == userid && e.tblAbsence == null).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // gets user total by global monthlist
    public string GetUserMonthTotalByCustomerId(string customerid, string userId)
    {
        // Rows without a customer are skipped before the id comparison.
        int minuteTotal = 0;
        if (TimeReportEventList.Where(e => e.tblCustomer != null && e.tblCustomer.pkId == customerid && e.tblUsers.pkId == userId).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblCustomer != null && e.tblCustomer.pkId == customerid && e.tblUsers.pkId == userId).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // gets user total by global monthlist
    public string GetUserMonthTotalByProjectId(string projectId, string userId)
    {
        int minuteTotal = 0;
        if (TimeReportEventList.Where(e => e.tblProject != null && e.tblProject.pkId == projectId && e.tblUsers.pkId == userId).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblProject != null && e.tblProject.pkId == projectId && e.tblUsers.pkId == userId).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // gets user total by global monthlist
    public string GetUserMonthTotalByProjectActivityId(string projectActivityId, string userId)
    {
        int minuteTotal = 0;
        if (TimeReportEventList.Where(e => e.tblProjectActivity != null && e.tblProjectActivity.pkId == projectActivityId && e.tblUsers.pkId == userId).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblProjectActivity != null && e.tblProjectActivity.pkId == projectActivityId && e.tblUsers.pkId == userId).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }



    // gets months total by customerid
    public string GetMonthTotalByCustomerId(string customerid)
    {
        int minuteTotal = 0;
        // Unlike the per-user variants above, this sums every user's rows for the customer. The
        // project and activity totals below work the same way.
        if (TimeReportEventList.Where(e => e.tblCustomer != null && e.tblCustomer.pkId == customerid).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblCustomer != null && e.tblCustomer.pkId == customerid).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }
    // gets months total by projectid
    public string GetMonthTotalByProjectId(string projectId)
    {
        int minuteTotal = 0;
        if (TimeReportEventList.Where(e => e.tblProject != null && e.tblProject.pkId == projectId).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblProject != null && e.tblProject.pkId == projectId).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // Gets months total by projectActivtyid
    public string GetMonthTotalByProjectActivityId(string projectActivityId)
    {
        int minuteTotal = 0;
        if (TimeReportEventList.Where(e => e.tblProjectActivity != null && e.tblProjectActivity.pkId == projectActivityId).Sum(e => e.totalHours) != null)
            minuteTotal = TimeReportEventList.Where(e => e.tblProjectActivity != null && e.tblProjectActivity.pkId == projectActivityId).Sum(e => e.totalHours).Value;
        return GlobalFunctions.MinutesToHoursNoRound(minuteTotal);
    }

    // gets all userids connected to a projectid rapport
    public List<tblTimeReportEvent> GetUsersByProjectId(string projectId)
    {
        List<tblTimeReportEvent> userlist = new List<tblTimeReportEvent>();

        // Returns time report rows, not users, matched on FkProjectId. ToList never yields null,
        // so a project with no rows gives an empty list.
        userlist = TimeReportEventList.Where(e => e.FkProjectId == projectId).Distinct().ToList();
        if (userlist != null)
            return userlist;
        else
            return null;
    }

    // gets all userids connected to a projectactivityid rapport
    public List<tblTimeReportEvent> GetUsersByProjectActivityId(string projectActivityId)
    {
        List<tblTimeReportEvent> userlist = new List<tblTimeReportEvent>();

        // Same as GetUsersByProjectId, matched on FkProjectActivityId instead.
        userlist = TimeReportEventList.Where(e => e.FkProjectActivityId == projectActivityId).Distinct().ToList();
        if (userlist != null)
            return userlist;
        else
            return null;
    }


    // get all time report events connected to absence for a userId
    public List<CPAEvent> GetAbsenceByUserId(string userId)
    {
        // Filters the merged list, so reading it builds MergedEventList on first use.
        return MergedEventList.Where(e => e.uid == userId && e.hasAbsence).ToList();
    }

    // gets the absence name
    public string GetAbsenceName(int absId)
    {
        // Reloads every absence type on each call and matches on the id's string form.
        string name = "";
        List<tblAbsence> Absences = new List<tblAbsence>();
        Absences = sm.ListAllAbsenceTypes();
        List<ComboBoxList> cbl = new List<ComboBoxList>();
        foreach (tblAbsence a in Absences)
        {
            cbl.Add(new ComboBoxList { CPA = a.pkId.ToString(), CPAName = a.absenceName });
        }
        // An id with no matching absence type makes FirstOrDefault return null, and reading
        // CPAName then throws.
        name = cbl.Where(e => e.CPA == absId.ToString()).FirstOrDefault().CPAName;

        return name;
    }

    // get all schema events connected to absence for a userId, only active user
    public List<CPAEvent> GetSchemaEventsByUserId(string userId)
    {
        var elist = new List<tblEvent>();
        // Only the given user's schema events are used, in dateStart order, which is the order the
        // CPA rows are built in.
        elist = EventList.Where(e => e.FkUserId == userId).OrderBy(e => e.dateStart).ToList();

        var cpaList = new List<CPAEvent>();
        if (elist != null)
        {
            foreach (tblEvent item in elist)
            {
                // An event with at least one absence link becomes an "F_" row keyed by the first
                // link's absence id. GetAbsenceName is called twice for it, so the absence types
                // are loaded twice.
                if (item.tblEventAbsence.Count != 0)
                {
                    int absId = item.tblEventAbsence.FirstOrDefault().FkAbsenceId;
                    cpaList.Add(new CPAEvent
                    {
                        CPA = "F_" + item.tblEventAbsence.FirstOrDefault().FkAbsenceId.ToString(),
                        CPAName = GetAbsenceName(absId),
                        schemaCPA = "F_" + item.tblEventAbsence.FirstOrDefault().FkAbsenceId.ToString(),
                        schemaCPAName = GetAbsenceName(absId),
                        schemaStartTime = item.WorkStartDateTime,
                        schemaEndTime = item.WorkEndDateTime,
                        schemaDate = item.dateStart,
                        uid = item.tblUsers.pkId,
                        userName = item.tblUsers.FullName
                    });
                }
                else // eventtype
                {
                    // The four branches below exclude one another. CPA is keyed by the activity,
                    // project or customer id, while schemaCPA is keyed by the event's own pkId.
                    // The activity branch also reads the customer and project names, so those must
                    // be loaded for it.
                    if (item.tblEventType.tblProjectActivity != null)
                        cpaList.Add(new CPAEvent
                        {
                            CPA = "A_" + item.tblEventType.tblProjectActivity.pkId,
                            CPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName + " - " + item.tblEventType.tblProjectActivity.activityName,
                            schemaCPA = "A_" + item.pkId,
                            schemaCPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName + " - " + item.tblEventType.tblProjectActivity.activityName,
                            schemaStartTime = item.WorkStartDateTime,
                            schemaEndTime = item.WorkEndDateTime,
                            schemaDate = item.dateStart,
                            uid = item.tblUsers.pkId,
                            userName = item.tblUsers.FullName
                        });
                    if (item.tblEventType.tblProjectActivity == null && item.tblEventType.tblProject != null)
                        cpaList.Add(new CPAEvent
                        {
                            CPA = "P_" + item.tblEventType.tblProject.pkId,
                            CPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName,
                            schemaCPA = "P_" + item.pkId,
                            schemaCPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName,
                            schemaStartTime = item.WorkStartDateTime,
                            schemaEndTime = item.WorkEndDateTime,
                            schemaDate = item.dateStart,
                            uid = item.tblUsers.pkId,
                            userName = item.tblUsers.FullName
                        });
                    if (item.tblEventType.tblProjectActivity == null && item.tblEventType.tblProject == null && item.tblEventType.tblCustomer != null)
                        cpaList.Add(new CPAEvent
                        {
                            CPA = "C_" + item.tblEventType.tblCustomer.pkId,
                            CPAName = item.tblEventType.tblCustomer.customerName,
                            schemaCPA = "C_" + item.pkId,
                            schemaCPAName = item.tblEventType.tblCustomer.customerName,
                            schemaStartTime = item.WorkStartDateTime,
                            schemaEndTime = item.WorkEndDateTime,
                            schemaDate = item.dateStart,
                            uid = item.tblUsers.pkId,
                            userName = item.tblUsers.FullName
                        });
                    // An event type with no customer, project or activity is filed under the
                    // company's internal customer, with empty names and an empty schemaCPA.
                    if (item.tblEventType.tblProjectActivity == null && item.tblEventType.tblProject == null && item.tblEventType.tblCustomer == null)
                        cpaList.Add(new CPAEvent
                        {
                            CPA = "C_" + internalCustomerId,
                            CPAName = "",
                            schemaCPA = "",
                            schemaCPAName = "",
                            schemaStartTime = item.WorkStartDateTime,
                            schemaEndTime = item.WorkEndDateTime,
                            schemaDate = item.dateStart,
                            uid = item.tblUsers.pkId,
                            userName = item.tblUsers.FullName
                        });
                }
            }

            return cpaList;
        }
        else
            return null;
    }

    // get all merged events without absence for a userId
    public List<CPAEvent> GetEventsByUserId(string userId)
    {
        return MergedEventList.Where(e => e.uid == userId && !e.hasAbsence).ToList();
    }

    // Get all projects connected to a userid (also adds schema)
    public List<CPAEvent> GetProjectsByUserId(string userId)
    {

        // Keeps the user's non-absence rows whose totalHours and attestTotalHours are not 0. A
        // null value passes, because null != 0 is true. The rows are sorted by date.
        var timeEventList = TimeReportEventList.Where(e => e.FkUserId == userId && e.totalHours != 0 && e.attestTotalHours != 0 && e.FkAbsenceId == null).OrderBy(e => e.date).ToList();

        // Schema rows for the same user. They are merged with the reported rows below.
        var schemaCPAList = GetSchemaEventsByUserId(userId);

        var CPAList = new List<CPAEvent>();

        if (timeEventList != null)
        {
            foreach (tblTimeReportEvent item in timeEventList)
            {
                // Unlike the schema rows, the CPA key here uses the time report row's own pkId, so
                // two rows for the same project get different keys.
                if (item.tblProjectActivity != null)
                    CPAList.Add(new CPAEvent
                    {
                        CPA = "A_" + item.pkId,
                        CPAName = item.tblCustomer.customerName + " - " + item.tblProject.projectName + " - " + item.tblProjectActivity.activityName,
                        totalHours = item.totalHours,
                        startTime = item.startTime,
                        endTime = item.endTime,
                        date = item.date,
                        attestTotalHours = item.attestTotalHours,
                        attestStartTime = item.attestStartTime,
                        attestEndTime = item.attestEndTime,
                        uid = item.tblUsers.pkId,
                        userName = item.tblUsers.FullName,
                        eventId = item.pkId,
                        isAttested = item.isAttested
                    });
                if (item.tblProjectActivity == null && item.tblProject != null)
                    CPAList.Add(new CPAEvent
                    {
                        CPA = "P_" + item.pkId,
                        CPAName = item.tblCustomer.customerName + " - " + item.tblProject.projectName,
                        totalHours = item.totalHours,
                        startTime = item.startTime,
                        endTime = item.endTime,
                        date = item.date,
                        attestTotalHours = item.attestTotalHours,
                        attestStartTime = item.attestStartTime,
                        attestEndTime = item.attestEndTime,
                        uid = item.tblUsers.pkId,
                        userName = item.tblUsers.FullName,
                        eventId = item.pkId,
                        isAttested = item.isAttested
                    });
                if (item.tblProjectActivity == null && item.tblProject == null && item.tblCustomer != null)
                    CPAList.Add(new CPAEvent
                    {
                        CPA = "C_" + item.pkId,
                        CPAName = item.tblCustomer.customerName,
                        totalHours = item.totalHours,
                        startTime = item.startTime,
                        endTime = item.endTime,
                        date = item.date,
                        attestTotalHours = item.attestTotalHours,
                        attestStartTime = item.attestStartTime,
                        attestEndTime = item.attestEndTime,
                        uid = item.tblUsers.pkId,
                        userName = item.tblUsers.FullName,
                        eventId = item.pkId,
                        isAttested = item.isAttested
                    });
                if (item.tblProjectActivity == null && item.tblProject == null && item.tblCustomer == null)
                    CPAList.Add(new CPAEvent
                    {
                        CPA = "C_" + internalCustomerId,
                        CPAName = "",
                        totalHours = item.totalHours,
                        startTime = item.startTime,
                        endTime = item.endTime,
                        date = item.date,
                        attestTotalHours = item.attestTotalHours,
                        attestStartTime = item.attestStartTime,
                        attestEndTime = item.attestEndTime,
                        uid = item.tblUsers.pkId,
                        userName = item.tblUsers.FullName,
                        eventId = item.pkId,
                        isAttested = item.isAttested
                    });
            }

            // Schema rows whose CPA string is exactly 3 or 4 characters long are dropped. The rest
            // are sorted by schema start and the reported rows by reported start, then merged
            // through MergeCPALists.
            var mergedCPAList = MergeCPALists(schemaCPAList.Where(e => e.CPA.Length != 3 && e.CPA.Length != 4).OrderBy(e => e.schemaStartTime).ToList(), CPAList.OrderBy(e => e.startTime).ToList());

            return mergedCPAList;
        }
        else
            return null;
    }

    /// <summary>
    /// Starts from all reported rows and then adds the schema. If a schema day has no reported row,
    /// the schema becomes a row of its own with a new Guid as eventId. If it does, the schema times
    /// are attached to one reported row of that day. Every reported row must have a date, and every
    /// schema row a schemaStartTime or a schemaDate, because both are read with .Value.
    /// </summary>
    public List<CPAEvent> MergeCPAForUser(List<CPAEvent> schemalist, List<CPAEvent> trlist)
    {
        // The result begins with every reported row unchanged. Schema items are then attached to
        // those rows or appended after them.
        var newlist = new List<CPAEvent>();
        // take the fromfakeschema time list
        newlist.AddRange(trlist);
        // Each lookup also sees rows added or replaced earlier in this loop. Example: one reported
        // row and two schema items on the same day. The first schema item attaches to the reported
        // row, setting its schemaStartTime. The second then finds no row of that day whose
        // schemaStartTime is still null, so it becomes a row of its own.
        foreach (CPAEvent item in schemalist)
        {
            // if the item date in the fake schema list doesnt exist in the real time rep list, add the item
            if (!newlist.Exists(e => e.date.Value.Date == (item.schemaStartTime ?? item.schemaDate).Value.Date))
            {
                // fix for absence that doesnt have a schemaStarttime
                DateTime evDate;
                // Schema rows built in this control never set date, so in practice evDate is
                // schemaDate. If both are null, the cast throws.
                if (item.date == null)
                    evDate = (DateTime)item.schemaDate;
                else
                    evDate = (DateTime)item.date;
                // The appended row gets a fresh Guid as eventId, so it cannot clash with a
                // reported row's pkId. It carries over the schema, staff and desired times.
                newlist.Add(new CPAEvent
                {
                    CPA = item.CPA,
                    eventId = Guid.NewGuid().ToString(),
                    CPAName = item.CPAName,
                    date = evDate,
                    schemaCPA = item.schemaCPA,
                    schemaCPAName = item.schemaCPAName,
                    schemaStartTime = item.schemaStartTime,
                    schemaEndTime = item.schemaEndTime,
                    schemaDate = item.schemaDate,
                    uid = item.uid,
                    userName = item.userName,

                    hasAbsence = item.hasAbsence,

                    staffTimeStart = item.staffTimeStart,
                    staffTimeEnd = item.staffTimeEnd,

                    startTime = item.startTime,
                    endTime = item.endTime
                });
            }
            else
            {
                // else if the item exist, just update the schemastarttimes and schemaenddate to the real timereport list item
                List<CPAEvent> newItemList = new List<CPAEvent>();
                // Only a row of that day with no schema attached yet can take this schema. This
                // keeps a second schema item from overwriting the first one's times.
                var index = newlist.FindIndex(e => e.date.Value.Date == (item.schemaStartTime ?? item.schemaDate).Value.Date && e.schemaStartTime == null);
                // The row is replaced by a new object rather than edited. It keeps its own key,
                // eventId, reported and attested values, and takes the staff times and schema
                // fields from the schema item.
                if (index >= 0)
                    newlist[index] = new CPAEvent
                    {
                        CPA = newlist[index].CPA,
                        eventId = newlist[index].eventId,
                        CPAName = newlist[index].CPAName,
                        totalHours = newlist[index].totalHours,
                        startTime = newlist[index].startTime,
                        endTime = newlist[index].endTime,
                        date = newlist[index].date,
                        attestTotalHours = newlist[index].attestTotalHours,
                        attestStartTime = newlist[index].attestStartTime,
                        attestEndTime = newlist[index].attestEndTime,
                        
                        staffTimeStart = item.staffTimeStart,
                        staffTimeEnd = item.staffTimeEnd,

                        schemaCPA = item.schemaCPA,
                        schemaCPAName = item.schemaCPAName,
                        schemaStartTime = item.schemaStartTime,
                        schemaEndTime = item.schemaEndTime,
                        schemaDate = item.schemaDate,
                        
                        uid = newlist[index].uid,
                        userName = newlist[index].userName,
                        isAttested = newlist[index].isAttested,
                        hasAbsence = newlist[index].hasAbsence
                    };
                else
                {
                    // fix for absence that doesnt have schemaStarttime
                    DateTime evDate;
                    // Same date choice as above, for a day whose rows all have a schema already.
                    if (item.date == null)
                        evDate = (DateTime)item.schemaDate;
                    else
                        evDate = (DateTime)item.date;

                    // Unlike the first append above, this one copies no staff times and no start
                    // or end times, only the schema side.
                    newlist.Add(new CPAEvent
                    {
                        CPA = item.CPA,
                        eventId = Guid.NewGuid().ToString(),
                        CPAName = item.CPAName,
                        date = evDate,
                        schemaCPA = item.schemaCPA,
                        schemaCPAName = item.schemaCPAName,
                        schemaStartTime = item.schemaStartTime,
                        schemaEndTime = item.schemaEndTime,
                        schemaDate = item.schemaDate,
                        uid = item.uid,
                        userName = item.userName,
                        hasAbsence = item.hasAbsence
                    });
                }
                    
            }
        }
        // The order is reported rows first, then appended schema rows in schemalist order.
        // MergeCPALists sorts the combined result.
        return newlist;
    }

    // Merges the schemalist and emplist
    public List<CPAEvent> MergeCPALists(List<CPAEvent> schemalist, List<CPAEvent> trlist)
    {
        // Rows are grouped through UserList. A schema or reported row whose uid matches no user in
        // UserList is left out of the result.
        var newlist = new List<CPAEvent>();

        //merge list by user
        foreach (tblUsers user in UserList)
        {
            // Each user's schema and reported rows are merged separately, so one user's schema can
            // never attach to another user's reported row.
            newlist.AddRange(MergeCPAForUser(schemalist.Where(s => s.uid == user.pkId).ToList(), trlist.Where(e => e.uid == user.pkId).ToList()));
        }

        // Every row needs a date, and rows appended by MergeCPAForUser always get one. OrderBy is
        // stable, so rows on the same date keep their per-user order.
        return newlist.OrderBy(e => e.date.Value).ToList();
    }

    // one to many relations between clients and users
    protected void repCustomerUserList_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Wraps the bound row in a one-item list so the nested repeater can bind to it. The
        // DataItem must be a tblTimeReportEvent, or the cast throws.
        List<tblTimeReportEvent> data = new List<tblTimeReportEvent>();
        data.Add((tblTimeReportEvent)e.Item.DataItem);

        Repeater rep2 = e.Item.FindControl("repCustomerUserList") as Repeater;

       // The nested repeater shows the row only when it has a project. Otherwise it is bound to an
       // empty sequence and renders nothing.
       rep2.DataSource = data.Where(f => f.tblProject != null);
        rep2.DataBind();
    }


    #region Props

    /// <summary>
    /// Needed a method that creates CPA Objects from time report events, depending
    /// on data in the time report event any one of three things can happen. 
    /// Depending on if the data from business case should be prioritized.
    /// First up we check if the timereportevent also has some information on project activity,
    /// the objects activity information is prioritized. Secondly - we check if there is a project,
    /// but no project activity, is there no customer information? Yes - then we populate the CPA with
    /// only the project information that it has. Not - then we populate the CPA with only the customer information.
    /// Any information on previous objects are overwritten. One cannot have a project activity without a project or customer.
    /// One cannot have a project without a customer. CPA = CustomerProject(Activity), prioritized.
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private CPAEvent CreateCPAFromEvent(tblEvent item)
    {
        // The absence path replaces this object entirely. The staff and schema fields below are
        // still set on whichever object results.
        CPAEvent cpa = new CPAEvent();

        // if we have an absence
        if (item.tblEventAbsence.Count != 0)
        {
            // The absence path leaves out the event type, so no customer, project or activity data
            // is read for absence events.
            cpa = CreateCPAAbsenceFromEvent(item);
        }
        else // eventtype
        {
            // Exactly one of the branches below runs. The else-if at the end pairs with the
            // customer check, so it only catches event types with no activity, project or
            // customer.
            if (item.tblEventType.tblProjectActivity != null)
            {
                cpa.CPA = "A_" + item.tblEventType.tblProjectActivity.pkId;
                cpa.CPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName + " - " + item.tblEventType.tblProjectActivity.activityName;
                cpa.schemaCPA = "A_" + item.pkId;
                cpa.schemaCPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName + " - " + item.tblEventType.tblProjectActivity.activityName;
            }
            if (item.tblEventType.tblProjectActivity == null && item.tblEventType.tblProject != null)
            {
                cpa.CPA = "P_" + item.tblEventType.tblProject.pkId;
                cpa.CPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName;
                cpa.schemaCPA = "P_" + item.pkId;
                cpa.schemaCPAName = item.tblEventType.tblCustomer.customerName + " - " + item.tblEventType.tblProject.projectName;
            }
            if (item.tblEventType.tblProjectActivity == null && item.tblEventType.tblProject == null && item.tblEventType.tblCustomer != null)
            {
                cpa.CPA = "C_" + item.tblEventType.tblCustomer.pkId;
                cpa.CPAName = item.tblEventType.tblCustomer.customerName;
                cpa.schemaCPA = "C_" + item.pkId;
                cpa.schemaCPAName = item.tblEventType.tblCustomer.customerName;
            }
            else if (item.tblEventType.tblProjectActivity == null && item.tblEventType.tblProject == null)
            {
                cpa.CPA = "C_" + internalCustomerId;
                cpa.CPAName = "";
                cpa.schemaCPA = "";
                cpa.schemaCPAName = "";
            }
        }


        // Only the first staff time row is used. Its clocked in and out times go to staffTimeStart
        // and staffTimeEnd, and its desired times become the row's startTime and endTime.
        if (item.tblStaffTime.Count > 0)
        {
            cpa.staffTimeStart = item.tblStaffTime.FirstOrDefault().DateIn;
            cpa.staffTimeEnd = item.tblStaffTime.FirstOrDefault().DateOut;
            cpa.startTime = item.tblStaffTime.FirstOrDefault().DateInDesired;
            cpa.endTime = item.tblStaffTime.FirstOrDefault().DateOutDesired;
        }

        // No date is set here, which is why MergeCPAForUser falls back to schemaDate for these
        // rows.
        cpa.schemaStartTime = item.WorkStartDateTime;
        cpa.schemaEndTime = item.WorkEndDateTime;
        cpa.schemaDate = item.dateStart;
        cpa.uid = item.tblUsers.pkId;
        cpa.userName = item.tblUsers.FullName;

        return cpa;
    }

    /// <summary>
    /// Creates a CPA object from an absent event (an event with an event absence attached to it)
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private CPAEvent CreateCPAAbsenceFromEvent(tblEvent item)
    {
        CPAEvent cpa;
        // The caller runs this only when the event has at least one absence link, so
        // FirstOrDefault is not null here.
        int absId = item.tblEventAbsence.FirstOrDefault().FkAbsenceId;
        cpa = new CPAEvent
        {
            CPA = "F_" + item.tblEventAbsence.FirstOrDefault().FkAbsenceId.ToString(),
            CPAName = GetAbsenceName(absId),
            schemaCPA = "F_" + item.tblEventAbsence.FirstOrDefault().FkAbsenceId.ToString(),
            schemaCPAName = GetAbsenceName(absId),
        };

        return cpa;
    }

    #region CreateCPAFromTimeReportEvent
    /// <summary>
    /// Needed a method that creates CPA Objects from time report events, depending
    /// on data in the time report event any one of three things can happen. 
    /// Depending on if the data from business case should be prioritized.
    /// First up we check if the timereportevent also has some information on project activity,
    /// the objects activity information is prioritized. Secondly - we check if there is a project,
    /// but no project activity, is there no customer information? Yes - then we populate the CPA with
    /// only the project information that it has. Not - then we populate the CPA with only the customer information.
    /// Any information on previous objects are overwritten. One cannot have a project activity without a project or customer.
    /// One cannot have a project without a customer. CPA = CustomerProject(Activity), prioritized.
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private CPAEvent CreateCPAFromTimeReportEvent(tblTimeReportEvent item)
    {
        // The branches below can overwrite one another. Example: an absence row that also has a
        // customer first gets "F_" plus its absence id, then ends up keyed "C_" plus its own pkId
        // with the customer name. A row with none of the four gets no CPA at all.
        CPAEvent cpa = new CPAEvent();

        if (item.tblAbsence != null)
        {
            cpa.CPA = "F_" + item.FkAbsenceId;
            cpa.CPAName = item.tblAbsence.absenceName;
        }
        if (item.tblProjectActivity != null)
        {
            cpa.CPA = "A_" + item.pkId;
            cpa.CPAName = item.tblCustomer.customerName + " - " + item.tblProject.projectName + " - " + item.tblProjectActivity.activityName;
        }
        if (item.tblProjectActivity == null && item.tblProject != null)
        {
            cpa.CPA = "P_" + item.pkId;
            cpa.CPAName = item.tblCustomer.customerName + " - " + item.tblProject.projectName;
        }
        if (item.tblProjectActivity == null && item.tblProject == null && item.tblCustomer != null)
        {
            cpa.CPA = "C_" + item.pkId;
            cpa.CPAName = item.tblCustomer.customerName;
        }

        // The reported, attested and user fields are copied whatever branch ran. eventId is the
        // row's own pkId.
        cpa.totalHours = item.totalHours;
        cpa.startTime = item.startTime;
        cpa.endTime = item.endTime;
        cpa.date = item.date;
        cpa.attestTotalHours = item.attestTotalHours;
        cpa.attestStartTime = item.attestStartTime;
        cpa.attestEndTime = item.attestEndTime;
        cpa.uid = item.tblUsers.pkId;
        cpa.userName = item.tblUsers.FullName;
        cpa.eventId = item.pkId;
        cpa.isAttested = item.isAttested;

        return cpa;
    }
    #endregion

    /// <summary>
    /// One CPA row per event, in EventList order, for all users.
    /// </summary>
    private List<CPAEvent> CreateCPAListFromEventList()
    {
        var newlist = new List<CPAEvent>();
        foreach (tblEvent item in EventList)
            newlist.Add(CreateCPAFromEvent(item));

        return newlist;
    }

    /// <summary>
    /// One CPA row per time report row, with no filtering on hours or absence, unlike
    /// GetProjectsByUserId.
    /// </summary>
    private List<CPAEvent> CreateCPAListFromTimeReportList()
    {
        var newlist = new List<CPAEvent>();
        foreach (tblTimeReportEvent item in TimeReportEventList)
        {
            newlist.Add(CreateCPAFromTimeReportEvent(item)); 
        }
    
        return newlist;
    }

    /// <summary>
    /// Schema rows come from every event in the period and reported rows from every time report
    /// row. Both are then merged per user and day.
    /// </summary>
    public List<CPAEvent> MergeAllEventsIntoList()
    {
        return MergeCPALists(CreateCPAListFromEventList(), CreateCPAListFromTimeReportList());
    }

    public List<CPAEvent> MergedEventList
    {
        get
        {
            // Built once on first read and reused by GetAbsenceByUserId and GetEventsByUserId.
            // Assigning null forces a rebuild.
            if (_MergedEventList == null)
                _MergedEventList = MergeAllEventsIntoList();
            
            return _MergedEventList;
        }
        set
        {
            _MergedEventList = value;
        }
    }

    public DateTime StartDate
    {
        get
        {
            // Defaults to midnight on the first day of the current month.
            if (!_StartDate.HasValue)
                _StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            return _StartDate.Value;
        }
        set
        {
            _StartDate = value;
        }
    }

    public DateTime EndDate
    {
        get
        {
            // Defaults to midnight at the start of the last day of the current month. Example: in
            // a 30-day month this is the 30th at 00:00.
            if (!_EndDate.HasValue)
                _EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

            return _EndDate.Value;
        }
        set
        {
            _EndDate = value;
        }
    }

    public List<tblUsers> UserList
    {
        get
        {
            if (_UserList == null)
            {
                // Joins the users of schema events and time report rows, event users first, and
                // removes duplicates with UserIdComparer. Reading this loads both lists.
                _UserList = EventList.Select(e => e.tblUsers).Concat(TimeReportEventList.Select(t => t.tblUsers)).Distinct(new UserIdComparer()).ToList();
            }
            return _UserList;
        }
        set
        {
            _UserList = value;
        }
    }

    public List<tblTimeReportEvent> TimeReportEventList 
    {
        get
        {
            if (_TimeReportEventList == null)
            {
                // Loaded for the current user's company between StartDate and EndDate as they
                // stand at first read. Later date changes do not reload it unless it is reset to
                // null.
                _TimeReportEventList = TimeReportManager.Instance.GetTimeReportListByCompany(StartDate, EndDate, IxbeDex.CurrentUser.CompanyId);
            }
            return _TimeReportEventList;
        }
        set
        {
            _TimeReportEventList = value;
        }
    }

    public List<tblEvent> EventList
    {
        get
        {
            if (_EventList == null)
            {
                // Loaded for the current user's company and the period, with the same first-read
                // caching as TimeReportEventList.
                _EventList = EventDB.Instance.GetEventFromDateIdAndCompanyForReport(StartDate, EndDate, IxbeDex.CurrentUser.CompanyId);
            }
            return _EventList;
        }
        set
        {
            _EventList = value;
        }
    }
    #endregion
}
