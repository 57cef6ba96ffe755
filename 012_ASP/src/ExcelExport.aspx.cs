/*
 * Builds a salary spreadsheet for one union deal and one period and sends it to the browser as a
 * file download. Page_Load reads the query string and settles the period. LoadExcelData then picks
 * the deal's event list and splits it into groups by the chosen ordering. For each group it adds
 * one sheet object with a row per user, holding per-event hours, OB sums and year totals. The
 * lazily loaded lists are cached for the request and read dateStart and dateEnd, so the dates must
 * be set before any list is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Globalization;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic.Administration;
using System.Transactions;

using System.Web.Script.Serialization;



public partial class Ajax_export_ExcelExport : System.Web.UI.Page
{
    /// <summary>
    /// Holds one sheet object per sort group. LoadExcelData adds each one before filling its rows,
    /// and GenerateExcelFile passes the whole list to the report writer.
    /// </summary>
    List<Excel.ExcelObjectSaleryListNew> excelData = new List<Excel.ExcelObjectSaleryListNew>();
    public string SelectedUnionDeal = IxbeDex.CurrentCompany.GetCompany().fkUnionDealId.ToString(CultureInfo.InvariantCulture);
    /// <summary>
    /// Selects the grouping. "0" through "5" each pick a branch in the three grouping methods. Any
    /// other value, including null when orderByIndex is absent from the query, takes the same path
    /// as "0".
    /// </summary>
    public string ddlOrderByIndex = "0";

    SchemaManager sm = SchemaManager.Instance;

    DateTime dateStart;
    DateTime dateEnd;

    Excel.ExcelObjectSaleryListNew currentExcelList;

    /// <summary>
    /// Set by SetCurrentList to four plus the deal's OB type count, so three OB types give 7.
    /// </summary>
    public int colspan = 0;
    public int GetCurrentUser;
    public string CurrentSortGroup;

    /// <summary>
    /// Per-user accumulators. LoadExcelData resets them at the start of each user and folds each of
    /// that user's events into them.
    /// </summary>
    private decimal TotalTotalHours;
    private decimal TotalHours;
    private decimal TotalFlex;
    private decimal TotalEjOB;
    private decimal TotalAbsence;
    private decimal TotalVAB;
    private decimal TotalSickness;
    private decimal TotalSickness80;
    private decimal TotalVaccation;
    private decimal TotalLeaveAbsence;
    private decimal TotalOBAfterPercentAdjustment;
    private decimal TotalKalkHours;


    #region pageload
    protected void Page_Load(object sender, EventArgs e)
    {
        var selectedUnionDealId = IxbeDex.CurrentCompany.GetCompany().fkUnionDealId;
        ddlOrderByIndex = Request.QueryString["orderByIndex"];
        var ddlOrderByName = Request.QueryString["orderByName"];
        // uname is only used as a label on each sheet. The deal itself is chosen by uid.
        var selectedUnionDeal = Request.QueryString["uname"];
        // When uid fails to parse, the company's default deal is kept.
        int parsedUnionDealId;
        if (int.TryParse(Request.QueryString["uid"], out parsedUnionDealId))
            selectedUnionDealId = parsedUnionDealId;
        var dateStartString = Request.QueryString["dateStart"];
        var dateEndString = Request.QueryString["dateEnd"];
        // TryParse writes straight into the dateStart and dateEnd fields, which the lazy event
        // lists read later. If either string is empty or fails to parse, both are replaced by the
        // current calendar month: day 1 through one month later minus a day, which is day 30 in a
        // 30-day month.
        if (string.IsNullOrEmpty(dateStartString) || string.IsNullOrEmpty(dateEndString) || !DateTime.TryParse(dateStartString, out dateStart) || !DateTime.TryParse(dateEndString, out dateEnd))
        {
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateEnd = dateStart.AddMonths(1).AddDays(-1);
        }

        GenerateExcelFile(dateStart, dateEnd, selectedUnionDealId, selectedUnionDeal, ddlOrderByName);
    }
    #endregion
    #region Download file
    private void GenerateExcelFile(DateTime dateStart, DateTime dateEnd, int UnionDealId, string UnionDealName, string groupingName)
    {
        LoadExcelData(UnionDealId, UnionDealName, groupingName);
        Excel.ExcelReportsNewSalery excelReports = new Excel.ExcelReportsNewSalery();

        // CreateReport returns a path. The download only happens when a file exists there;
        // otherwise the response is left with cleared headers and no attachment.
        string filePath = excelReports.CreateReport(excelData);

        Response.ClearHeaders();
        Response.AddHeader("Accept-Ranges", "bytes");
        if (File.Exists(filePath))
        {
            Response.ContentType = "application/octet-stream";
            HttpContext.Current.Response.AppendHeader("content-disposition", "attachment; filename=" + Path.GetFileName(filePath));

            HttpContext.Current.Response.WriteFile(filePath);
            // Ends the response after the file bytes are written, so the rest of the page
            // lifecycle does not append markup to the download.
            HttpContext.Current.Response.End();
        }
    }

    /// <summary>
    /// Reassigned for each user, so each user row keeps its own dictionary instance.
    /// </summary>
    public Dictionary<string, decimal> TotalOB { get; set; }
    private void LoadExcelData(int UnionDealId, string UnionDealName, string sortGroupName)
    {
        // FirstOrDefault can return null when no event carries this union deal. There is then
        // nothing to add.
        var item = SalaryList.Where(e => e.UnionDealId == UnionDealId).FirstOrDefault();
        if (item == null)
            return;

        // Must run before the grouping and user queries, because they filter CurrentList. Without
        // it, CurrentList falls back to the first deal in SalaryList.
        SetCurrentList(item);
        var list = GetEventListBySortOrder(item);
        foreach (var sortGroup in list)
        {
            // The key is the group's display name and the value its id. The id is what the
            // per-user event query filters on.
            SetCurrentSortGroup(sortGroup.Value);
            // With orderByName "X" and a group named "Y", the sheet title is "X: Y".
            var title = sortGroupName + ": " + sortGroup.Key;
            currentExcelList = new Excel.ExcelObjectSaleryListNew {
                Title = title,
                UnionDealName = UnionDealName
            };
            currentExcelList.AllAbsenceTypes = AllAbsenceTypes;
            currentExcelList.ObTypes = SalaryManager.Instance.GetAllObTypes().Where(x => x.tblUnionDeal.pkId == item.UnionDealId).Select(x => x.obName).ToList();
            // Added before its rows are filled. Rows added later through currentExcelList still
            // reach the report because the list holds the same object. A group with no qualifying
            // users still yields a sheet with no rows.
            excelData.Add(currentExcelList);
            var usersPerSortGroup = GetUsersForCurrentList(sortGroup.Value);
            #region users
            TotalOB = new Dictionary<string, decimal>();
            foreach (var user in usersPerSortGroup)
            {
                var tempOB = new Dictionary<string, decimal>();
                var userEvents = new List<Excel.ExcelObjectEventInfoNew>();
                TotalHours = 0;
                TotalTotalHours = 0;
                TotalFlex = 0;
                TotalAbsence = 0;
                TotalVAB = 0;
                TotalSickness = 0;
                TotalSickness80 = 0;
                TotalLeaveAbsence = 0;
                TotalVaccation = 0;
                TotalLeaveAbsence = 0;
                TotalKalkHours = 0;
                TotalEjOB = 0;
                // A fresh dictionary is needed for each user because the user row stores this
                // reference. Reusing one would make every row show the last user's sums.
                TotalOB = new Dictionary<string, decimal>();
                var eventsFromUser = GetEventsFromUserAndSortOrder(user.pkId);
                #region user events

                foreach (var evt in eventsFromUser)
                {
                    tempOB = new Dictionary<string, decimal>();

                    var tempExcelInfoOB = new Dictionary<string, decimal>();

                    var excelInfo = new Excel.ExcelObjectEventInfoNew();
                    var valuesFromEvent = SalaryReportHelper.GetHoursFromEventForExcel(evt, item);

                    // Events with any absence rows get the "(F) " prefix on their display name.
                    if(evt.tblEventAbsence.Count > 0)
                       excelInfo.EventName = "(F) " + evt.tblEventType.DisplayDateLableAndName;
                    else
                       excelInfo.EventName = evt.tblEventType.DisplayDateLableAndName;

                    foreach (var totalAbsence in valuesFromEvent.AbsenceList)
                        tempOB.Add(totalAbsence.Key, totalAbsence.Value);

                    excelInfo.EventDate = evt.dateStart.ToShortDateString();

                    excelInfo.Hours = valuesFromEvent.EjOB;
                    excelInfo.KalkHours = valuesFromEvent.KalkHours;
                    excelInfo.TotalOB = new Dictionary<string, decimal>();
                    excelInfo.AbsenceHours = valuesFromEvent.AbsenceList;

                    tempOB = valuesFromEvent.OBList;

                    // Adds each OB value both to the user's running total and to this event's own
                    // dictionary, which starts empty. OB key A at 2.0 on one event and 1.5 on the
                    // next gives a user total of 3.5, while each event keeps its own value.
                    foreach (var ob in tempOB)
                    {
                        var key = ob.Key;

                        if (!TotalOB.ContainsKey(key))
                            TotalOB.Add(key, 0);

                        if (!excelInfo.TotalOB.ContainsKey(key))
                            excelInfo.TotalOB.Add(key, 0);

                        TotalOB[ob.Key] = TotalOB[ob.Key] + tempOB[ob.Key];
                        excelInfo.TotalOB[ob.Key] = excelInfo.TotalOB[ob.Key] + tempOB[ob.Key];
                    }
                    #region total var

                    userEvents.Add(excelInfo);

                    // Absence and flex are summed here, but TotalAbsence never reaches the row. It
                    // only decides whether the row is written.
                    TotalKalkHours = TotalKalkHours + valuesFromEvent.KalkHours;
                    TotalAbsence = TotalAbsence + valuesFromEvent.TotalAbsence;
                    TotalFlex = TotalFlex + valuesFromEvent.TotalFlex;
                    TotalEjOB = TotalEjOB + valuesFromEvent.EjOB;

                    #endregion


                    #endregion

                }
                if (TotalHours < 0)
                    TotalHours = 0;

                if (TotalKalkHours < 0)
                    TotalKalkHours = 0;

                // Negative sums are clamped to zero before the grand total is formed.
                if (TotalEjOB < 0)
                    TotalEjOB = 0;

                // The grand total is all OB values plus EjOB. OB sums of 3.5 and 1.0 with EjOB 30
                // give 34.5.
                TotalTotalHours = TotalOB.Sum(x => x.Value) + TotalEjOB;

                if (TotalHours < 0)
                    TotalHours = 0;

                if (TotalKalkHours < 0)
                    TotalKalkHours = 0;

                // A user appears only with positive total hours or positive absence, so a user
                // whose events give only flex or calculated hours gets no row. The two year totals
                // are recomputed per user from AllEventsThisYear.
                if (TotalTotalHours > 0 || TotalAbsence > 0)
                    currentExcelList.list.Add(new Excel.ExcelObjectSaleryNew { Id = user.pkId, Fullname = user.FullName, timeBank = GetUserBankHours(user), timeBankLastUpdate = GetUserBankHoursDate(user), TotalOB = TotalOB, TotalFlex=TotalFlex, Hours = TotalEjOB, TotalHours = TotalTotalHours, KalkHours = TotalKalkHours, Event = userEvents, TotalYearHours= TotalYearWorkHour(user.pkId), TotalScheduledYearHours= TotalScheduledYearWorkHour(user.pkId) });

                #endregion
            }
        }
    }
    /// <summary>
    /// Sums TimeUnit over all of the user's events in the calendar year of dateStart, including
    /// those after dateEnd. It subtracts the minutes of the first absence row of each event that
    /// has absence. The difference is clamped at zero and divided by 60 in integer arithmetic, so
    /// the result is whole hours: 9630 minutes give 160, not 160.5.
    /// </summary>
    public decimal TotalScheduledYearWorkHour(string userId)
    {
        int sumOfTimeUnit = AllEventsThisYear.Where(e => e.FkUserId == userId).ToList().Sum(s => s.tblEventType.TimeUnit);
        int sumOfAbsenceLosses = AllEventsThisYear.Where(e => e.FkUserId == userId && e.tblEventAbsence != null && e.tblEventAbsence.Count > 0).ToList().Sum(s => s.tblEventAbsence.First().timeInMinutes);

        sumOfTimeUnit -= sumOfAbsenceLosses;
        if (sumOfTimeUnit < 0)
            return 0;
        return sumOfTimeUnit / 60;
    }
    /// <summary>
    /// Counts TimeUnit only for events starting by dateEnd. It adds the user's workMinutesPerDay
    /// once per absence row for past classification-2 events whose first absence row is
    /// whole-event, has no origin event and has a year-work-hour accountable type. It subtracts the
    /// first row's minutes for past events of classification 0, 5 or 10 whose first row has an
    /// origin event and a non-accountable type. Past means before DateTime.Now, not before dateEnd.
    /// </summary>
    public decimal TotalYearWorkHour(string userId)
    {
        int sumOfTimeUnit = AllEventsThisYear.Where(e => e.FkUserId == userId && e.dateStart <= dateEnd).ToList().Sum(s => s.tblEventType.TimeUnit);
        int eventAbsences = AllEventsThisYear.Where(e => e.FkUserId == userId && 
        e.tblEventAbsence != null && 
        e.dateStart < DateTime.Now &&
        e.tblEventType.FkEventTypeClassificationId == 2 &&
         e.tblEventAbsence.Count() > 0 && e.tblEventAbsence.First().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.First().isWholeEvent && !e.tblEventAbsence.First().hadOriginEvent)
            .Sum(s => s.tblEventAbsence.Count * (int)s.tblUsers.workMinutesPerDay);

        int notEvent = AllEventsThisYear.Where(e => e.FkUserId == userId &&
        e.tblEventAbsence != null &&
        e.dateStart < DateTime.Now &&
        (e.tblEventType.FkEventTypeClassificationId == 0 ||
        e.tblEventType.FkEventTypeClassificationId == 5 ||
        e.tblEventType.FkEventTypeClassificationId == 10) &&
         e.tblEventAbsence.Count() > 0 && !e.tblEventAbsence.First().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.First().hadOriginEvent)
            .Sum(s => s.tblEventAbsence.First().timeInMinutes);


        // Example: 9600 event minutes, plus one qualifying absence event with one row at 480
        // workMinutesPerDay, minus 120 subtracted minutes, give 9960, returned as 166 whole hours.
        sumOfTimeUnit += eventAbsences;
        sumOfTimeUnit -= notEvent;
        if (sumOfTimeUnit < 0)
            return 0;
        return sumOfTimeUnit / 60;
    }
    #endregion
    /// <summary>
    /// Stores the chosen deal list and derives colspan from its OB types. The returned empty string
    /// carries no data.
    /// </summary>
    public string SetCurrentList(SalaryReportHelper.UnionDealList list)
    {
        CurrentList = list;
        colspan = 4 + list.OBTypes.Count;
        return "";
    }
    /// <summary>
    /// Stores the group id read by GetEventsFromUserAndSortOrder. GetUsersForCurrentList takes the
    /// id as an argument instead.
    /// </summary>
    public string SetCurrentSortGroup(string groupId)
    {
        CurrentSortGroup = groupId;
        return "";
    }

    /// <summary>
    /// Maps display name to id for each group that has events. A later group sharing a name with an
    /// earlier one is skipped and gets no sheet of its own.
    /// </summary>
    public Dictionary<string, string> GetEventListBySortOrder(SalaryReportHelper.UnionDealList list)
    {
        var returnSortgroup = new Dictionary<string, string>();
        if (ddlOrderByIndex == "0") // förmansgrupp
        {
            var tempUserList = list.Events.Select(usr => usr.tblUsers).ToList();
            // Groups come from EmployeeGroupList, so only groups of users kept in UserList are
            // candidates. A group is kept when at least one of this deal's event users belongs to
            // it.
            foreach (var eventGroup in EmployeeGroupList)
            {
                if (tempUserList.FindIndex(e => e.FkEmployeeGroup == eventGroup.pkId) != -1)
                    if (!returnSortgroup.ContainsKey(eventGroup.name))
                        returnSortgroup.Add(eventGroup.name, eventGroup.pkId);
            }
        }
        else if (ddlOrderByIndex == "1") // Kostnadsställe
        {
            // Stations and schemas come from this deal's events and are deduplicated with the
            // entity's default equality before the name check.
            foreach (var station in list.Events.Select(c => c.tblSchema.tblStation).Distinct())
            {
                if (!returnSortgroup.ContainsKey(station.name))
                    returnSortgroup.Add(station.name, station.pkId);
            }
        }
        else if (ddlOrderByIndex == "2") // Schemaägare
        {
            foreach (var schema in list.Events.Select(c => c.tblSchema).Distinct())
            {
                if (!returnSortgroup.ContainsKey(schema.name))
                    returnSortgroup.Add(schema.name, schema.pkId);
            }
        }
        else if (ddlOrderByIndex == "3") // Kund
        {
            // The customer, project and activity branches test presence against EventList, which
            // holds every event of the period. The "Övrigt" entry appended last by each list
            // property skips that test and is always added.
            foreach (var c in CustomerList)
            {
                if (c.pkId != "Övrigt")
                {
                    if (EventList.Where(e=> e.tblEventType.CustomerId == c.pkId).Count() <= 0)
                    {
                        continue;
                    }
                }
                if (!returnSortgroup.ContainsKey(c.customerName))
                    returnSortgroup.Add(c.customerName, c.pkId);
            }
        }
        else if (ddlOrderByIndex == "4") // Projekt
        {
            foreach (var p in ProjectList)
            {
                if (p.pkId != "Övrigt")
                {
                    if (EventList.Where(e=> e.tblEventType.ProjectId == p.pkId).Count() <= 0)
                    {
                        continue;
                    }
                }
                if (!returnSortgroup.ContainsKey(p.projectName))
                    returnSortgroup.Add(p.projectName, p.pkId);
            }
        }
        else if (ddlOrderByIndex == "5") // Projektaktivitet
        {
            foreach (var a in ProjectActivityList)
            {
                if (a.pkId != "Övrigt")
                {
                    if (EventList.Where(e=> e.tblEventType.ProjectActivityId == a.pkId).Count() <= 0)
                    {
                        continue;
                    }
                }
                if (!returnSortgroup.ContainsKey(a.activityName))
                    returnSortgroup.Add(a.activityName, a.pkId);
            }
        }
        else
        {
            // Fallback for any unmatched index, identical to the "0" branch.
            var tempUserList = list.Events.Select(usr => usr.tblUsers).ToList();
            foreach (var eventGroup in EmployeeGroupList)
            {
                if (tempUserList.FindIndex(e => e.FkEmployeeGroup == eventGroup.pkId) != -1)
                    if (!returnSortgroup.ContainsKey(eventGroup.name))
                        returnSortgroup.Add(eventGroup.name, eventGroup.pkId);
            }
        }
        return returnSortgroup;
    }
    /// <summary>
    /// Returns the user's events in CurrentList that fall in CurrentSortGroup for the active
    /// grouping, ordered by dateStart. CurrentSortGroup must already be set by SetCurrentSortGroup.
    /// </summary>
    public List<tblEvent> GetEventsFromUserAndSortOrder(string userId)
    {
        if (ddlOrderByIndex == "0") // Förmansgrupp
            return CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        else if (ddlOrderByIndex == "1") // Kostnadsställe
            return CurrentList.Events.Where(c => c.tblSchema.tblStation.pkId == CurrentSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        else if (ddlOrderByIndex == "2") // Schemaägare
            return CurrentList.Events.Where(c => c.tblSchema.pkId == CurrentSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        else if (ddlOrderByIndex == "3") // Kund
        {
            var tempSortGroup = CurrentSortGroup;
            return CurrentList.Events.Where(c => c.tblEventType.CustomerId == tempSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        }
        else if (ddlOrderByIndex == "4") // Projekt
        {
            var tempSortGroup = CurrentSortGroup;
            return CurrentList.Events.Where(c => c.tblEventType.ProjectId == tempSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        }
        else if (ddlOrderByIndex == "5") // Projektaktivitet
        {
            var tempSortGroup = CurrentSortGroup;
            return CurrentList.Events.Where(c => c.tblEventType.ProjectActivityId == tempSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        }
        else
            return CurrentList.Events.Where(c => c.tblUsers.FkEmployeeGroup == CurrentSortGroup && c.FkUserId == userId).Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
    }
    /// <summary>
    /// Returns the distinct users with at least one event in the group, ordered by LastName.
    /// Grouping "0" filters on the user's own employee group rather than on an event field.
    /// </summary>
    public List<tblUsers> GetUsersForCurrentList(string theKey)
    {
        List<tblUsers> retUser = null;
        if (ddlOrderByIndex == "0") // Förmansgrupp
            retUser = CurrentList.Events.Select(e => e.tblUsers).Where(c => c.FkEmployeeGroup == theKey).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        else if (ddlOrderByIndex == "1") // Kostnadsställe
            retUser = CurrentList.Events.Where(c => c.tblSchema.tblStation.pkId == theKey).Select(e => e.tblUsers).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        else if (ddlOrderByIndex == "2") // Schemaägare
            retUser = CurrentList.Events.Where(c => c.tblSchema.pkId == theKey).Select(e => e.tblUsers).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        else if (ddlOrderByIndex == "3") // Kund
        {
            var tempKey = theKey;
            retUser = CurrentList.Events.Where(c => c.tblEventType.CustomerId == tempKey).Select(e => e.tblUsers).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        }
        else if (ddlOrderByIndex == "4") // Projekt
        {
            var tempKey = theKey;
            retUser = CurrentList.Events.Where(c => c.tblEventType.ProjectId == tempKey).Select(e => e.tblUsers).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        }
        else if (ddlOrderByIndex == "5") // Projektaktivitet
        {
            var tempKey = theKey;
            retUser = CurrentList.Events.Where(c => c.tblEventType.ProjectActivityId == tempKey).Select(e => e.tblUsers).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        }
        else // Förmansgrupp
            retUser = CurrentList.Events.Select(e => e.tblUsers).Where(c => c.FkEmployeeGroup == theKey).Distinct().OrderBy(e => e.LastName).ToList().Select(usr => usr).ToList();
        return retUser;
    }
    private SalaryReportHelper.UnionDealList _CurrentList;
    /// <summary>
    /// Falls back to the first deal in SalaryList when nothing has been set; SetCurrentList
    /// replaces it.
    /// </summary>
    public SalaryReportHelper.UnionDealList CurrentList
    {
        get
        {
            if (_CurrentList == null)
                _CurrentList = SalaryList.FirstOrDefault();
            return _CurrentList;
        }
        set { _CurrentList = value; }
    }
    private List<SalaryReportHelper.UnionDealList> _SalaryList;
    /// <summary>
    /// Built once from EventList by SalaryReportHelper. LoadExcelData looks up the requested deal
    /// here, so a deal with no events in the period leaves the export list empty.
    /// </summary>
    public List<SalaryReportHelper.UnionDealList> SalaryList
    {
        get
        {
            if (_SalaryList == null)
                _SalaryList = SalaryReportHelper.GetSalaryListFromEventList(EventList);

            return _SalaryList;
        }
    }
    /// <summary>
    /// The time bank is stored in minutes and shown in hours, for example 90 → 1.5. The first
    /// extended record is used; a user missing from UserList is read from the given user, and a
    /// missing record throws.
    /// </summary>
    public decimal GetUserBankHours(tblUsers user)
    {
        decimal hours = (UserList.Where(e => e.pkId == user.pkId).FirstOrDefault() ?? user).tblUsersExtended.FirstOrDefault().timeBank; ;
        return hours / 60;
    }
    /// <summary>
    /// Uses the same lookup and fallback as GetUserBankHours, returning the last update time of the
    /// first extended record.
    /// </summary>
    public DateTime GetUserBankHoursDate(tblUsers user)
    {
        return (UserList.Where(e => e.pkId == user.pkId).FirstOrDefault() ?? user).tblUsersExtended.FirstOrDefault().timeBankLastUpdate;
    }
    private List<tblEvent> _EventList;
    /// <summary>
    /// Loads the period's salary events once. It keeps events of users with UserLevel of at least
    /// 100, in schemas listed in SchemaOwnerList and not flagged isDeletedMappedToRepeater, ordered
    /// by union deal then WorkStartDateTime. It reads dateStart and dateEnd, so its first use must
    /// follow the date setup in Page_Load.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (_EventList == null)
            {
                _EventList = sm.GetEventFromDateIdAndCompanyForSalary(dateStart, dateEnd, IxbeDex.CurrentUser.CompanyId).Where(e => (e.tblUsers.UserLevel >= 100 && SchemaOwnerList.Contains(e.FkSchemaId)) && (!e.isDeletedMappedToRepeater)).OrderBy(e => e.FkUnionDealId).ThenBy(c => c.WorkStartDateTime).ToList();
            }
            return _EventList;
        }
        set { _EventList = value; }
    }
    /// <summary>
    /// Returns the ids of the company's schemas that the current user owns. A null schema list
    /// gives an empty list, which leaves EventList empty.
    /// </summary>
    private List<string> GetOwnerListFromEventList()
    {
        List<string> retList = new List<string>();
        List<tblSchema> retSchemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
        if (retSchemaList != null)
        {
            foreach (tblSchema schema in retSchemaList)
                if (IxbeDex.CurrentUser.IsOwnerSchema(schema.pkId))
                    retList.Add(schema.pkId);
        }
        return retList;
    }
    private List<string> _SchemaOwnerList;
    public List<string> SchemaOwnerList
    {
        get
        {
            if (_SchemaOwnerList == null)
                _SchemaOwnerList = GetOwnerListFromEventList();
            return _SchemaOwnerList;
        }
    }

    private List<tblStation> _StationList;
    /// <summary>
    /// Starts with a "-1" placeholder entry, followed by the distinct stations of EventList's
    /// schemas.
    /// </summary>
    public List<tblStation> StationList
    {
        get
        {
            if (_StationList == null)
            {
                _StationList = new List<tblStation>();
                _StationList.Add(new tblStation { pkId = "-1", name = " -- Alla kostnadsställen --" });
                _StationList.AddRange((from e in EventList
                                       select e.tblSchema.tblStation).Distinct().ToList());
            }
            return _StationList;
        }
        set { _StationList = value; }
    }

    public List<tblEvent> _allEventsThisYear;
    /// <summary>
    /// Loads every company event in the calendar year of dateStart, without EventList's owner,
    /// user-level or deletion filters. Both year totals read from this list.
    /// </summary>
    public List<tblEvent> AllEventsThisYear
    {
        get
        {
            if (_allEventsThisYear == null)
            {

                var yearStart = new DateTime(dateStart.Year, 1, 1);
                var yearEnd = new DateTime(dateStart.Year, 12, 31);

                _allEventsThisYear = SchemaManager.Instance.GetEventFromDateIdAndCompany(yearStart, yearEnd, IxbeDex.CurrentUser.CompanyId);
            }
            return _allEventsThisYear;
        }
    }
    private List<tblProjectActivity> _ProjectActivityList;
    /// <summary>
    /// Ordered by customer name, then project name, with the "Övrigt" entry appended last.
    /// ProjectList and CustomerList follow the same pattern.
    /// </summary>
    public List<tblProjectActivity> ProjectActivityList
    {
        get
        {
            if (_ProjectActivityList == null)
            {
                _ProjectActivityList = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).ToList();
                _ProjectActivityList.Add(new tblProjectActivity { pkId = "Övrigt", activityName = "Ej specificerat" });
            }
            return _ProjectActivityList;
        }
    }
    private List<tblProject> _ProjectList;
    public List<tblProject> ProjectList
    {
        get
        {
            if (_ProjectList == null)
            {
                _ProjectList = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).ToList();
                _ProjectList.Add(new tblProject { pkId = "Övrigt", projectName = "Ej specificerat" });
            }
            return _ProjectList;
        }
    }

    private List<tblCustomer> _CustomerList;
    public List<tblCustomer> CustomerList
    {
        get
        {
            if (_CustomerList == null)
            {
                _CustomerList = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.customerName).ToList();
                _CustomerList.Add(new tblCustomer { pkId = "Övrigt", customerName = "Ej specificerat" });
            }
            return _CustomerList;
        }
    }

    private List<tblAbsence> _allAbsenceTypes;
    /// <summary>
    /// Loaded once and attached to every sheet object.
    /// </summary>
    public List<tblAbsence> AllAbsenceTypes
    {
        get
        {
            if (_allAbsenceTypes == null)
            {
                _allAbsenceTypes = SchemaManager.Instance.ListAllAbsenceTypes();
            }
            return _allAbsenceTypes;
        }
    }

    private List<tblEmployeeGroup> _EmployeeGroupList;
    /// <summary>
    /// Derived from UserList, so a group appears only through users that UserList keeps. The result
    /// is distinct and ordered by name.
    /// </summary>
    public List<tblEmployeeGroup> EmployeeGroupList
    {
        get
        {
            if (_EmployeeGroupList == null)
                _EmployeeGroupList = UserList.Select(e => e.tblEmployeeGroup).Distinct().OrderBy(e => e.name).ToList();
            return _EmployeeGroupList;
        }
    }

    private List<tblUsers> _UserList;
    public List<tblUsers> UserList
    {
        get
        {
            if (_UserList == null)
            {
                var umr = new UserManger();
                // Users in internal employee groups are left out. Their events still appear in
                // other groupings, and their time bank is read from the event's user.
                _UserList = umr.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(e => !e.tblEmployeeGroup.isInternal).ToList();
            }
            return _UserList;
        }
    }
}
