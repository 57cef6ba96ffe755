/*
 * Builds the data and HTML fragments for a weekly time-report grid user control. Page_Load works
 * out whose week is shown and which week it is, then calls BindSources. BindSources generates
 * repeating schedule events, loads the week's reported time events and schedule events into
 * eventlist and schemalist, and binds one row per distinct key to repReportedHours. The public
 * helpers read the fields that Page_Load and BindSources set (dMonday, eventlist, schemalist,
 * internalCustomerId, currentuserId), so they give correct output only after Page_Load has run.
 * Row and option keys carry the prefixes "C_", "P_", "A_" and "F_", which tie the option lists to
 * the grid rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessLogic;
using System.Data;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessLogic.Administration;
using MELVALIN;
using Ixnerix.MessageSystem;
using ClosedXML.Excel;

public partial class ctrl_ctrlWeekList : System.Web.UI.UserControl
{
/// <summary>
/// Running row counter advanced by addIncrement; it is embedded in every input name that
/// GetEventsFromDay builds.
/// </summary>
public int rowid;
/// <summary>
/// Raw "d" query value; null when the query string has no such key.
/// </summary>
public string qD;
/// <summary>
/// ISO week number as text; BindSources passes it to Convert.ToInt32, so it must stay numeric.
/// </summary>
public string strWeek;
/// <summary>
/// Week start date as "yyyy-MM-dd"; BindSources parses it back into a DateTime.
/// </summary>
public string strQueryDate;
/// <summary>
/// Date six days after dMonday, formatted as "yyyy-MM-dd".
/// </summary>
public string strQueryWeek;
/// <summary>
/// Start of the displayed week; every per-day lookup adds a day offset to this value.
/// </summary>
public DateTime dMonday;
/// <summary>
/// Id that schedule events with no accountable id fall back to, used in the form "C_" +
/// internalCustomerId.
/// </summary>
public string internalCustomerId;
/// <summary>
/// Set only when the "d" query value parses; otherwise it stays null.
/// </summary>
public string dM;
/// <summary>
/// Text form of reportType from the company's first config entry.
/// </summary>
public string reporttype;

/// <summary>
/// Captured when the control instance is created, so one request always uses a single date.
/// </summary>
private DateTime Today = DateTime.Today;
/// <summary>
/// Reported time events for the displayed week and staff member, filled by BindSources.
/// </summary>
public List<tblTimeReportEvent> eventlist = new List<tblTimeReportEvent>();
/// <summary>
/// Schedule events for the displayed week and staff member, filled by BindSources.
/// </summary>
public List<tblEvent> schemalist = new List<tblEvent>();
public List<ReportedHours> rephours = new List<ReportedHours>();
public List<tblTimeReportEvent> evt = new List<tblTimeReportEvent>();
/// <summary>
/// Starts as the logged-in user's pkId; Page_Load may replace it with the staff member chosen in
/// CurrentState.
/// </summary>
public string currentuserId = ((tblUsers)IxbeDex.CurrentUser.User).pkId;

protected void Page_Load(object sender, EventArgs e)
{
    // Check if user is logged in
    GlobalFunctions.AjaxUserLoggedOutMessage("../../");

    // With no staff member selected, the logged-in user becomes the selection. Otherwise the
    // selected staff id replaces currentuserId, so every fetch below loads that person's week.
    if (string.IsNullOrEmpty(CurrentState.CurrentStaffId))
        CurrentState.CurrentStaffId = currentuserId;
    else
        currentuserId = CurrentState.CurrentStaffId;

    #region - Hämta från Query -
    qD = Request.QueryString["d"];
    #endregion

    // Only the first config entry is read; its reportType is kept as a string.
    List<tblTimeReportCompanyConfig> configlist = new List<tblTimeReportCompanyConfig>();
    configlist = TimeReportManager.Instance.GetConfigFromCompany(IxbeDex.CurrentUser.CompanyId);
    reporttype = configlist.FirstOrDefault().reportType.ToString();

    // Looked up by both the company id and the current company's name.
    internalCustomerId = TimeReportManager.Instance.GetInternalCustomerId(IxbeDex.CurrentUser.CompanyId, IxbeDex.CurrentCompany.GetCompany().Name);

    #region - Förinställning av ISO veckonummer, nuvarande och datum till Måndag -
    // Defaults all week fields from today. For example, if today is a Wednesday, the week start is
    // the date GetMondayFromDate returns for it, and strQueryWeek is six days after that.
    strWeek = GlobalFunctions.getISOWeek(Today);
    strQueryDate = GlobalFunctions.GetMondayFromDate(Today).ToString("yyyy-MM-dd");
    strQueryWeek = GlobalFunctions.GetMondayFromDate(Today).AddDays(6).ToString("yyyy-MM-dd");
    dMonday = GlobalFunctions.GetMondayFromDate(Today);

    // A "d" value that DateTime.TryParse cannot read is ignored, and the current week stays in
    // place. Parsing follows the server's culture settings.
    if (qD != null)
    {
        DateTime d;
        if (DateTime.TryParse(qD, out d))
        {
            // Any date inside a week is snapped to that week's start, so every day in the same
            // week yields the same grid.
            dMonday = GlobalFunctions.GetMondayFromDate(d);
            strQueryDate = dMonday.ToString("yyyy-MM-dd");
            strQueryWeek = dMonday.AddDays(6).ToString("yyyy-MM-dd");
            strWeek = GlobalFunctions.getISOWeek(dMonday);
            dM = dMonday.ToString();
        }
    }
    #endregion

    // Must come last, because it reads strWeek, strQueryDate, dMonday and currentuserId as set
    // above.
    BindSources();
}

/// <summary>
/// Pre-increments, so the first call on a new control instance returns 1 and each later call
/// returns the next number.
/// </summary>
public int addIncrement()
{
    rowid = rowid + 1;
    return rowid;
}

/// <summary>
/// Builds the grid's row keys. CPA holds the accountable key, and CPAF holds that key or an "F_"
/// absence key. Rows come first from reported events, then from schedule events not already
/// covered. For example, reported events for "A_5" on Monday and Tuesday give one row {A_5, A_5},
/// and absence 3 with no accountable id gives {F_3, F_3}. The parameter hides the field of the same
/// name.
/// </summary>
public List<ReportedHours> GetReportHours(List<tblTimeReportEvent> eventlist)
{
    // Keeps one event per AccountableId and absence, so a week with several days on the same customer, project
    // or activity still yields a single row.
    List<tblTimeReportEvent> timereportdistinct = eventlist.GroupBy(e => new { e.AccountableId, Absence = e.FkAbsenceId ?? 0 }).Select(g => g.First()).ToList();

    // Schedule events are reduced with SchemaAccountableIdComparer before being merged with the
    // reported rows.
    List<tblEvent> schemaabsencedistinct = schemalist.Distinct(new SchemaAccountableIdComparer()).ToList();

    List<ReportedHours> wrd = new List<ReportedHours>();

    foreach (var day in timereportdistinct)
    {
        // An absence id of null or 0 both mean "no absence", matching the grouping above, which
        // maps null to 0.
        if ((day.FkAbsenceId == null || day.FkAbsenceId == 0))
        {
            wrd.Add(new ReportedHours
            {
                CPA = day.AccountableId,
                CPAF = day.AccountableId
            });
        }
        else
        {
            // An absence with no accountable id uses the "F_" key for both fields, so the row
            // still has a usable CPA.
            if (day.AccountableId == null)
                wrd.Add(new ReportedHours
                {
                    CPA = "F_" + day.FkAbsenceId,
                    CPAF = "F_" + day.FkAbsenceId
                });
            else
                wrd.Add(new ReportedHours
                {
                    CPA = day.AccountableId,
                    CPAF = "F_" + day.FkAbsenceId
                });
        }
    }

    // Schedule rows are added only if no reported row already covers them, so reported time takes
    // precedence for the row list.
    foreach (var day in schemaabsencedistinct)
    {
        // The "C_" fallback is the same key that GetEventsFromDay compares against
        // tempInternalCustomerId, so these rows find their schedule days there.
        string tempCPA;
        if (day.tblEventType.AccountableId == null || day.tblEventType.AccountableId == "") //Om det är ett internt jobb, dvs kund inte är angiven
            tempCPA = "C_" + internalCustomerId;
        else
            tempCPA = day.tblEventType.AccountableId;

        // A schedule event without absence is added only if no existing row has the same CPA.
        if (day.tblEventAbsence.FirstOrDefault() == null || day.tblEventAbsence.Count == 0)
            if (!wrd.Exists(e => e.CPA == tempCPA))
            {
                wrd.Add(new ReportedHours
                {
                    CPA = tempCPA,
                    CPAF = tempCPA
                });
            }
        // A schedule event with absence is checked by CPAF, using only its first absence entry.
        // Two events with the same absence therefore give a single row.
        if (day.tblEventAbsence.Count != 0)
        {
            string tempCPAF = "F_" + day.tblEventAbsence.FirstOrDefault().FkAbsenceId;
            if (!wrd.Exists(e => e.CPAF == tempCPAF))
                wrd.Add(new ReportedHours
                {
                    CPA = tempCPA,
                    CPAF = "F_" + day.tblEventAbsence.FirstOrDefault().FkAbsenceId
                });
        }
    }

    return wrd;
}

/// <summary>
/// Returns the HTML for one grid cell: a hidden pkId input plus hour, start and end inputs. Names
/// follow the pattern "day{rowid}_{daynr}", so rowid 3 and daynr 2 give "day3_2start". daynr is
/// 1-based, so 1 is dMonday. The cell is filled from the reported event if one exists, otherwise
/// from the schedule, otherwise left empty.
/// </summary>
public string GetEventsFromDay(int daynr, string AccountableId, int rowid)
{
    #region - Collections -
    DateTime monday = dMonday;
    List<WeekReportDay> lists = new List<WeekReportDay>();
    int? tid;
    tid = null;

    //tidvariabler
    int daynr2 = daynr - 1;

    //Strängar
    string startime = "";
    string endtime = "";
    string funtext = "";
    string disabled = "";
    string sts = "";

    //listor
    List<tblEvent> schemaday = new List<tblEvent>();
    // By default, matches reported events on the exact date and the exact accountable key.
    List<tblTimeReportEvent> timereport = eventlist.Where(e =>
        e.date == monday.AddDays(daynr2) && e.AccountableId == AccountableId).ToList();

    // Keys of 3 or 4 characters, such as "F_7" or "F_12", are treated as absence keys. For these,
    // the reported events are matched by FkAbsenceId instead of by AccountableId.
    if (AccountableId.Length >= 3 && AccountableId.Length <= 4) //Frånvaro
    {
        string tempFkAbsenceId = AccountableId.Replace("F_", "");
        timereport = eventlist.Where(e =>
            e.date == monday.AddDays(daynr2) && e.FkAbsenceId.HasValue &&
            e.FkAbsenceId.Value.ToString() == tempFkAbsenceId).ToList();
    }

    // Key under which schedule events with no accountable id are grouped, matching GetReportHours.
    string tempInternalCustomerId = "C_" + internalCustomerId;

    // Detta koder ger schemadagar som det går att ta ut dagar/tider ifrån
    if (AccountableId == tempInternalCustomerId)
    {
        // The internal row collects schedule events whose type carries the internal key or no key
        // at all.
        schemaday =
            (schemalist.Where(e =>
                e.dateStart == monday.AddDays(daynr2) &&
                (e.tblEventType.AccountableId == tempInternalCustomerId || string.IsNullOrEmpty(e.tblEventType.AccountableId)))).ToList();
    }
    else if (AccountableId.Length >= 3 && AccountableId.Length <= 4) //Frånvaro
    {
        string tempFkAbsenceId = AccountableId.Replace("F_", "");

        // Absence rows match schedule events by their first absence entry only.
        schemaday =
            (schemalist.Where(e =>
                e.dateStart == monday.AddDays(daynr2) &&
                e.tblEventAbsence.Count != 0 && e.tblEventAbsence.FirstOrDefault().FkAbsenceId.ToString() ==
                tempFkAbsenceId)).ToList();
    }
    else
    {
        schemaday =
            (schemalist.Where(e =>
                e.dateStart == monday.AddDays(daynr2) && e.tblEventType.AccountableId == AccountableId)).ToList();
    }
    #endregion

    #region -- Börjar  börjar med en timereported --

    // A reported event wins over the schedule. Only the first match for the day is used.
    if (timereport.Count() != 0)
    {
        //Kollar först om det finns nått i timreporten
        if (timereport.FirstOrDefault().totalHours != null)
        {
            sts = "repped";
            tid = timereport.FirstOrDefault().totalHours;
        }
        else
        {
            // With no stored total, the first schedule event's length is used. If no schedule
            // event exists, the length is 0.
            if (schemaday.FirstOrDefault() != null)
            {
                TimeSpan starttimeschema = schemaday.FirstOrDefault().tblEventType.TimeStart.Value;
                TimeSpan endtimeschema = schemaday.FirstOrDefault().tblEventType.TimeEnd.Value;

                tid = 0;
                // A start later than the end means the shift crosses midnight. For 22:00 to 06:00,
                // this gives 24h - 22h + 6h = 8h, which is 480 minutes. For 08:00 to 16:30, the
                // other branch gives 510 minutes.
                if (starttimeschema > endtimeschema)
                    tid = (int)(TimeSpan.FromDays(1) - starttimeschema + endtimeschema).TotalMinutes;
                else
                    tid = (int)(endtimeschema - starttimeschema).TotalMinutes;
            }
            else
                tid = 0;
        }

        //Sätter start-/sluttiden till timereportens start-/sluttid
        if (timereport.FirstOrDefault().startTime != null)
        {
            // The hour is not padded, and only a zero minute becomes "00", so 14:00 is shown as
            // "14:00".
            var temp = timereport.FirstOrDefault().startTime.Value.Minute.ToString();
            if (temp == "0")
                temp = "00";
            startime = timereport.FirstOrDefault().startTime.Value.Hour.ToString() + ":" +
                       temp;
        }

        if (timereport.FirstOrDefault().endTime != null)
        {
            var temp = timereport.FirstOrDefault().endTime.Value.Minute.ToString();
            if (temp == "0")
                temp = "00";
            endtime = timereport.FirstOrDefault().endTime.Value.Hour.ToString() + ":" +
                      temp;
        }

        // The event's pkId goes into the hidden input, so a posted cell can be matched to its
        // existing record.
        string htmlId = timereport.FirstOrDefault().pkId;
        // Attested events get disabled inputs. Where attested start, end or total values exist,
        // they override the reported values.
        if (timereport.FirstOrDefault().isAttested)
        {
            disabled = "disabled=\"disabled\"";
            if (timereport.FirstOrDefault().attestStartTime != null)
            {
                var temp = timereport.FirstOrDefault().attestStartTime.Value.Minute.ToString();
                if (temp == "0")
                    temp = "00";
                startime = timereport.FirstOrDefault().attestStartTime.Value.Hour.ToString() + ":" +
                           temp;
            }

            if (timereport.FirstOrDefault().attestEndTime != null)
            {
                var temp = timereport.FirstOrDefault().attestEndTime.Value.Minute.ToString();
                if (temp == "0")
                    temp = "00";
                endtime = timereport.FirstOrDefault().attestEndTime.Value.Hour.ToString() + ":" +
                          temp;
            }

            if (timereport.FirstOrDefault().attestTotalHours != null)
                tid = timereport.FirstOrDefault().attestTotalHours;
        }

        funtext = funtext +
                  "<input name=\"pkId" + rowid + "_" + daynr + "\" id=\"pkId" + rowid + "_" + daynr + "\" value=\"" +
                  htmlId + "\" type=\"hidden\">";
        // tid is never null here: it comes from a non-null totalHours, from the schedule length,
        // from 0, or from a non-null attested total.
        funtext = funtext + "<input " + disabled + " name=\"day" + rowid + "_" + daynr + "\" id=\"day" + rowid + "_" +
                  daynr + "\" value=\"" + GlobalFunctions.MinutesToHoursNoRound((int)tid) + "\" class=\"tb hour " + sts +
                  "\" id=\"inp" + rowid + "_" + daynr + "\" />";
        funtext = funtext + "<input " + disabled + " name=\"day" + rowid + "_" + daynr + "start\" value=\"" +
                  startime.ToString() + "\" class=\"tb range tidtimeslide " + sts + "\" id=\"day" + rowid + "_" + daynr +
                  "start\" /> ";
        funtext = funtext + "<input " + disabled + " name=\"day" + rowid + "_" + daynr + "end\" value=\"" +
                  endtime.ToString() + "\" class=\"tb range tidtimeslide " + sts + "\" id=\"day" + rowid + "_" + daynr +
                  "end\" />";
    }

    #endregion -- Slutar börjar med en timereported --
    #region --Börja med en färdig schedule:--
    //Om det inte finns en TimeReport men en schedule så sätts den här
    else if (schemaday.Count != 0)
    {
        // Schedule-only cell: the hidden pkId is empty, and disabled is still "" here, so the
        // inputs stay editable.
        TimeSpan starttimeschema = schemaday.FirstOrDefault().tblEventType.TimeStart.Value;
        TimeSpan endtimeschema = schemaday.FirstOrDefault().tblEventType.TimeEnd.Value;

        tid = 0;
        if (starttimeschema > endtimeschema)
            tid = (int)(TimeSpan.FromDays(1) - starttimeschema + endtimeschema).TotalMinutes;
        else
            tid = (int)(endtimeschema - starttimeschema).TotalMinutes;

        // Same padding rule as for reported times, applied here to the TimeSpan parts.
        string starthour = starttimeschema.Minutes.ToString();
        if (starthour == "0")
            starthour = "00";
        startime = starttimeschema.Hours.ToString() + ":" + starthour;

        string endhour = endtimeschema.Minutes.ToString();
        if (endhour == "0")
            endhour = "00";
        endtime = endtimeschema.Hours.ToString() + ":" + endhour;

        funtext = funtext + "<input name=\"pkId" + rowid + "_" + daynr + "\" id=\"pkId" + rowid + "_" + daynr +
                  "\" value=\"\" type=\"hidden\">";
        funtext = funtext + "<input " + disabled + " name=\"day" + rowid + "_" + daynr + "\" id=\"day" + rowid + "_" +
                  daynr + "\" value=\"" + GlobalFunctions.MinutesToHoursNoRound((int)tid) + "\" class=\"tb hour\" id=\"inp" +
                  rowid + "_" + daynr + "\" />";
        funtext = funtext + "<input " + disabled + " name=\"day" + rowid + "_" + daynr + "start\" value=\"" +
                  startime.ToString() + "\" class=\"tb range tidtimeslide\" id=\"day" + rowid + "_" + daynr +
                  "start\" /> ";
        funtext = funtext + "<input " + disabled + " name=\"day" + rowid + "_" + daynr + "end\" value=\"" +
                  endtime.ToString() + "\" class=\"tb range tidtimeslide\" id=\"day" + rowid + "_" + daynr +
                  "end\" />";
    }
    #endregion
    #region --Och en default value för det som inte har någon schemaday eller timereport--
    else
    {
        // Neither a report nor a schedule exists for this cell, so all four inputs are rendered
        // empty and editable.
        funtext = funtext + "<input name=\"pkId" + rowid + "_" + daynr +
                  "\" id=\"pkId" + rowid + "_" + daynr + "\" value=\"\" type=\"hidden\">";
        funtext = funtext + "<input name=\"day" + rowid + "_" + daynr +
                  "\" value=\"\" class=\"tb hour\" id=\"inp" + rowid + "_" + daynr + "\" />";
        funtext = funtext + "<input name=\"day" + rowid + "_" + daynr +
                  "start\" value=\"\" class=\"tb range tidtimeslide\" id=\"day" + rowid + "_" + daynr + "start\" /> ";
        funtext = funtext + "<input name=\"day" + rowid + "_" + daynr +
                  "end\" value=\"\" class=\"tb range tidtimeslide\" id=\"day" + rowid + "_" + daynr + "end\" />";
    }
    #endregion

    return funtext;
}

/// <summary>
/// Fetches the week's events again from TimeReportManager instead of using eventlist. Here daynr is
/// added directly, so 0 means dMonday, whereas in GetEventsFromDay 1 means dMonday. Returns the
/// first match's totalHours, or null when nothing matches.
/// </summary>
public int? GetHourFromDay(int daynr, string AccountableId)
{
    DateTime today = dMonday;
    List<WeekReportDay> lists = new List<WeekReportDay>();

    int? tid = null;
    List<tblTimeReportEvent> orgTimeEvent =
        TimeReportManager.Instance.GetTimeReportEvents(dMonday, currentuserId).Where(e =>
            e.date == today.AddDays(daynr) && e.AccountableId == AccountableId).ToList();

    if (orgTimeEvent.Count() != 0)
    {
        tid = orgTimeEvent.FirstOrDefault().totalHours;
    }

    return tid;
}

/// <summary>
/// Same lookup as GetHourFromDay, with daynr as a 0-based offset. Returns the first match's start
/// time as hour "." minute with no padding, such as "14.30", or "" when there is no event or no
/// start time.
/// </summary>
public string GetStartFromDay(int daynr, string AccountableId)
{
    DateTime today = dMonday;
    DateTime? starttime = null;

    string startime = "";
    List<tblTimeReportEvent> eventday = new List<tblTimeReportEvent>();

    eventday = TimeReportManager.Instance.GetTimeReportEvents(dMonday, currentuserId).Where(e =>
        e.date == today.AddDays(daynr) && e.AccountableId == AccountableId).ToList();
    if (eventday.Count() != 0)
    {
        if (eventday.FirstOrDefault().startTime != null)
        {
            starttime = eventday.FirstOrDefault().startTime;
            startime = starttime.Value.Hour.ToString() + "." + starttime.Value.Minute.ToString();
        }
    }
    return startime;
}

/// <summary>
/// Mirrors GetStartFromDay for the end time, using the same "hour.minute" format and returning ""
/// when nothing is found.
/// </summary>
public string GetEndFromDay(int daynr, string AccountableId)
{
    DateTime today = dMonday;
    DateTime? endtime = null;

    string endtimer = "";
    List<tblTimeReportEvent> eventday = new List<tblTimeReportEvent>();

    eventday = TimeReportManager.Instance.GetTimeReportEvents(dMonday, currentuserId).Where(e =>
        e.date == today.AddDays(daynr) && e.AccountableId == AccountableId).ToList();
    if (eventday.Count() != 0)
    {
        if (eventday.FirstOrDefault().endTime != null)
        {
            endtime = eventday.FirstOrDefault().endTime;
            endtimer = endtime.Value.Hour.ToString() + "." + endtime.Value.Minute.ToString();
        }
    }
    return endtimer;
}

/// <summary>
/// Compares the two values by their string forms, so any object whose ToString equals the number
/// matches. Returns the attribute text to insert into an option tag.
/// </summary>
public string CheckSelectedPlace(object placeval, int currval)
{
    if (placeval.ToString() == currval.ToString())
        return "selected=selected";
    else
        return "";
}

/// <summary>
/// Builds absence options with "F_" keys, matching the absence keys that GetReportHours and
/// GetEventsFromDay use. Options are sorted by their encoded name and labelled with the "Frånvaro:
/// " prefix. A null list yields a single disabled placeholder option.
/// </summary>
public string GetAbsenceList()
{
    string query = "";
    List<tblAbsence> absences = new List<tblAbsence>();
    absences = SchemaManager.Instance.ListAllAbsenceTypes();

    List<ComboBoxList> comboList = new List<ComboBoxList>();

    if (absences != null)
    {
        foreach (var absence in absences)
            comboList.Add(new ComboBoxList
            {
                CPA = "F_" + absence.pkId,
                CPAName = HttpUtility.HtmlEncode(absence.absenceName)
            });
    }
    else
        query = "<option disabled=\"disabled\">Inga projekt</option>";

    foreach (var comboselect in comboList.OrderBy(e => e.CPAName))
    {
        query =
            query + "<option value=\"" + comboselect.CPA + "\">Frånvaro: " + comboselect.CPAName + "</option>";
    }
    return query;
}

/// <summary>
/// Builds one sorted option list that mixes activities ("A_"), projects ("P_") and customers
/// ("C_"). The keys match the AccountableId forms the grid rows use. Labels are HTML-encoded pieces
/// joined with &amp;raquo;, so they are inserted as markup without further encoding.
/// </summary>
public string GetCustomerList()
{
    string queryP = "";
    string query = "";

    List<tblCustomer> customers = new List<tblCustomer>();
    List<tblProject> projectlist = null;
    List<tblProjectActivity> projectactivitylist = null;
    List<ComboBoxList> comboList = new List<ComboBoxList>();

    // An activity is kept only if it, its project and that project's customer are all active.
    projectactivitylist = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy
            (c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName)
        .Where(e => e.tblProject.active && e.tblProject.tblCustomer.active && e.active).ToList();
    // A project is kept only if it and its customer are both active.
    projectlist = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
        .OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName)
        .Where(e => e.active && e.tblCustomer.active).ToList();

    customers = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId)
        .Where(e => e.active).ToList();

    if (customers != null)
    {
        foreach (var activities in projectactivitylist)
        {
            comboList.Add(new ComboBoxList
            {
                CPA = "A_" + activities.pkId,
                CPAName = HttpUtility.HtmlEncode(activities.tblProject.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(activities.tblProject.projectName) + " &raquo; " +
                          HttpUtility.HtmlEncode(activities.activityName)
            });
            queryP = queryP +
                     "<option value=\"A_" +
                     activities.pkId + "\">" + HttpUtility.HtmlEncode(activities.tblProject.CustomerName) + " &raquo; " +
                     HttpUtility.HtmlEncode(activities.tblProject.projectName) + " &raquo; " + HttpUtility.HtmlEncode(activities.activityName) +
                     "</option>";
        }

        foreach (var projects in projectlist)
        {
            comboList.Add(new ComboBoxList
            {
                CPA = "P_" + projects.pkId,
                CPAName = HttpUtility.HtmlEncode(projects.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(projects.projectName)
            });
            queryP = queryP +
                     "<option value=\"P_" +
                     projects.pkId + "\">" + HttpUtility.HtmlEncode(projects.CustomerName) + " &raquo; " +
                     HttpUtility.HtmlEncode(projects.projectName) + "</option>";
        }

        foreach (var comboselect in customers)
        {
            comboList.Add(new ComboBoxList
            {
                CPA = "C_" + comboselect.pkId,
                CPAName = HttpUtility.HtmlEncode(comboselect.customerName)
            });
            queryP = queryP +
                    "<option value=\"C_" + comboselect.pkId + "\">" + HttpUtility.HtmlEncode(comboselect.customerName) +
                    "</option>";
        }
    }
    else
    {
        queryP = "<option disabled=\"disabled\">Inga projekt</option>";
        query = "<option disabled=\"disabled\">Inga projekt</option>";
    }

    // Sorting runs on the encoded labels, so customers, projects and activities interleave by
    // name. A customer "X" sorts before its project "X &raquo; Y".
    foreach (var comboselect in comboList.OrderBy(e => e.CPAName))
    {
        query = query + "<option value=\"" + comboselect.CPA + "\">" + comboselect.CPAName + "</option>";
    }

    return query;
}

/// <summary>
/// Option values are raw project ids with no prefix. The customerid attribute carries each
/// project's FkCustomerId. A null list yields a disabled placeholder option.
/// </summary>
public string GetProjectList()
{
    string query = "";
    List<tblProject> projects = new List<tblProject>();
    projects = TimeReportManager.Instance.GetProjectByCompanyId(IxbeDex.CurrentUser.CompanyId);

    if (projects != null)
    {
        foreach (var projectselect in projects)
        {
            query = query + "<option value=\"" + projectselect.pkId + "\" customerid=\"" + projectselect.FkCustomerId +
                    "\">" +
                    HttpUtility.HtmlEncode(projectselect.projectName) + "</option>";
        }
    }
    else
    {
        query = "<option disabled=\"disabled\">Inga projekt</option>";
    }

    return query;
}

/// <summary>
/// Option values are raw activity ids, with each activity's FkProjectId in a projectid attribute. A
/// null list yields a disabled placeholder option.
/// </summary>
public string GetProjectActivityList()
{
    string query = "";
    List<tblProjectActivity> projectactivities = new List<tblProjectActivity>();
    projectactivities = TimeReportManager.Instance.GetProjectActivityByCompanyId(IxbeDex.CurrentUser.CompanyId);

    if (projectactivities != null)
    {
        foreach (var projectactivityselect in projectactivities)
        {
            query = query + "<option value=\"" + projectactivityselect.pkId + "\" projectid=\"" +
                    projectactivityselect.FkProjectId +
                    "\">" + HttpUtility.HtmlEncode(projectactivityselect.activityName) + "</option>";
        }
    }
    else
    {
        query = "<option disabled=\"disabled\">Inga aktiviteter</option>";
    }

    return query;
}

#region - Bind Source , Get report hours -

/// <summary>
/// Loads everything the grid needs for dMonday's week. It relies on strWeek and strQueryDate being
/// set first, as Page_Load does.
/// </summary>
public void BindSources()
{
    #region - Bindar upp schema från Customer-configen -
    // CreateRepeatingEvents runs once per company schema, for this week number and start date. It
    // runs before schemalist is read further down.
    var schedulemanager = SchemaManager.Instance;

    List<tblSchema> schedulelist = schedulemanager.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
    // Throws if strWeek is not numeric.
    int calendarweek = Convert.ToInt32(strWeek);
    DateTime starttime = DateTime.Parse(strQueryDate);
    if (schedulelist.Count > 0)
    {
        foreach (var schedule in schedulelist)
        {
            schedulemanager.CreateRepeatingEvents(calendarweek, schedule, starttime, IxbeDex.CurrentUser.CompanyId);
        }
    }
    #endregion

    // Stored in the field so that GetEventsFromDay can filter it per cell without fetching again.
    eventlist = TimeReportManager.Instance.GetTimeReportEvents(dMonday, currentuserId);

    // Schedule events and the reported time are both fetched for currentuserId, which may be a
    // different staff member.
    schemalist = EventDB.Instance.GetEventFromDateIdAndUserForTimeReport(dMonday,
        currentuserId);

    //Bara fetchar alla repped hours av anledningen att veta totalen
    List<ReportedHours> reportedhours = GetReportHours(eventlist);

    // Each repeater row gets one ReportedHours entry, whose CPA and CPAF keys are what
    // GetEventsFromDay is called with.
    repReportedHours.DataSource = reportedhours;
    repReportedHours.DataBind();
}

#endregion

}
