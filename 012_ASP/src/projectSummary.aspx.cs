/*
 * Builds a per-customer time and billing summary page for a date range taken from the query
 * string, defaulting to the current calendar month. Events are fetched once into lazily cached
 * lists, which all helpers share. Page_Load binds the project and OB-header repeaters. The public
 * helpers are then called per row to produce hour totals, rates, amounts, grand totals with 25%
 * added, and OB minutes per event. startDate, endDate and customerId must be set before EventList
 * or EventListWithOb is first read, because both cache their first result for the life of the page
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxbeDex;
using Ixnerix.BusinessLogic;
using System.Data.Linq;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.TimeReport;
using System.Data.Entity;
using Ixnerix.DataAccessLayer.Salary;

public partial class Ajax_invoiceInfo_projectSummary : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Repeater repIdHeaderNormal;
    protected System.Web.UI.WebControls.Repeater repProjects;
    protected System.Web.UI.WebControls.Repeater repObHeaderDetail;
    protected System.Web.UI.WebControls.Repeater repProjects2;
    protected System.Web.UI.WebControls.Repeater repObHeaderAnnonymous;
    protected System.Web.UI.WebControls.Repeater repProjects3;

    /// <summary>
    /// Read back through markup bindings or the public helpers. The dates are stored as strings and
    /// re-parsed with DateTime.Parse on each list load.
    /// </summary>
    public string companyName = "";
    public string startDate = "";
    public string endDate = "";
    public string customerId = "";
    public Ixnerix.DataAccessLayer.tblCustomer companyInfo;
    /// <summary>
    /// Fixed column count added to the number of OB names in TotalCols to give the table width.
    /// </summary>
    public int basicCols = 5;
    /// <summary>
    /// Set by SetCurrentProjectId and read by GetEventInfoList, so the set call must come before
    /// that list is requested for a project.
    /// </summary>
    private string currentProjectId = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../../");
        companyName = CurrentCompany.GetCompany().tblCompanyInfo.longname;

        DateTime dt = DateTime.Today;
        int daysInMonth = DateTime.DaysInMonth(dt.Year, dt.Month);
        DateTime lastDay = new DateTime(dt.Year, dt.Month, daysInMonth);


        // Query keys: sd is the start date, ed the end date, and c the customer id.
        startDate = Request.Params["sd"];
        endDate = Request.Params["ed"];
        customerId = Request.Params["c"];

        // If either date is missing, both are replaced. For example, on any day in March the range
        // becomes March 1 to March 31, each at midnight.
        if (string.IsNullOrEmpty(startDate) || string.IsNullOrEmpty(endDate))
        {
            startDate = new DateTime(dt.Year, dt.Month, 1).ToString();
            endDate = lastDay.ToString();
        }

        // Customer info is loaded first; ListEventsForCustomer then triggers the first EventList
        // load using the final dates.
        CustomerInfo(customerId);
        ListEventsForCustomer();
    }


    private List<ListEventsForCustomerByDate> _theEvents;
    /// <summary>
    /// Loaded on first access and reused for every later helper call. Events are sorted by start
    /// date, then start time, so First() in the groupings below picks the earliest event.
    /// </summary>
    public List<ListEventsForCustomerByDate> EventList
    {
        get
        {
            if (_theEvents == null)
                _theEvents =
                    SchemaManager.Instance.ListAllEventsForCustomerAndDate(this.customerId,
                                                                DateTime.Parse(startDate),
                                                                DateTime.Parse(endDate))
                        .OrderBy(e => e.dateStart).ThenBy(f => f.TimeStart)
                        .ToList();
            return _theEvents;
        }
    }


    private void CustomerInfo(string customerId)
    {
        this.companyInfo = TimeReportManager.Instance.GetCustomersById(customerId);
    }


    public string eventOb(List<ListEventsForCustomerByDate> eventList)
    {
       return null;
    }


    public string GetMonthTotalByCustomerId(string customerid)
    {
        int theTotalTime = 0;
        // Sums the TimeUnit minutes of matching events and converts them to an hours string.
        int? total = EventList.Where(e => e.customerId == customerid).Sum(e => (int?)e.TimeUnit);
        if (total.HasValue)
            theTotalTime = total.Value;
        return GlobalFunctions.MinutesToHoursNoRound(theTotalTime);
    }


    public string GetRateByProjectId(string projectId)
    {
        string rate = "";

        // Takes the project rate from the first matching event. A zero rate is turned into an
        // empty string below.
        rate = EventList.Where(e => e.projectId != null && e.projectId == projectId).FirstOrDefault().projectRate.ToString();

        if (rate != null && decimal.Parse(rate) != 0)
            return rate;
        else
            return "";
    }


    public string GetRateByProjectActivityId(string projectActivityId, string projectId)
    {
        string projectRate = "";

        // The activity is matched on activityId alone. The rate is formatted with invariant
        // culture so decimal.Parse below reads it back consistently.
        projectRate = EventList.Where(e => e.activityId != null && e.activityId == projectActivityId)
                .FirstOrDefault().activityRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

        if (projectRate != null && decimal.Parse(projectRate, System.Globalization.CultureInfo.InvariantCulture) != 0)
            return projectRate;


        // Fallback when the activity rate is zero: the first event of the project supplies its
        // project rate. This value is returned even if it is also zero.
        projectRate = EventList.Where(e => e.projectId != null && e.projectId == projectId).FirstOrDefault()
            .projectRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

        return projectRate;
    }



    public string GetSumFromHourAndRate(string hours, string rate)
    {
        // Dots become commas before decimal.Parse, so a rate like "850.50" is read as "850,50".
        rate = rate.Replace(".", ","); //need to replace with comma in order to convert to decimal.

        int hourInMinute = GlobalFunctions.StringToMinutes(hours);
        decimal amount = decimal.Parse(rate);
        // The hourly rate is spread per minute. For example, if the hours convert to 90 minutes at
        // rate 850.50, the result is 90 × 14.175 = 1275.75, formatted with two decimals.
        decimal amountPerMinute = amount / 60;

        return string.Format("{0,0:N2}", hourInMinute * amountPerMinute);

    }


    public string GetTotal()
    {
        decimal theTotalTime = 0.0m;
        // Each (activityId, projectId) pair is priced only once, because its hours are already
        // summed across all of its events.
        var seenPairs = new HashSet<Tuple<string, string>>();
     
        foreach (ListEventsForCustomerByDate e in EventList)
        {
            string activityId = e.activityId;
            string projectId = e.projectId; ;
            string projectName = e.projectName;
            string activityName = e.activityName;

            if (seenPairs.Add(Tuple.Create(activityId, projectId)))
            {
                string hour = GetMonthTotalByProjectActivityIdAndProjectId(e.activityId, e.projectId);
                string rate = GetRateByProjectActivityId(e.activityId, e.projectId);
                string min = GetSumFromHourAndRate(hour, rate);
                // Parses the formatted amount string back to a decimal before adding it to the
                // running total.
                decimal decimalMin = Convert.ToDecimal(min);
                theTotalTime = theTotalTime + decimalMin;
            }
        }
        return string.Format("{0,0:N2}", theTotalTime);
    }

    /// <summary>
    /// Returns a text line prefixed "a " when the activity rate is used, or "p " when the project
    /// rate is used. For example, hours "3" at activity rate "500" gives "a 3h á 500 SEK = 1500".
    /// The hours argument goes through Convert.ToInt32, so it must be a whole number.
    /// </summary>
    public string GetRateAndTotalByProjectActivityId(string projectActivityId, string projectId, string hours)
    {
        string rate =
            EventList.Where(e => e.activityId != null && e.activityId == projectActivityId)
                .FirstOrDefault().activityRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

        

        if (rate != null && decimal.Parse(rate, System.Globalization.CultureInfo.InvariantCulture) != 0)
        {
            int h = Convert.ToInt32(hours);
            decimal r = Convert.ToDecimal(rate);
            decimal total = h * r;
            string ratetext = hours + "h á " + rate + " SEK = " + total.ToString();

        return "a "+ratetext;
        }
        else
        {
            rate =
     EventList.Where(e => e.projectId != null && e.projectId == projectId).FirstOrDefault()
         .projectRate.ToString(System.Globalization.CultureInfo.InvariantCulture);
            int h = Convert.ToInt32(hours);
            decimal r = Convert.ToDecimal(rate);
            decimal total = h * r;
            string ratetext = hours + " á " + rate + " SEK = " + total.ToString();

            return "p "+ratetext;
            
        }
        

    }

   


    public string GetMonthTotalByProjectId(string projectId)
    {
        int theTotalTime = 0;

        // Matches only events whose projectId is non-null, so a null projectId argument yields
        // "0"-based output.
        int? total = EventList.Where(e => e.projectId != null && e.projectId == projectId)
            .Sum(e => (int?)e.TimeUnit);

        if (total.HasValue)
            theTotalTime = total.Value;

        return GlobalFunctions.MinutesToHoursNoRound(theTotalTime);
    }


    public string GetMonthTotalByProjectActivityIdAndProjectId(string projectActivityId, string projectId)
    {
        int theTotalTime = 0;

        // Sums only the events where both the activity and the project match.
        int? total = EventList.Where(e => e.activityId != null && e.activityId == projectActivityId && e.projectId != null && e.projectId == projectId).Sum(e => (int?)e.TimeUnit);

        if (total.HasValue)
            theTotalTime = total.Value;

        return GlobalFunctions.MinutesToHoursNoRound(theTotalTime);
    }


    public string GetMoms()
    {
        decimal total = 0.0m;
        string a = "";

    // Recomputes the full GetTotal on each call, then multiplies by 1.25. For example, a total of
    // 1000 gives 1,250.00 under the current culture's formatting.
    total = Convert.ToDecimal(GetTotal());
        decimal momsRate = 125m / 100;
    a = (total * momsRate).ToString();
        
        return string.Format("{0,0:N2}", total * momsRate);
    }

    public string GetMomsPart()
    {
        decimal total = 0.0m;
        string a = "";

        total = Convert.ToDecimal(GetTotal());
        // Returns only the added 25%; for a total of 1000 this is 250.00.
        decimal momsPartRate = 25m/100;
        a = (total * momsPartRate).ToString();

        return string.Format("{0,0:N2}", total * momsPartRate);
    }


    private void ListEventsForCustomer()
    {
        /*--- activities in columns ---*/
        var theList = from res in EventList.GroupBy(p => p.projectId)
                      select new
                      {
                          projectId = res.First().projectId,
                          projectName = res.First().projectName
                      };

        repProjects.DataSource = theList;
        repProjects.DataBind();
        repProjects2.DataSource = theList;
        repProjects2.DataBind();
        repProjects3.DataSource = theList;
        repProjects3.DataBind();

        /*--- headers and detail normal ---*/
        this.repIdHeaderNormal.DataSource = ListOb();
        this.repIdHeaderNormal.DataBind();

        //    detail normal
        repObHeaderDetail.DataSource = ListOb();
        repObHeaderDetail.DataBind();

        // annonymous salary
        repObHeaderAnnonymous.DataSource = ListOb();
        repObHeaderAnnonymous.DataBind();
    }


    public object GetActivitiesList(string projectId)
    {
        // Produces one row per activity within the project, taking dates and eventId from that
        // activity's earliest event.
        var theList = from res in EventList
                      .Where(a => a.projectId == projectId)
                      .GroupBy(a => a.activityId)
                      
                      select new
                      {
                          activityId = res.First().activityId,
                          activityName = res.First().activityName,
                          dateStart = res.First().dateStart,
                          dateEnd = res.First().dateEnd,
                          projectId = projectId,
                          eventId =  res.First().eventId
                      };
        return theList;
    }



    
    /// <summary>
    /// Returns an empty string for a null or empty name; otherwise it wraps the name as " -
    /// (name)".
    /// </summary>
    public string GetActivityName(string activityName)
    {
        if (String.IsNullOrEmpty(activityName))
            return "";
            
        else 
        
        return "- ("+activityName+")";
    }

    public string GetProjectName(string activityName)
    {
        // Null or empty input is shown as "Övrigt".
        if (String.IsNullOrEmpty(activityName))
            return "Övrigt";

        else

            return activityName;
    }


    public  object GetEventInfoList(string activityId)
    {
        // The filter is on currentProjectId, not on the activityId argument. TimeStart and TimeEnd
        // are read through .Value, so both must be set on every event in the project.
        var theList = from e in EventList.Where(e => e.projectId == currentProjectId).OrderByDescending(e => e.dateStart)
                      select new
                      {
                          eventId = e.eventId,
                          dateStart = e.dateStart.ToShortDateString(),
                          hourStart = String.Format("{0:hh\\:mm}", e.TimeStart.Value),
                          hourEnd = String.Format("{0:hh\\:mm}", e.TimeEnd.Value),
                          timeUnit = e.TimeUnit,
                          activityName = e.activityName,
                          employeeName = e.FirstName + " " + e.LastName
                      };

        // This final ordering sorts on the short-date text produced above, replacing the earlier
        // descending order.
        return theList.OrderBy(e => e.dateStart);
    }



    /// <summary>
    /// Returns an empty string, so any output of the call is blank; its only effect is changing
    /// currentProjectId.
    /// </summary>
    public string SetCurrentProjectId(string projectId)
    {
        this.currentProjectId = projectId;
        return "";
    }

    #region OBs headers

    //for salary with OBs
    //get event List
    private List<tblEvent> _eventListWithOb;
    /// <summary>
    /// Loaded once per page instance and filtered to events whose event type belongs to this
    /// customer.
    /// </summary>
    public List<tblEvent> EventListWithOb
    {
        get
        {
            if (_eventListWithOb == null)
                _eventListWithOb =
                    SchemaManager.Instance.GetEventFromDateIdAndCompanyForSalary(DateTime.Parse(startDate),
                    DateTime.Parse(endDate), IxbeDex.CurrentUser.CompanyId)
                    .Where(e => e.tblEventType.CustomerId == customerId).ToList();

            return _eventListWithOb;
        }
    }


    //get OBs from events
    private List<string> _obNameList;
    public List<string> ObNameList
    {
        get
        {
            // Flattens the OB entries of all events into a list of distinct OB names; this list
            // drives both the header columns and the colspan.
            if (_obNameList == null)
                _obNameList = EventListWithOb.Where(tblEvent => tblEvent.tblEventType.CustomerId == customerId)
                    .Select(
                        tblEvent => new {obList = tblEvent.OB.Select(e => e.name).Distinct()}).SelectMany(
                            e => e.obList.Distinct()).Distinct().ToList();
            return _obNameList;
        }
    }

    //create genric list for each ob name
    private object _listObNameHeader;
    public object ListObNameHeader
    {
        get
        {
            if (_listObNameHeader == null)
                _listObNameHeader = ObNameList.Select(ob => new {obName = ob}).OrderBy(e => e.obName).ToList();
            return _listObNameHeader;
        }
    }

    private object ListOb()
    {
        return ListObNameHeader;
    }

    //get size of table to create colspan
    public int TotalCols(int extraCols = 0)
    {
        // For example, 3 OB names with extraCols 1 gives 3 + 5 + 1 = 9 columns.
        int total_len = ObNameList.Count();
        return total_len + basicCols + extraCols;
    }


    public object ListObNamesFromUnionDeals(string eventId)
    {
        // Pairs each OB name with the given event id, so each header column gets a cell for that
        // event. Anonymous types compare by value, so Distinct works on the pairs.
        var obListFromEventId =
            ObNameList.Select(ob => new { obName = ob, eventId = eventId }).Distinct().OrderBy(e => e.obName).ToList();
        return obListFromEventId;
    }

    public int ObValue(List<tblEvent> eventList, string eventId, string obName)
    {
        // SingleOrDefault throws if two events share the same pkId. A missing event returns 0
        // minutes.
        tblEvent currentEvent = eventList.SingleOrDefault(e => e.pkId == eventId);
        if (currentEvent == null)
            return 0;
        else
            return currentEvent.OB.Where(e => e.name == obName).Sum(e => e.minutes);
    }

    public string GetObName(string obName)
    {
        return obName;
    }

    public string GetObValueFromNameAndEventId(string eventId, string obName)
    {
        List<tblEvent> eventList = EventListWithOb;
        if (eventList == null) return "0";
        int value = ObValue(eventList, eventId, obName);
        // Converts the event's OB minutes to an hours string with two decimals.
        return GlobalFunctions.MinutesToHoursTwoDecimals(value);
    }

    public string GetMonthTotalOb(string obName)
    {
        List<tblEvent> eventList = EventListWithOb;
        if (eventList == null)
            return "0";

        List<int> listOfObValues = new List<int>();
        // Looks up each event again by its own pkId and sums its minutes for this OB name across
        // the whole range.
        foreach (tblEvent e in eventList)
        {
            int value = ObValue(eventList, e.pkId, obName);
            listOfObValues.Add(value);
        }
        return GlobalFunctions.MinutesToHoursTwoDecimals(listOfObValues.Sum());
    }

    #endregion
}
