/*
 * Shows time-report statistics for one customer over a date range taken from the query parameters
 * sd, ed and c, falling back to the current calendar month when either date is missing. The events
 * are fetched once per page instance through EventList, with zero-hour entries dropped. Every
 * other member reads that cached list: projects are bound to repProjects, while the public methods
 * return per-project activities, per-activity events and formatted totals. GetEventInfoList
 * filters on the project stored by SetCurrentProjectId, so that call must come first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.TimeReport;


public partial class Ajax_tidrapport_timeReportStatistics : System.Web.UI.Page
{
    string startDate = "";
    string endDate = "";
    public string customerId = "";
    string currentProjectId = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        DateTime now = DateTime.Today;
        int days = DateTime.DaysInMonth(now.Year, now.Month);
        // Last day of the current month; for a 30-day month, DaysInMonth gives 30 and end falls on
        // day 30.
        DateTime end = new DateTime(now.Year, now.Month, days);
       

        startDate = Request.Params["sd"];
        endDate = Request.Params["ed"];
        customerId = Request.Params["c"];
        if (string.IsNullOrEmpty(startDate) || string.IsNullOrEmpty(endDate))
        {
            // Both defaults are written with ToString and read back with DateTime.Parse in
            // EventList, so both steps use the same culture.
            startDate = new DateTime(now.Year,now.Month,1).ToString();
            endDate = end.ToString();
        }
        ListEventsForCustomer(customerId, startDate, endDate);

    }


    private List<ListTimeReportEventsForCustomerByDate_Result> _theEvents;

    public List<ListTimeReportEventsForCustomerByDate_Result> EventList
    {
        get
        {
            // Loads the list on first access and reuses it afterwards. Entries whose totalHours is
            // 0 are removed, but entries with a null total are kept.
            if (_theEvents == null)
                _theEvents = TimeReportManager.Instance.ListTimeReportEventByCustomerAndDate(DateTime.Parse(startDate), DateTime.Parse(endDate), customerId)
                    .Where(e => (e.totalHours != 0) || (e.totalHours == null))
                    .ToList();

            return _theEvents;
        }
    }

    public string GetMonthTotalByCustomerId(string customerid)
    {
        int total = 0;
        // Sum over int? skips null totals; the result is formatted by
        // GlobalFunctions.MinutesToHours.
        int? i = EventList.Where(e => e.customerId == customerid).Sum(e => e.totalHours);
        if (i != null)
            total = (int)i;
        return GlobalFunctions.MinutesToHours(total);
    }

    public string GetMonthTotalByProjectId(string projectId)
    {
        int total = 0;
        int? i =EventList.Where(e=>e.projectId==projectId).Sum(e=>e.totalHours);
        if(i!=null)
            total= (int)i;
        return GlobalFunctions.MinutesToHours(total);
    }

    public string GetMonthTotalByProjectActivityId(string projectActivityId)
    {
        int total = 0;
        int? i = EventList.Where(e => e.activityId == projectActivityId).Sum(e => e.totalHours);
        if (i != null)
            total = (int)i;
        return GlobalFunctions.MinutesToHours(total);
    }


    private void ListEventsForCustomer(string customerId, string startDate, string endDate)
    {
        // Grouping by projectId yields one entry per distinct project, named after its first
        // event.
        var projects = EventList
            .GroupBy(p => p.projectId)
            .Select((res)=>new { projectId = res.First().projectId, projectName = res.First().projectName });

        repProjects.DataSource = projects;
        repProjects.DataBind();

    }

    public object GetActivitiesList(string projectId)
    {
        var activities = EventList
            .Where(a=>a.projectId==projectId)
            .GroupBy(a => a.activityId)
            .Select((res)=>new { activityId = res.First().activityId, activityName = res.First().activityName });

        return activities;
    }

    public object GetEventInfoList(string activityId)
    {
        // Matches on both the activity and currentProjectId, because the same activity id can
        // appear under several projects.
        var events = EventList
            .Where(e => (e.activityId == activityId))
            .Where(e => e.projectId == currentProjectId)
            .OrderByDescending(e=>e.date)
            .Select(e => new { e.eventId, dateStart = e.date.Value.ToShortDateString(), e.customerName, e.totalHours, e.FirstName, e.LastName }).OrderBy(e => e.dateStart);

        return events;
    }

    /// <summary>
    /// Returns an empty string, so the call produces no text while it updates the project filter.
    /// </summary>
    public string SetCurrentProjectId(string projectId)
    {
        currentProjectId = projectId;
        return "";
    }

}
