using System;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using System.Linq;



public partial class Ajax_UserSalaryInfo : System.Web.UI.Page
{
    #region Members
    private DateTime _DateStart;
    private DateTime _DateStop;
    private List<tblEvent> _EventList;
    private string _UserId;
    private List<SalaryReportHelper.UnionDealList> _SalaryList;
    private SalaryReportHelper.UnionDealList _CurrentList;
    public List<tblRules> RuleListAll = new List<tblRules>();
    #endregion
    #region Props
    public string EventTypeDisplayName { get; set; }
    public Decimal TotalHours { get; set; }
    public Decimal TotalTotalHours { get; set; }
    public Dictionary<string, decimal> TotalOB { get; set; }
    public Decimal TotalAbsence { get; set; }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setting expiry a minute in the past keeps browsers from reusing cached salary output; it
        // runs before the auth check, so it covers every response.
        Response.Cache.SetExpires(System.DateTime.Now.AddMinutes(-1));
        if (!Request.IsAuthenticated) return;

        LoadData(); // Läs in data för denna användaren
    }
    private void LoadData()
    {
        repEventList.DataSource = SalaryList;
        repEventList.DataBind();
    }
    public int colspan;
    #region Help Methods
    public string UseFlex()
    {
        //Unions use flex?
        if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentUser.CompanyId, (int)Ixnerix.Common.Constants.CompanySettings.UseFlexSaldo) && UserId != null)
        {
            UserManger _um = new UserManger();
            // An empty string leaves the flex column visible and "none" hides it, so the return
            // value is used as a CSS display value.
            return _um.RetriveUser(UserId, true).HasFlex ? "" : "none";  //from database
        }
        else
        {
            return "none";
        }
    }
    /// <summary>
    /// Get totalhours in dictionary, if invoicing is all edited this can be deleted
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, decimal> GetSortOrderTotalHours()
    {
        //Get list of tblEvents from union
        var eventList = CurrentList.Events.Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
        // The sorted, distinct list is passed both as the events to total and as the context list.
        return SalaryReportHelper.GetTotalHoursFromEventList(eventList, CurrentList, eventList);
    }
    /// <summary>
    /// The empty return lets this be called where output is expected without adding text.
    /// </summary>
    public string SetCurrentList(SalaryReportHelper.UnionDealList list)
    {
        CurrentList = list;
        // Four fixed columns plus one per OB type, e.g. 3 OB types give 7; GetCalcTotalHourHeader
        // may add one more, so it must run after this for the same list.
        this.colspan = 4 + list.OBTypes.Count;
        return "";
    }
    /// <summary>
    /// If Absence is Declare, Return String With Red Declare Icon.
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAbsenceTitle(tblEvent evt)
    {
        string result = "";
        // Only the first linked absence's name is shown, even when several exist.
        if (evt.tblEventAbsence.Count > 0) result = "<img src='static/gfx/ico/error.png' class='L tooltip' data-offline='offline' title='" + evt.tblEventAbsence.FirstOrDefault().tblAbsence.absenceName + "'> (F) ";
        return result;
    }
    /// <summary>
    /// Create Array of Total OB Hours from list, Can Look at this thing...
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<string, decimal> GetOBFromEvent(tblEvent theEvent)
    {
        List<tblEvent> evtOnly = new List<tblEvent>() { theEvent };
        // Per-event totals are still computed against all events of the current list, not just
        // this one.
        return SalaryReportHelper.GetTotalHoursFromEventList(evtOnly, CurrentList, CurrentList.Events);
    }
    /// <summary>
    /// Gets the Row color for the events in the list.
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetRowCSS(tblEvent evt)
    {
        // Null or empty OB collections give no row class.
        if (evt.OB != null && evt.OB.Count() > 0)
        {
            // Holidays with no name, or with a name starting with "Dag", do not colour the row.
            if (evt.OB.Any(e => e.isHoliday && e.holidayName != null && !e.holidayName.StartsWith("Dag"))) return "redDay"; //Full day of = red color row
        }
        return "";
    }
    /// <summary>
    /// Get eventClasses Headers, as List
    /// </summary>
    /// <returns></returns>
    public List<string> GetEventClassTableHeaders()
    {
        //Sortorder is set in the database, and fetched from manager
        return CurrentList.EventClassTypesFromEvents.OrderBy(e => e.id).Select(ev => ev.acronym).ToList();
    }
    /// <summary>
    /// Get OBFields Headers, as List
    /// </summary>
    /// <returns></returns>
    public List<string> GetOBTableHeaders()
    {
        // Sortorder is set in the database, and fetched from manager
        return CurrentList.OBTypes.OrderBy(e => e.obName).Select(ev => ev.obName).ToList();
    }
    /// <summary>
    /// Set Zero to 0
    /// </summary>
    /// <param name="OBvalue"></param>
    /// <returns></returns>
    public string GetOBValue(Decimal OBvalue)
    {
        // Zero and negative values both print "0"; positives keep up to two decimals, e.g. 7.50
        // gives "7.5" and 8.00 gives "8".
        return OBvalue > 0 ? OBvalue.ToString("0.##") : "0";
    }
    /// <summary>
    /// Attested 
    /// </summary>
    /// <param name="in"></param>
    /// <returns></returns>
    public string IsAttested(tblEvent currEvent)
    {
        return currEvent.IsAttested == false ? "Nej" : "Ja";
    }
    public string GetStaffTime(tblEvent currEvent)
    {
        // Mode 0 reads the DateIn/DateOut pair.
        string time1 = GetStartTime(currEvent, 0);
        string time2 = GetEndTime(currEvent, 0);
        return time1 + " - " + time2;
    }
    public string GetWorkedTime(tblEvent currEvent)
    {
        // Mode 1 reads the desired pair.
        string time1 = GetStartTime(currEvent, 1);
        string time2 = GetEndTime(currEvent, 1);
        return time1 + " - " + time2;
    }
    /// <summary>
    /// Start tid
    /// </summary>
    /// <param name="currEvent"></param>
    /// <param name="chosenTime"></param>
    /// <returns></returns>
    public string GetStartTime(tblEvent currEvent, int chosenTime)
    {
        // Only the first staff-time row is read; a null DateIn or DateInDesired throws on .Value
        // and is caught, giving "".
        try
        {
            if (currEvent.tblStaffTime != null && currEvent.tblStaffTime.Count > 0)
            {
                var staffTimeObj = currEvent.tblStaffTime.FirstOrDefault();
                switch (chosenTime)
                {
                    // Modes other than 0 and 1 give "".
                    case 0:
                        if (staffTimeObj != null) return staffTimeObj.DateIn.Value.ToString("HH:mm");
                        break;
                    case 1:
                        if (staffTimeObj != null) return staffTimeObj.DateInDesired.Value.ToString("HH:mm");
                        break;
                    default:
                        return "";
                }
            }
            return "";
        }
        catch
        {
            return "";
        }
    }
    /// <summary>
    /// Slut tid
    /// </summary>
    /// <param name="currEvent"></param>
    /// <param name="chosenTime"></param>
    /// <returns></returns>
    public string GetEndTime(tblEvent currEvent, int chosenTime)
    {
        try
        {
            if (currEvent.tblStaffTime != null && currEvent.tblStaffTime.Count > 0)
            {
                var staffTimeObj = currEvent.tblStaffTime.FirstOrDefault();
                // No default case, so other modes fall through to the empty return.
                switch (chosenTime)
                {
                    case 0:
                        if (staffTimeObj != null) return staffTimeObj.DateOut.Value.ToString("HH:mm");
                        break;
                    case 1:
                        if (staffTimeObj != null) return staffTimeObj.DateOutDesired.Value.ToString("HH:mm");
                        break;

                }
            }

            return "";
        }
        catch
        {
            return "";
        }
    }
    /// <summary>
    /// Event string for Eventname
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetEventTitle(tblEvent evt)
    {
        if (evt.tblEventType != null && !String.IsNullOrEmpty(evt.tblEventType.Name))
        {
            return evt.tblEventType.Name;
        }
        return "";
    }
    /// <summary>
    /// Attested Start Time, attested = Godkänn från admin
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAttestedStartTime(tblEvent evt)
    {
        // Unattested events show a blank time; attested ones use 24-hour "HH:mm".
        return (evt.IsAttested ? evt.AttestedWorkStartDateTime.ToString("HH:mm") : "");
    }
    /// <summary>
    /// Attested End Time, attested = Godkänn från admin
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public string GetAttestedEndTime(tblEvent evt)
    {
        return (evt.IsAttested ? evt.AttestedWorkEndDateTime.ToString("HH:mm") : "");
    }
    public string GetCalcTotalHourHeader()
    {
        string header = "";
        // The extra column appears only if some OB type has a percent value; colspan grows each
        // time this runs.
        if (CurrentList.OBTypes.Where(e => e.tblOBValues.Where(c => c.isPercent == true).Any()).Distinct().Any())
        {
            header = "<th class=\"thHourSum\" style=\"width:70px;\">P. / K. Tim.</th>";
            colspan = colspan + 1;
        }
        return header;
    }
    /// <summary>
    /// Get the events of the current list, distinct and sorted by start date
    /// </summary>
    /// <returns></returns>
    public List<tblEvent> GetEventsFromUserAndSortOrder()
    {
        return CurrentList.Events.Distinct().OrderBy(e => e.dateStart).ToList().Select(usr => usr).ToList();
    }
    /// <summary>
    /// Get totalhours in dictionary for all events of the current list
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, decimal> GetUserTotalHoursForSort()
    {
        var eventList = CurrentList.Events.Select(usr => usr).ToList();
        return SalaryReportHelper.GetTotalHoursFromEventList(eventList, CurrentList, CurrentList.Events);
    }
    #endregion
    #region Properties
    // Läs in aktuell datum
    public DateTime DateStart
    {
        get
        {
            DateTime d1;
            // A missing or unparseable d1 falls back to one month before now, recomputed on every
            // read.
            if (DateTime.TryParse(Request.QueryString["d1"], out d1)) _DateStart = d1;
            else _DateStart = DateTime.Now.AddMonths(-1);
            return _DateStart;
        }
    }
    // Läs in aktuell datum
    public DateTime DateStop
    {
        get
        {
            DateTime d2 = DateTime.Now;
            // A d2 later than now, or one that does not parse, is clamped to now.
            if (DateTime.TryParse(Request.QueryString["d2"], out d2) && d2 <= DateTime.Now) _DateStop = d2;
            else _DateStop = DateTime.Now;
            return _DateStop;
        }
    }
    /// <summary>
    /// Get events from the eventlist, and also get day adjustment that fell in during the year as an "event"
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            // The query runs once per request; the sort and filter below repeat on every read but
            // give the same result.
            if (_EventList == null)
                _EventList = SchemaManager.Instance.GetEventFromDateIdAndUserIdForSalary(DateStart, DateStop, UserId);  //Alla godkända dateStart

            // Grouped by union deal, then by start time; events mapped as deleted are dropped.
            _EventList = _EventList
               .OrderBy(e => e.FkUnionDealId)
               .ThenBy(c => c.WorkStartDateTime) // Now also order by WorkStartDateTime for the salary pricelist to show correct.
               .Where(e => e.isDeletedMappedToRepeater == false) // If this is true don't show it in the salary list.
               .ToList();
            return _EventList;
        }
        set { _EventList = value; }
    }
    public string UserId
    {
        set { _UserId = value; }
        get
        {
            // The getter always replaces the stored value with the signed-in user's id, so
            // anything assigned through the setter is not used.
            _UserId = IxbeDex.CurrentUser.User.pkId;
            return _UserId;
        }
    }
    public List<SalaryReportHelper.UnionDealList> SalaryList //This is one "tblemployee"'s list
    {
        get
        {
            if (_SalaryList == null)
                _SalaryList = SalaryReportHelper.GetSalaryListFromEventList(this.EventList);
           return _SalaryList;
        }
    }
    public SalaryReportHelper.UnionDealList CurrentList //This is one "tblemployee"'s list
    {
        get
        {
            if (_CurrentList == null)
                _CurrentList = this.SalaryList.FirstOrDefault();
            return _CurrentList;
        }
        set { _CurrentList = value; }
    }
    #endregion

}
