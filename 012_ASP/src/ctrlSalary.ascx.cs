/*
 * Builds a per-employee salary report for a date range. Each row gets worked hours, OB hours,
 * absence hours and yearly hour totals. LoadData fixes the range, generates each schema's
 * repeating events week by week, collects the OB rules and calls DataBind. Data binding then
 * visits each group or station, calling GetTitle, GetUserList and GetTime in that order. GetTitle
 * opens a new ExcelObjectSaleryList, GetUserList sets CurrentGroupId, and GetTime appends one
 * employee row to the list GetTitle opened. The dates live only in fields, so every handler first
 * re-parses them from the text boxes before reloading.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Excel;
using static RuleHelper;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;

public partial class ctrl_reports_ctrlSalary : System.Web.UI.UserControl,IPostBackEventHandler
{
    /// <summary>
    /// Report range used by every query and loop. A new control instance starts with these unset,
    /// so handlers re-read them from tbDateStart and tbDateEnd.
    /// </summary>
    public DateTime dateStart;
    public DateTime dateEnd;
    /// <summary>
    /// OB rules gathered by LoadData and reduced to one rule per name. GetTitle copies their names
    /// into each list's ObTypes.
    /// </summary>
    public List<tblRules> RuleListAll = new List<tblRules>();
    public string ddlOrderByIndex = "0";
    /// <summary>
    /// The list that GetTime appends to. GetTitle replaces it, so rows land under the most recent
    /// title.
    /// </summary>
    ExcelObjectSaleryList currentExcelList;
    /// <summary>
    /// Collects every list created by GetTitle, one per bound group or station, in binding order.
    /// </summary>
    List<ExcelObjectSaleryList> excelData = new List<ExcelObjectSaleryList>();
    /// <summary>
    /// In station mode GetTime keeps only events whose schema belongs to this station. LoadData and
    /// GetUserList set it.
    /// </summary>
    public string CurrentGroupId = "";
    public List<tblRules> obRuleList = new List<tblRules>();
    public List<tblHolidays> obHolidayList = new List<tblHolidays>();

    /// <summary>
    /// Caches filled on first access by the matching properties. They last for one request, because
    /// a new control instance starts with them null.
    /// </summary>
    List<tblEvent> _EventList;
    List<tblStation> _StationList;
    List<tblSchema> _schemaList;
    public List<tblEvent> _allEventsThisYear;
    List<tblAbsence> _allAbsenceTypes;
    List<tblEmployeeGroup> _userEmployeeGroup;
    List<tblUsers> _userListFromGroup;
    List<tblUsers> _userList;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Two export buttons are shown only when the current company's settings enable them. This
        // runs on every request, postbacks included.
        phVismaBtn.Visible = IxbeDex.CurrentCompany.DisplayVismaExport;
        phPaXmlBtn.Visible = IxbeDex.CurrentCompany.DisplayPaXmlExport;

        if (!Page.IsPostBack)
        {
            // The first load uses a fixed start month rather than today.
            dateStart = new DateTime(2010, 12, 1);
            // Adding a month and stepping back one day gives the last day of the start's month.
            // For example, day 1 of a 30-day month gives day 30.
            dateEnd = dateStart.AddMonths(1).AddDays(-1);

            LoadData();
        }

        tbDateStart.Text = dateStart.ToString("yyyy-MM-dd");
        tbDateEnd.Text = dateEnd.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Picks the grouping source for the repeater and generates repeating events for the range. It
    /// then gathers and de-duplicates OB rules and binds. Binding reads EventList and the other
    /// lazy lists, so the dates must be set before this is called.
    /// </summary>
    private void LoadData()
    {
        ddlOrderByIndex = ddlOrderBy.SelectedValue;
        // Value "0" groups by employee group and any other value groups by station. In both cases
        // CurrentGroupId starts at the first entry.
        if (ddlOrderBy.SelectedValue == "0")
        {
            // An empty group or station list leaves CurrentGroupId empty.
            var firstGroup = UserEmployeeGroup.FirstOrDefault();
            CurrentGroupId = firstGroup != null ? firstGroup.pkId : "";
            repGroups.DataSource = UserEmployeeGroup;
        }
        else
        {
            var firstStation = StationList.FirstOrDefault();
            CurrentGroupId = firstStation != null ? firstStation.pkId : "";
            repGroups.DataSource = StationList;
        }

        var sm = SchemaManager.Instance;
        var schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
        // Week numbers for event generation start at the ISO week of dateStart and advance one per
        // loop pass.
        int countWeek = Convert.ToInt32(GlobalFunctions.getISOWeek(dateStart));

        int startWeek = countWeek;
        var mondayDate = GlobalFunctions.GetMondayFromDate(dateStart);
        var dt = DateTime.Parse(mondayDate.ToString("yyyy-MM-dd"));
        var date = dt.Date;

        var startDate = date;

        // Every schema restarts at the Monday of dateStart's week and steps 7 days while the date
        // is before dateEnd. Because the loop is do-while, at least one week is generated even
        // when the range is shorter than a week.
        foreach (var schema in schemaList)
        {
            countWeek = startWeek;
            date = startDate;

            do
            {   
                sm.CreateRepeatingEvents(countWeek, schema, date, IxbeDex.CurrentUser.CompanyId);

                countWeek++;
                date = date.AddDays(7);
            }
            while (date < dateEnd);
        }

        // OB rules are looked up for the first event's start date only, keeping rules whose name
        // begins with "OB". With no events, RuleListAll stays empty.
        if (EventList != null && EventList.Count > 0)
        {
            var obRuleListOfDate = Ixnerix.BusinessLogic.SchemaManager.Instance.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, EventList[0].dateStart).Where(r => r.Name.StartsWith("OB")).ToList();
            RuleListAll.AddRange(obRuleListOfDate);
        }

        // Keeps the first rule for each name, then sorts by name. For example, rules OB2, OB1, OB2
        // become OB1, OB2.
        var temp = new List<tblRules>();
        foreach (var rule in RuleListAll)
        {
            if (temp.Where(r => r.Name == rule.Name).Count() == 0)
                temp.Add(rule);
        }
        RuleListAll = temp.OrderBy(c => c.Name).ToList();

        DataBind();
    }

    /// <summary>
    /// Lazily loads events in the range and drops those flagged isDeletedMappedToRepeater. The
    /// setter lets a caller swap in another list, and null forces a reload.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (_EventList == null)
            {
                _EventList = SchemaManager.Instance.GetEventFromDateIdAndCompany(dateStart, dateEnd, IxbeDex.CurrentUser.CompanyId);
                _EventList = _EventList.Where(e => e.isDeletedMappedToRepeater == false).ToList();
            }
            return _EventList;
        }
        set
        {
            this._EventList = value;
        }
    }

    public List<tblStation> StationList
    {
        get
        {
            if (_StationList == null)
                _StationList = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            return _StationList;
        }
    }

    public List<tblSchema> SchemaList
    {
        get
        {
            if (_schemaList == null)
                _schemaList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            return _schemaList;
        }
    }

    /// <summary>
    /// Returns the pkId of the first schema tied to the station, or an empty string when none
    /// matches.
    /// </summary>
    private string GetSchemaIdFromStationId(string stationId)
    {
        var schema = SchemaList.Where(s => s.FkStationId == stationId).FirstOrDefault();
        if (schema != null)
            return schema.pkId;
        return "";
    }

    public decimal TotalTotalHours
    {
        get;
        set;
    }
    public decimal TotalHours                                   
    {
        get;
        set;
    }
    public Dictionary<string, decimal> TotalOB
    {
        get;
        set;
    }
    public decimal TotalAbsence
    {
        get;
        set;
    }
    public decimal TotalVAB
    {
        get;
        set;
    }
    public decimal TotalSickness
    {
        get;
        set;
    }
    public decimal TotalSickness80
    {
        get;
        set;
    }
    public decimal TotalVaccation
    {
        get;
        set;
    }
    public decimal TotalLeaveAbsence
    {
        get;
        set;
    }

    /// <summary>
    /// Events for the whole calendar year of dateStart, cached on first use. Unlike EventList,
    /// deleted-mapped events are not filtered out.
    /// </summary>
    public List<tblEvent> AllEventsThisYear
    {
        get
        {
            if(_allEventsThisYear == null)
            {
                var dateFrom = new DateTime(dateStart.Year, 1, 1);
                var dateTo = new DateTime(dateStart.Year, 12, 31);

                _allEventsThisYear = SchemaManager.Instance.GetEventFromDateIdAndCompany(dateFrom, dateTo, IxbeDex.CurrentUser.CompanyId);
            }

            return _allEventsThisYear;
        }
    }

    /// <summary>
    /// Sums the user's TimeUnit over the year and subtracts each event's first absence
    /// timeInMinutes. It clamps below zero to 0 and divides by 60.
    /// </summary>
    public decimal TotalScheduledYearWorkHour(string userId)
    {
        var scheduledMinutes = AllEventsThisYear.Where(e => e.FkUserId == userId).ToList().Sum(s => s.tblEventType.TimeUnit);
        var holidayMinutes = AllEventsThisYear.Where(e => e.FkUserId == userId && e.tblEventAbsence != null && e.tblEventAbsence.Count > 0).ToList().Sum(s => s.tblEventAbsence.First().timeInMinutes);
        scheduledMinutes -= holidayMinutes;

        if (scheduledMinutes < 0) return 0;

        return scheduledMinutes / 60;
    }

    /// <summary>
    /// Starts from TimeUnit of the user's events up to dateEnd. It adds workMinutesPerDay times the
    /// absence count for past type-2 events whose first absence is whole, year-accountable and has
    /// no origin event. It then subtracts first-absence minutes for past type-0 or type-5 events
    /// whose absence is non-accountable and has an origin event. For example, 1440 + 480 - 240 =
    /// 1680 minutes, which gives 28.
    /// </summary>
    public decimal TotalYearWorkHour(string userId)
    {
        var workMinutes = AllEventsThisYear.Where(e => e.FkUserId == userId && e.dateStart <= dateEnd).ToList().Sum(s => s.tblEventType.TimeUnit);
        var absenceMinutes = AllEventsThisYear.Where(e => e.FkUserId == userId && e.tblEventAbsence != null && e.dateStart < DateTime.Now && e.tblEventType.FkEventTypeClassificationId == 2 && e.tblEventAbsence.Count > 0 && e.tblEventAbsence.FirstOrDefault().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.FirstOrDefault().isWholeEvent && !e.tblEventAbsence.FirstOrDefault().hadOriginEvent).ToList().Sum(s => s.tblEventAbsence.Count * (int)s.tblUsers.workMinutesPerDay);
        workMinutes += absenceMinutes;
        var holidayMinutes = AllEventsThisYear.Where(e => e.FkUserId == userId && e.tblEventAbsence != null && e.dateStart < DateTime.Now && (e.tblEventType.FkEventTypeClassificationId == 0 || e.tblEventType.FkEventTypeClassificationId == 5) && e.tblEventAbsence.Count > 0 && !e.tblEventAbsence.FirstOrDefault().tblAbsence.isYearWorkHourAccountable && e.tblEventAbsence.FirstOrDefault().hadOriginEvent).ToList().Sum(s => s.tblEventAbsence.First().timeInMinutes);
        workMinutes -= holidayMinutes;

        if (workMinutes < 0) return 0;

        return workMinutes / 60;
    }

    public List<tblAbsence> AllAbsenceTypes
    {
        get
        {
            if (_allAbsenceTypes != null)
                return _allAbsenceTypes;
            _allAbsenceTypes = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllAbsenceTypes();
            return _allAbsenceTypes;
        }
    }

    /// <summary>
    /// Returns the icon markup for the selected grouping, with value "0", value "1" and any other
    /// value each getting their own image.
    /// </summary>
    public string GetTitleIcon()
    {
        string icon = "";
        if (ddlOrderBy.SelectedValue == "0")
            icon = "<img src='static/gfx/ico/group.png' />";
        else if (ddlOrderBy.SelectedValue == "1")
            icon = "<img src='static/gfx/ico/coins.png' />";
        else
            icon = "<img src='static/gfx/ico/ccalendar_view_week.png' />";
        return icon;
    }

    /// <summary>
    /// Computes one employee's totals for the range and stores them in the Total* properties for
    /// the markup to read. It appends a row to currentExcelList and always returns an empty string.
    /// The totals are reset first, so they describe only the latest employee.
    /// </summary>
    public string GetTime(string userId, string fullName)
    {
        TotalOB = new Dictionary<string, decimal>();
        Dictionary<string, decimal> myOB = new Dictionary<string, decimal>();
        TotalHours = 0;
        TotalTotalHours = 0;
        TotalAbsence = 0;
        TotalVAB = 0;
        TotalSickness = 0;
        TotalSickness80 = 0;
        TotalLeaveAbsence = 0;
        TotalVaccation = 0;
        TotalLeaveAbsence = 0;

        var events = new List<tblEvent>();
        // Group mode keeps all of the user's events. Station mode keeps only those whose schema's
        // station is CurrentGroupId.
        if (ddlOrderBy.SelectedValue == "0")
            events = EventList.Where(e => e.FkUserId == userId).ToList();
        else
            events = EventList.Where(e => e.FkUserId == userId && e.tblSchema.FkStationId == CurrentGroupId).ToList();

        var eventInfo = new List<ExcelObjectEventInfo>();

        foreach (var item in events)
        {
            myOB = new Dictionary<string, decimal>();
            // OB rules are fetched per event date, so rule changes within the range apply to the
            // events after them.
            var obRuleListOfDate = Ixnerix.BusinessLogic.SchemaManager.Instance.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, item.dateStart).Where(r => r.Name.StartsWith("OB")).ToList();

            var listAbsinceTypes = new Dictionary<string, decimal>();
            Dictionary<RuleListItem, decimal> OBHours = SalaryReportHelper.GetOBValue(item, obRuleListOfDate);
            decimal eventHours = 0;
            decimal absenceHours = 0;
            var songEventInfo = new ExcelObjectEventInfo();
            songEventInfo.EventDate = item.dateEnd.ToShortDateString();
            // Events with any absence get the "(F) " prefix. OB is counted here only for events
            // without absence, and partial absences are counted just below.
            if (item.tblEventAbsence.Count > 0)
                songEventInfo.EventName = "(F) " + item.tblEventType.DisplayDate;
            else
            {
                songEventInfo.EventName = item.tblEventType.DisplayDate;
                foreach (var key in OBHours.Keys)
                {
                    decimal OBMinute = 0;
                    OBHours.TryGetValue(key, out OBMinute);
                    string keyName = key.item.Name;

                    if (!myOB.ContainsKey(keyName))
                        myOB.Add(keyName, 0);

                    myOB[keyName] += OBMinute;
                }
            }

            // A partial absence still earns OB for the event. A whole-event absence earns none.
            if (item.tblEventAbsence.Count > 0 && !item.tblEventAbsence.First().isWholeEvent)
            {
                foreach (var key in OBHours.Keys)
                {
                    decimal OBMinute = 0;
                    OBHours.TryGetValue(key, out OBMinute);
                    string keyName = key.item.Name;

                    if (!myOB.ContainsKey(keyName))
                        myOB.Add(keyName, 0);

                    myOB[keyName] += OBMinute;
                }
            }
            // TimeUnit is in minutes, so 480 gives 8 hours.
            eventHours = item.tblEventType.TimeUnit / 60m;
            if (item.tblEventAbsence.Count > 0)
            {
                // A whole-event absence with no origin event counts as a flat 8 absence hours and
                // leaves eventHours unchanged. Otherwise the absence minutes come off the event.
                // For example, 480 minus 120 gives 6 work hours and 2 absence hours.
                if (item.tblEventAbsence.First().isWholeEvent && !item.tblEventAbsence.First().hadOriginEvent)
                    absenceHours = 8;
                else
                {
                    absenceHours = item.tblEventAbsence.First().timeInMinutes / 60m;
                    eventHours -= absenceHours;
                }

                string absenceType = item.tblEventAbsence.First().tblAbsence.absenceName;
                if (listAbsinceTypes.ContainsKey(absenceType))
                    listAbsinceTypes[absenceType] += absenceHours;
                else
                    listAbsinceTypes.Add(absenceType, absenceHours);

                // This dictionary is created fresh per event, so each event's entry holds at most
                // one absence type.
                songEventInfo.AbsenceHours = listAbsinceTypes;
                TotalAbsence += absenceHours;
            }

            songEventInfo.TotalOB = new Dictionary<string, decimal>();
            TotalHours += eventHours;
            foreach (KeyValuePair<string, decimal> pair in myOB)
            {
                string key = pair.Key;
                if (!TotalOB.ContainsKey(key))
                    TotalOB.Add(key, 0);
                if (!songEventInfo.TotalOB.ContainsKey(key))
                    songEventInfo.TotalOB.Add(key, 0);

                // OB amounts are minutes, so dividing by 60 gives hours in both the employee total
                // and the per-event entry.
                TotalOB[key] += myOB[pair.Key] / 60;
                songEventInfo.TotalOB[key] += (myOB[pair.Key] / 60);
            }

            // Per-event regular hours exclude OB time. For example, 6 hours with 90 OB minutes
            // gives 4.5.
            songEventInfo.Hours = eventHours - ((decimal)myOB.Sum(x => x.Value) / 60);
            eventInfo.Add(songEventInfo);
        }

        // OB hours are taken out of the regular total and then added back, so TotalTotalHours
        // equals regular plus OB hours. The result is never negative.
        TotalHours -= (decimal)TotalOB.Sum(x => x.Value);
        if (TotalHours < 0)
            TotalHours = 0;

        TotalTotalHours = (decimal)TotalOB.Sum(x => x.Value) + TotalHours;

        // Employees with no hours and no absence get no row. currentExcelList must already be set
        // by GetTitle.
        if (TotalTotalHours > 0 || TotalAbsence > 0)
            currentExcelList.list.Add(
            new ExcelObjectSalery
            {
                Id = userId,
                Fullname = fullName,
                TotalOB = TotalOB,
                Hours = TotalHours,
                TotalHours = TotalTotalHours,
                Event = eventInfo,
                TotalYearHours = TotalYearWorkHour(userId),
                TotalScheduledYearHours = TotalScheduledYearWorkHour(userId)
            }
            );


        return "";
    }

    /// <summary>
    /// Employee groups of the company that have users, sorted by name, cached per request.
    /// </summary>
    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllEmployeeGroupsByCompanyIdHavingUsers(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).ToList();
            return _userEmployeeGroup;
        }
    }

    /// <summary>
    /// All company users sorted by last name, cached per request.
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                var um = new UserManger();
                _userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").OrderBy(e => e.LastName).ToList();
            }
            return _userList;
        }
    }

    /// <summary>
    /// Picks the active users for a group (group mode) or all active users (station mode) and
    /// stores them for GetUserList. It opens a new titled list. An empty user set blanks the
    /// returned name.
    /// </summary>
    public string GetTitle(string pkId, string name)
    {
        if (ddlOrderBy.SelectedValue == "0")
            _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive == true).ToList();
        else
            _userListFromGroup = UserList.Where(u => u.IsActive == true).ToList();
        if (_userListFromGroup.Count() == 0)
            name = "";

        string title = ddlOrderBy.SelectedItem.Text + ": " + name;
        currentExcelList = new ExcelObjectSaleryList() { Title = title };
        currentExcelList.AllAbsenceTypes = AllAbsenceTypes;
        // Distinct works on references, so names were already made unique by LoadData's name-based
        // pass.
        currentExcelList.ObTypes = RuleListAll.Distinct().Select(x => x.Name).ToList();
        excelData.Add(currentExcelList);
        return name;
    }

    /// <summary>
    /// Returns the users picked by the preceding GetTitle, so GetTitle must run first for the same
    /// entry. It records pkId so GetTime can filter by station.
    /// </summary>
    public List<tblUsers> GetUserList(string pkId)
    {
        CurrentGroupId = pkId;

        return _userListFromGroup;
    }

    /// <summary>
    /// The argument must split into exactly two parts on ':', otherwise it is ignored. Only the
    /// "setDate" command acts, and the second part is not used.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument)) return;

        string[] arr = eventArgument.Split(':');
        if (arr.Length != 2) return;

        switch (arr[0])
        {
            case "setDate":
                SetDate();
                break;
        }
    }

    /// <summary>
    /// Invalid text in either box falls back to the current month. Either date past the fixed
    /// cutoff is clamped to it and the warning placeholder is shown, then the report reloads.
    /// </summary>
    private void SetDate()
    {
        // The || short-circuits, so a bad start leaves dateEnd unparsed until the fallback sets
        // it.
        if (!DateTime.TryParse(tbDateStart.Text, out dateStart) ||
           !DateTime.TryParse(tbDateEnd.Text, out dateEnd))
        {
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateEnd = dateStart.AddMonths(1).AddDays(-1);
        }
        if (dateStart > new DateTime(2010, 12, 31))
        {
            dateStart = new DateTime(2010, 12, 31);
            phNewDataWarning.Visible = true;
        }
        if(dateEnd > new DateTime(2010, 12, 31))
        {
            dateEnd = new DateTime(2010, 12, 31);
            phNewDataWarning.Visible = true;
        }

        LoadData();
    }

    /// <summary>
    /// Keeps the chosen grouping and re-reads the range with the same fallback, then rebuilds the
    /// report.
    /// </summary>
    protected void ddlOrderBy_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlOrderByIndex = ddlOrderBy.SelectedValue;
        if (!DateTime.TryParse(tbDateStart.Text, out dateStart) ||
           !DateTime.TryParse(tbDateEnd.Text, out dateEnd))
        {
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateEnd = dateStart.AddMonths(1).AddDays(-1);
        }
        LoadData();
    }

    /// <summary>
    /// Re-reads the range with the current-month fallback and reloads the report data.
    /// </summary>
    protected void btnGetExcel_Click(object sender, EventArgs e)
    {
        if (!DateTime.TryParse(tbDateStart.Text, out dateStart) ||
           !DateTime.TryParse(tbDateEnd.Text, out dateEnd))
        {
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateEnd = dateStart.AddMonths(1).AddDays(-1);
        }
        LoadData();
    }
    /// <summary>
    /// Only refreshes dateStart and dateEnd from the text boxes and does not reload.
    /// </summary>
    public void SetToDate()
    {
        if (!DateTime.TryParse(tbDateStart.Text, out dateStart) ||
    !DateTime.TryParse(tbDateEnd.Text, out dateEnd))
        {
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateEnd = dateStart.AddMonths(1).AddDays(-1);
        }
    }

    /// <summary>
    /// On failure only dateStart is reset. If the end text fails to parse, dateEnd stays at the
    /// default TryParse wrote.
    /// </summary>
    public string GetFromDate()
    {
        if (!DateTime.TryParse(tbDateStart.Text, out dateStart) ||
    !DateTime.TryParse(tbDateEnd.Text, out dateEnd))
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        return dateStart.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Same parsing as SetToDate, returning the end date as yyyy-MM-dd.
    /// </summary>
    public string GetToDate()
    {
        if (!DateTime.TryParse(tbDateStart.Text, out dateStart) ||
    !DateTime.TryParse(tbDateEnd.Text, out dateEnd))
        {
            dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateEnd = dateStart.AddMonths(1).AddDays(-1);
        }
        return dateEnd.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Reads the totals from the last GetTime call, so it must follow one. "0.##" drops trailing
    /// zeros, so 2.50 gives "2.5" and 3 gives "3". A missing name gives "0".
    /// </summary>
    public string GetOBValue(string name)
    {
        if (TotalOB.ContainsKey(name))
            return TotalOB[name].ToString("0.##");
        return "0";
    }
}
