/*
 * Shows one week of the signed-in user's time report events. Page_Load reads the posted start
 * date, works out the week's Monday and Sunday, and binds the repeater to one entry per day from
 * the start date through Sunday. The public helpers are called from the page markup while rows
 * render. Several of them keep state between calls (the current date, week labels already shown,
 * the last Monday seen), so they depend on rows arriving in date order. Report events and holidays
 * are loaded lazily once per request and shared by every row, and the project drop-down HTML is
 * built once and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;

public partial class Ajax_tidrapport_ProjectTimeReportWeekList : System.Web.UI.Page
{
    /// <summary>
    /// Today is the default when no valid startDate is posted; SetDate overwrites this on each
    /// load.
    /// </summary>
    public DateTime DateStart = System.DateTime.Now.Date;
    public DateTime CurrentDate;
    public DateTime DMonday;
    public DateTime DateEnd;
    public string CurrentDateString = "";
    /// <summary>
    /// ISO week labels already written in this request, so each week number is shown only once.
    /// </summary>
    private List<string> renderdWeekItems = new List<string>();

    /// <summary>
    /// Cached option HTML; stays null until GetCustomerList first builds it.
    /// </summary>
    private string _customerDropDown;

    protected void Page_Load(object sender, EventArgs e)
    {
        // SetDate must run first, because LoadData enumerates DateList, which reads DateStart and
        // DateEnd.
        SetDate();
        LoadData();
    }

    private DateTime _prevMonday;
    private List<tblTimeReportEvent> _reportList;
    public List<tblTimeReportEvent> GetReportsFromDate(DateTime date)
    {
        // This is an exact DateTime match, so an event whose date carries a time of day won't
        // match a midnight date.
        var rList = ReportList.Where(e => e.date == date).ToList();
        // A day without events gets one placeholder that carries only the date, so the day still
        // renders a row.
        if (rList.Count == 0) rList.Add(new tblTimeReportEvent { date = date});
        return rList;
    }

    private void LoadData()
    {
        repDates.DataSource = DateList;
        repDates.DataBind();
    }
    private void SetDate()
    {
        var dtCurrentDate = Request.Form["startDate"];

        // TryParse writes DateTime.MinValue into DateStart when it fails, so the fallback to today
        // is needed in that case as well as for an empty value.
        if (string.IsNullOrEmpty(dtCurrentDate) || !DateTime.TryParse(dtCurrentDate, out DateStart)) DateStart = System.DateTime.Now.Date;
        
        //Set the monday and sunday for selected week
        DMonday = GlobalFunctions.GetMondayFromDate(DateStart);
        // DateEnd is the Sunday six days after DMonday, and DateList stops there.
        DateEnd = DMonday.AddDays(6);
    }
    /// <summary>
    /// Returns an empty string so it can sit in markup and write nothing. CurrentDateString holds
    /// the date text only on the first row of a new date and is blank on further rows of the same
    /// day.
    /// </summary>
    public string SetCurrentDate(DateTime theDate)
    {
        if (CurrentDate != theDate)
        {
            CurrentDate = theDate;
            CurrentDateString = theDate.ToShortDateString();
        }
        else CurrentDateString = "";
        return ""; 
    }
    public string GetCurrentDay()
    {
        // Abbreviated weekday name in the current culture.
        return CurrentDate.ToString("ddd");
    }
    public string GetHolidayNameFromCurrentDate()
    {
        // Emits a class attribute, plus a tooltip with the name of the first holiday on
        // CurrentDate when there is one.
        return Holidays.ContainsValue(CurrentDate) ? "class=\"date tooltip\" title=\"" + Holidays.FirstOrDefault(x => x.Value == CurrentDate).Key + "\" data-offline=\"offline\"" : "class=\"date\"";
    }
    public string GetWeekNumber()
    {
        string weekNo = "";
        var isoWeek = GlobalFunctions.getISOWeek(CurrentDate);
        // Example: if the first row's week label is "12", that row gets "v.12" and later rows of
        // the same week get an empty string.
        if (!renderdWeekItems.Contains(isoWeek))
        {
            renderdWeekItems.Add(isoWeek);           
            weekNo = "v." + isoWeek;
        }       
        return weekNo;
    }
    public IEnumerable<DateTime> DateList
    {
        get
        {
            // Starts one day before DateStart because the loop adds a day before each yield. A
            // Wednesday start yields Wednesday through Sunday, five dates; a Sunday start yields
            // only that Sunday.
            DateTime date = DateStart.AddDays(-1);

            while (date < DateEnd)
            {
                date = date.AddDays(1);
                yield return date;
            }
        }
    }

    private Dictionary<string, DateTime> _holidays;
    public Dictionary<string, DateTime> Holidays
    {
        get
        {
            if (_holidays == null)
            {                
                // Copied into a new dictionary, so entries added below go only into this copy.
                _holidays = new Dictionary<string, DateTime>(SwedishHolidays.GetHolidays(DateStart.Year));
                // A week that crosses New Year also needs the next year's holidays. Their keys get
                // that year appended, so a holiday name already present for the first year can
                // still be added.
                if (DateStart.Year != DateEnd.Year)
                {
                    var nextYearHolidays = SwedishHolidays.GetHolidays(DateEnd.Year);
                    foreach (var year in nextYearHolidays)
                    {
                        // A key that already exists is skipped rather than letting Add throw.
                        if (!_holidays.ContainsKey(year.Key + " " +  DateEnd.Year))
                            _holidays.Add(year.Key + " " + DateEnd.Year, year.Value);
                    }
                }
            }


            return _holidays;
        }
    }

    public string GetCustomerList(string eventId)
    {
        // Built once per page instance, so every row gets the same option list whatever eventId it
        // passes.
        if (_customerDropDown != null) return _customerDropDown; 
        var tmpList = new List<ComboBoxList>();
        
        var projActivity = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
            .OrderBy(c => c.tblProject.tblCustomer.customerName)
            .ThenBy(c => c.tblProject.projectName)
            .Where(e => e.tblProject.active && e.tblProject.tblCustomer.active && e.active)
            .ToList();
        var projects = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
            .OrderBy(c => c.tblCustomer.customerName)
            .ThenBy(c => c.projectName)
            .Where(e => e.active && e.tblCustomer.active)
            .ToList();
        var customer = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(e => e.active).ToList();


        if (customer != null)
        {
            // Each option value has a prefix for the kind of id: A_ for an activity, P_ for a
            // project, C_ for a customer. Names are HTML-encoded before the &raquo; separators are
            // added, so only the separators remain markup.
            tmpList.AddRange(projActivity.Select(item => new ComboBoxList { CPA = "A_" + item.pkId, CPAName = HttpUtility.HtmlEncode(item.tblProject.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(item.tblProject.projectName) + " &raquo; " + HttpUtility.HtmlEncode(item.activityName) }));
            tmpList.AddRange(projects.Select(item => new ComboBoxList { CPA = "P_" + item.pkId, CPAName = HttpUtility.HtmlEncode(item.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(item.projectName) }));
            tmpList.AddRange(customer.Select(item => new ComboBoxList { CPA = "C_" + item.pkId, CPAName = HttpUtility.HtmlEncode(item.customerName) }));
        }
        else _customerDropDown = "<option disabled=\"disabled\">Inga projekt</option>";

        // All three kinds are merged and sorted by display text, so "Cust" comes before "Cust »
        // Proj", which comes before "Cust » Proj » Act".
        foreach (var item in tmpList.OrderBy(e => e.CPAName))
        {
            _customerDropDown += "<option value=\"" + item.CPA + "\">" + item.CPAName + "</option>";
        }

        return _customerDropDown;
    }
    public string GetReportId(tblTimeReportEvent evt)
    {
        if (!string.IsNullOrEmpty(evt.pkId))
            return evt.pkId;
        else
            return "";
    }
    public string GetUserReportedStartTime(tblTimeReportEvent evt)
    {
        // Times are shown in 24-hour HH:mm; the result is empty when no time is reported.
        if (evt.startTime.HasValue)
            return evt.startTime.Value.ToString("HH:mm");
        else
            return "";
    }
    public string GetUserReportedEndTime(tblTimeReportEvent evt)
    {
        if (evt.endTime.HasValue)
            return evt.endTime.Value.ToString("HH:mm");
        else
            return "";
    }
    public string GetUserReportedTime(tblTimeReportEvent evt)
    {
        // A start/end pair takes priority over totalHours. Example: 08:00 to 16:30 gives 510
        // minutes, which is handed to MinutesToHoursNoRound.
        if (evt.startTime.HasValue)
            if (evt.endTime.HasValue)
                return GlobalFunctions.MinutesToHoursNoRound(
                    (int)(evt.endTime.Value - evt.startTime.Value).TotalMinutes
                    );

        // totalHours goes unchanged through the same conversion as the minute difference above.
        if (evt.totalHours.HasValue)
            return GlobalFunctions.MinutesToHoursNoRound(evt.totalHours.Value);

        return "";
    }
    public string GetEventRowClass(tblTimeReportEvent evt)
    {
        string cssClass = "";
        if (!evt.date.HasValue) return cssClass;
        cssClass += GetRedDayCss(evt.date.Value.Date);
        
        if (evt.date.Value.DayOfWeek == DayOfWeek.Monday)
        {
            // Only the first row of a given Monday gets " monday", because later rows of that day
            // find _prevMonday already set.
            if (_prevMonday != evt.date.Value.Date)
            {
                cssClass += " monday";
                _prevMonday = evt.date.Value.Date;
            }
        }

        // Attested takes precedence; otherwise a row with a full time pair or a total gets "
        // ownTimes".
        if (evt.isAttested)
            cssClass += " attested";
        else if ((evt.startTime.HasValue && evt.endTime.HasValue) ||
                evt.totalHours.HasValue)
             cssClass += " ownTimes";
        
        return cssClass;
    }
    public string GetRedDayCss(DateTime date)
    {

        int dayOfWeek = (int)date.DayOfWeek;
        bool holiday = Holidays.ContainsValue(date);
        // The today highlight wins over the red-day marking; holidays and Sundays (DayOfWeek 0)
        // are red.
        if (date.Date == DateTime.Today.Date)
            return " divLineToday";
        else if (holiday)
            return " divLineRed";
        else if (dayOfWeek == 0)
            return " divLineRed";
        else
            return "";
    }

    public List<tblTimeReportEvent> ReportList
    {
        get
        {
            if (_reportList == null)
            {
                // Loaded once per request for the week starting at DMonday and the signed-in user.
                // A null result becomes an empty list so callers can query it directly.
                _reportList = TimeReportManager.Instance.GetTimeReportEvents(DMonday, IxbeDex.CurrentUser.User.pkId);

                if (_reportList == null)
                    _reportList = new List<tblTimeReportEvent>();
            }
            return _reportList;
        }
        set { _reportList = value; }
    }

}
