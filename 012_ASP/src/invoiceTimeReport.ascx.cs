/*
 * Builds a customer time report for a date range. Page_Load reads the range and customer from
 * request parameters, using the current calendar month when no range is given, then loads the
 * customer record and binds the project and OB header repeaters. The events are fetched lazily on
 * first use and cached in a field, and every hour, rate, price and total helper reads that cache,
 * so startDate, endDate and customerId must be set before the first access. A second cached list,
 * from the salary schedule, supplies the per-event OB minutes for the extra columns.
 * GetEventInfoList depends on the currentProjectId field, so SetCurrentProjectId must run before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer.Salary;

/// <summary>
/// Implementing IRequiresSessionState gives each request to this page read-write session state.
/// </summary>
public class Ajax_tidrapport_invoiceTimeReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected DefaultProfile Profile
    {
        // The cast throws InvalidCastException if the configured profile is not a DefaultProfile.
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    #region Vars
    /// <summary>
    /// The three project repeaters are bound to the same project list, and the three header
    /// repeaters are bound to the same OB header list.
    /// </summary>
    protected Repeater repIdHeaderNormal;
    protected Repeater repProjects;
    protected Repeater repObHeaderDetail;
    protected Repeater repProjects2;
    protected Repeater repObHeaderAnnonymous;
    protected Repeater repProjects3;

    /// <summary>
    /// startDate and endDate hold request text that is later passed to DateTime.Parse, so it must
    /// parse in the current culture.
    /// </summary>
    public string companyName = "";
    public string startDate = "";
    public string endDate = "";
    public string customerId = "";

    //Header cols for OB
    private int basicCols = 4;

    /// <summary>
    /// Set once per request by CustomerInfo from Page_Load.
    /// </summary>
    public tblCustomer companyInfo;
    #endregion

    private void CustomerInfo(string customerId)
    {
        companyInfo = TimeReportManager.Instance.GetCustomersById(customerId);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before anything reads the current company or user.
        GlobalFunctions.AjaxUserLoggedOutMessage("../../");
        companyName = IxbeDex.CurrentCompany.GetCompany().tblCompanyInfo.longname;
        DateTime firstDate = DateTime.Today;
        // The month's length sets the last day of the default range, for example 29 for February
        // in a leap year.
        int daysInMonth = DateTime.DaysInMonth(firstDate.Year, firstDate.Month);

        DateTime lastDate = new DateTime(firstDate.Year, firstDate.Month, daysInMonth);

        // Request.Params searches the query string, form, cookies and server variables, and gives
        // null for a missing key.
        startDate = Request.Params["sd"];
        endDate = Request.Params["ed"];
        customerId = Request.Params["c"];

        //If first time load, then the dates isn't send
        if (string.IsNullOrEmpty(startDate) || string.IsNullOrEmpty(endDate))
        {
            // Both defaults are written with ToString in the current culture and read back with
            // DateTime.Parse, and the end date falls at midnight of the last day.
            startDate = (new DateTime(firstDate.Year, firstDate.Month, 1)).ToString();
            endDate = lastDate.ToString();
        }

        // customerId may be null when the "c" parameter is absent, and it is passed on unchanged.
        CustomerInfo(customerId);

        // This is the first read of EventList, so the event query runs here.
        ListEventsForCustomer(customerId, startDate, endDate);
    }

    #region Lists & counters

    //Holds all the events for the range and customer
    private List<ListTimeReportEventsForCustomerByDate_Result> _theEvents;
    /// <summary>
    /// Loaded once per page instance. Only events whose totalHours is exactly zero are dropped: a
    /// null value is kept, and so is 90.
    /// </summary>
    public List<ListTimeReportEventsForCustomerByDate_Result> EventList
    {
        get
        {
            if (_theEvents == null)
                _theEvents = TimeReportManager.Instance.ListTimeReportEventByCustomerAndDate(DateTime.Parse(startDate), DateTime.Parse(endDate), customerId)
                .Where(e => e.totalHours == null || e.totalHours != 0)  // all events regardless of attest
                .ToList();
            return _theEvents;
        }
    }

    #endregion

    #region Total and hours

    //Gets the total numbers of hours for a company
    public string GetMonthTotalByCustomerId(string customerid)
    {
        int totalHours = 0;

        // Sum over int? skips nulls and gives 0 when nothing matches. For example, 90 and 45
        // attested minutes pass 135 to the formatter.
        var ints = EventList.Where(e => e.customerId == customerid).Sum(e => e.attestTotalHours);

        if (ints.HasValue) totalHours = ints.Value;

        return GlobalFunctions.MinutesToHoursNoRound(totalHours);
    }

    //Gets the rate for projects using the first event
    public string GetRateByProjectId(string projectId)
    {
        string rate = "";

        // The first event of the project supplies the rate. A rate whose text is "0,00" counts as
        // unset and yields an empty string.
        rate = EventList.Where(e => e.projectId != null && e.projectId == projectId).FirstOrDefault().projectRate.ToString();

        if (rate != null && rate != "0,00")
        {
            return rate;
        }

        return "";
    }

    //Gets the rate for a projects activity, mostly this is 0
    public string GetRateByProjectActivityId(string projectActivityId, string projectId)
    {
        string activityRateValue = "";

        // The lookup matches on activityId alone, so the first event with that id in any project
        // supplies the rate. When that rate is "0,00", the project rate is used instead.
        string activityRate = EventList.Where(e => e.activityId != null && e.activityId == projectActivityId).FirstOrDefault().activityRate.ToString();

        if (activityRate != null && activityRate != "0,00")
        {
            return activityRate;
        }

        //Get project rate if there isn't one in the activity
        activityRateValue = EventList.Where(e => e.projectId != null && e.projectId == projectId).FirstOrDefault().projectRate.ToString();

        return activityRateValue;
    }

    //Calculates the prices by amount of hours multiplied with the rate
    public string GetSumFromHourAndRate(string hours, string rate)
    {
        // Hours are turned into minutes and the hourly rate into a per-minute rate. For example,
        // 90 minutes at 600 gives 600/60 = 10 per minute, which makes 900, formatted with two
        // decimals.
        int mins = GlobalFunctions.StringToMinutes(hours);
        decimal rateAmount = Convert.ToDecimal(rate) / 60;
        decimal sum = mins * rateAmount;
        return string.Format("{0,0:N2}", sum);
    }

    //Gets the total price for all activities
    public string GetTotal()
    {
        decimal total = new decimal(0.00);
        // Each (activity, project) pair is priced once, because its hour total already covers all
        // of its events. Events without an activity or project id add nothing.
        var seenPairs = new HashSet<Tuple<string, string>>();

        foreach (var e in EventList)
        {
            string currentActivityId = e.activityId;
            string currentProjectId = e.projectId;

            if (currentActivityId != null && currentProjectId != null && seenPairs.Add(Tuple.Create(currentActivityId, currentProjectId)))
            {
                string totalHours = GetMonthTotalByProjectActivityIdAndProjectId(e.activityId, e.projectId);
                string rate = GetRateByProjectActivityId(e.activityId, e.projectId);
                string sumFromRate = GetSumFromHourAndRate(totalHours, rate);
                // Each pair's amount is rounded to two decimals by the N2 string before it is
                // added. For example, 900.00 plus 150.50 gives 1,050.50.
                decimal convertSumFromRate = Convert.ToDecimal(sumFromRate);
                total = total + convertSumFromRate;
            }
        }

        return string.Format("{0,0:N2}", total);
    }

    //Gets the rate and the amount
    public string GetRateAndTotalByProjectActivityId(string projectActivityId, string projectId, string hours)
    {
        string activityRateValue = "";

        string activityRate = EventList.Where(e => e.activityId != null && e.activityId == projectActivityId).FirstOrDefault().activityRate.ToString();

        if (activityRate != null && activityRate != "0,00")
        {
            // Unlike GetSumFromHourAndRate, this parses hours as a whole integer and multiplies by
            // the hourly rate directly. Hours "3" at rate 500 gives "a 3h á 500 SEK = 1500".
            int h = Convert.ToInt32(hours);
            decimal d = Convert.ToDecimal(activityRate); // value from database
            decimal hTotal = h * d;
            string total = hours + "h á " + activityRate + " SEK = " + hTotal.ToString();
            return "a " + total;
        }


        //Get project rate if there isn't one in the activity
        activityRateValue = EventList.Where(e => e.projectId != null && e.projectId == projectId).FirstOrDefault().projectRate.ToString();

        // The "p " prefix marks a project rate, as "a " marks an activity rate.
        int ph = Convert.ToInt32(hours);
        decimal pd = Convert.ToDecimal(activityRateValue); // value from database
        decimal phTotal = ph * pd;
        string ptotal = hours + " á " + activityRateValue + " SEK = " + phTotal.ToString();

        return "p " + ptotal;
    }

    public string GetMonthTotalByProjectId(string projectId)
    {
        int totalHours = 0;

        // Sums attested minutes over every event of the project, across all of its activities.
        var ints = EventList.Where(e => e.projectId != null && e.projectId == projectId).Sum(e => e.attestTotalHours);

        if (ints.HasValue) totalHours = ints.Value;

        return GlobalFunctions.MinutesToHoursNoRound(totalHours);
    }

    //Gets the total numbers of hours for a project
    public string GetMonthTotalByProjectActivityIdAndProjectId(string projectActivityId, string projectId)
    {
        int totalHours = 0;

        // Both ids must match, so this is the per-pair minute total that GetTotal prices.
        var ints = EventList.Where(e => e.activityId != null && e.activityId == projectActivityId && e.projectId != null && e.projectId == projectId).Sum(e => e.attestTotalHours);

        if (ints.HasValue) totalHours = ints.Value;

        return GlobalFunctions.MinutesToHoursNoRound(totalHours);
    }

    #endregion

    #region Moms 1.25 rate

    //Adding moms 1.25 to the total price
    public string GetMoms()
    {
        decimal GetTotalInt = new decimal(0.00);
        // GetTotal is computed again on each call, over the cached events. Multiplying by 1.25
        // adds 25%, so 1,000.00 becomes 1,250.00.
        GetTotalInt = Convert.ToDecimal(GetTotal());
        var momsRate = new decimal(1.25);

        return string.Format("{0,0:N2}", (GetTotalInt * momsRate));
    }

    //Getting the moms part of the price
    public string GetMomsPart()
    {
        decimal GetTotalInt = new decimal(0.00);
        GetTotalInt = Convert.ToDecimal(GetTotal());
        var momsRate = new decimal(0.25);

        // Gives only the added 25%, so 1,000.00 gives 250.00. This matches GetMoms minus GetTotal
        // up to rounding.
        return string.Format("{0,0:N2}", (GetTotalInt * momsRate));
    }

    #endregion

    #region minor result area
    private void ListEventsForCustomer(string customerId, string startDate, string endDate)
    {
        // One row per projectId, taken from the first event of each group. Events with a null
        // projectId form a single group. The query is deferred, so each of the three DataBind
        // calls runs it again.
        var r = EventList.GroupBy(p => p.projectId).Select(res => new
                                        {
                                        res.First().projectId,
                                        res.First().projectName
                                        }
                                );
        repProjects.DataSource = r;
        repProjects.DataBind();

        repProjects2.DataSource = r;
        repProjects2.DataBind();

        repProjects3.DataSource = r;
        repProjects3.DataBind();

        // ListOb returns the cached header list, so all three header repeaters get the same
        // instance.
        repIdHeaderNormal.DataSource = ListOb();
        repIdHeaderNormal.DataBind();

        repObHeaderDetail.DataSource = ListOb();
        repObHeaderDetail.DataBind();

        repObHeaderAnnonymous.DataSource = ListOb();
        repObHeaderAnnonymous.DataBind();
    }

    public object GetActivitiesList(string projectId)
    {
        // Only attested events of the project are used, with one row per activity id taken from
        // the first event of each group. Missing times and dates become DateTime.MinValue.
        var r = EventList.Where(a => a.projectId == projectId && a.attestTotalHours.HasValue).GroupBy(p => p.activityId).Select(res => new
                                        {
                                        res.First().activityId,
                                        res.First().activityName,
                                        attestStartTime = res.First().attestStartTime.GetValueOrDefault(),
                                        attestEndTime = res.First().attestEndTime.GetValueOrDefault(),
                                        date = res.First().date.GetValueOrDefault(),
                                        projectId
                                        }
                                );

        return r;
    }

    public string GetActivityName(string activityName)
    {
        // A name such as "Design" becomes "- (Design)", and an empty or null name adds nothing.
        if (activityName == null || activityName == "")
            return "";
        else
            return "- (" + activityName + ")";
    }

    public string GetProjectName(string activityName)
    {
        // An empty or null name shows as "Övrigt".
        if (activityName == null || activityName == "")
            return "Övrigt";
        else
            return activityName;
    }
    #endregion

    #region Activities grouped

    //Get event info
    public object GetEventInfoList(string activityId)
    {
        // Rows are filtered by the currentProjectId field, so they come from the project last
        // passed to SetCurrentProjectId.
        Func<ListTimeReportEventsForCustomerByDate_Result, bool> filter = e => e.projectId == currentProjectId && e.attestTotalHours.HasValue;

        // LINQ sorting is stable. The later OrderBy on date therefore keeps startTime descending
        // as the tiebreaker, and the final OrderBy by the short-date text of attestStartTime keeps
        // that order for equal texts.
        var r = EventList.Where(filter).OrderByDescending(e => e.startTime).OrderBy(e => e.date).Select(e =>
                            new { e.eventId, dateStart = e.attestStartTime.GetValueOrDefault().ToShortDateString(), date = e.date.GetValueOrDefault().ToShortDateString(), startTime = String.Format("{0:HH\\:mm}", e.attestStartTime.GetValueOrDefault()), endTime = String.Format("{0:HH\\:mm}", e.attestEndTime.GetValueOrDefault()), totalHours = e.attestTotalHours.GetValueOrDefault(), e.activityName, name = (e.FirstName + " " + e.LastName) }
                        ).OrderBy(e => e.dateStart);

        return r;
    }

    #endregion

    #region ProjectId
    private string currentProjectId = "";

    public string SetCurrentProjectId(string projectId)
    {
        currentProjectId = projectId;
        // Returning an empty string means the call writes nothing when its result is rendered.
        return "";
    }
    #endregion

    #region Ob

    public List<Ixnerix.DataAccessLayer.tblEvent> EventListWithOb
    {
        get
        {
            // Loaded once for the current user's company and date range, then limited to events
            // whose event type belongs to customerId.
            if (_eventListWithOb == null)
                _eventListWithOb = SchemaManager.Instance.GetEventFromDateIdAndCompanyForSalary(DateTime.Parse(startDate), DateTime.Parse(endDate), IxbeDex.CurrentUser.CompanyId)
                .Where(e => e.tblEventType.CustomerId == customerId)
                .ToList();
            return _eventListWithOb;
        }
    }
    private List<Ixnerix.DataAccessLayer.tblEvent> _eventListWithOb; //Holds the events of the customer with their OB

    public List<string> ObNameList
    {
        get
        {
            if (_obNameList == null)
            {
                //Select all OB hours in all events
                var h = EventListWithOb
                    .Where(tblEvent => tblEvent.tblEventType.CustomerId == customerId)
                    .Select(tblEvent => new
                    {
                        obList = tblEvent.OB.Select(e => e.name)
                        .Distinct()
                    }
                    );

                _obNameList = h.SelectMany(e => e.obList.Distinct()).Distinct().ToList();
            }
            return _obNameList;
        }
    }
    private List<string> _obNameList;

    //Used in the header to display the hour headers
    private object _listObNameHeader;
    public object ListObNameHeader
    {
        get
        {
            if (_listObNameHeader == null)
                _listObNameHeader = ObNameList.Select(ob => new { obName = ob }).OrderBy(e => e.obName).ToList();
            return _listObNameHeader;
        }
    }

    //Used in the body and write the data per event
    public int ObCols(int extraCols = 1) // + one for date
    {
        // With three OB names, the default gives 4, and TotalCols adds basicCols for 8.
        return ObNameList.Count() + extraCols;
    }

    public int TotalCols() // + one for date
    {
        return ObCols() + basicCols;
    }

    public object ListObNamesFromUnionDeals(string eventId)
    {
        //One distinct entry per OB name for the event, ordered by name
        var c = ObNameList.Select(ob => new { obName = ob, eventId }).Distinct().OrderBy(e => e.obName).ToList();
        return c;
    }

    //Getting the value for one ob type in one event
    public int ObValue(List<tblEvent> eventList, string eventId, string obName)
    {
        //Selecting from a single event
        var ev = eventList.SingleOrDefault(e => e.pkId == eventId);
        if (ev == null) return 0;

        //Return the OB value
        return ev.OB.Where(e => e.name == obName).Sum(e => e.minutes);
    }

    //Header part of the ob
    private object ListOb()
    {
        return ListObNameHeader;
    }

    //This method is called in .ascx page
    public string GetObName(string obName)
    {
        return obName;
    }

    //Writes the value or zero
    public string GetObValueFromNameAndEventId(string eventId, string obName)
    {
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = EventListWithOb;
        if (eventList == null) return "0";

        int wVal = ObValue(eventList, eventId, obName);

        string d = GlobalFunctions.MinutesToHoursTwoDecimals(wVal);

        return d;
    }

    public string GetMonthTotalOb(string obName)
    {
        List<Ixnerix.DataAccessLayer.tblEvent> eventList = EventListWithOb;
        if (eventList == null) return "0";

        List<int> obSums = new List<int>();

        // ObValue searches the list again for each event, so the cost grows with the square of the
        // event count. The minutes are summed first and converted once, so 30 and 45 give 75.
        foreach (Ixnerix.DataAccessLayer.tblEvent ev in eventList)
        {
            int retval = ObValue(eventList, ev.pkId, obName);
            obSums.Add(retval);
        }

        return GlobalFunctions.MinutesToHoursTwoDecimals(obSums.Sum());
    }

    #endregion
}
