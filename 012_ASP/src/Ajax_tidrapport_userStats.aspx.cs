/*
 * Serves one month of time report data as page methods that return anonymous objects for JSON.
 * Both web methods turn the posted date into the first and last day of its month. They load the
 * current user's company's events for that range, filter the list in memory by user or by
 * customer, drop zero-hour entries, and project each event to date, ids, hours and HH:mm times.
 * They differ only in the label: per user it joins customer, project and activity or names an
 * absence; per customer it is the project name. Page_Load separately fixes a Monday and that
 * Monday's month from the d query parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.DataAccessLayer;
using System.Web.Services;
using System.Web.Script.Serialization;


public partial class Ajax_tidrapport_userStats : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Defaults to the Monday for today; Page_Load replaces it when the d query parameter parses as
    /// a date.
    /// </summary>
    public DateTime dMonday = GlobalFunctions.GetMondayFromDate(DateTime.Today);
    public string qD;
    public DateTime monthstart;
    public DateTime monthend;

    [WebMethod]
    public static object GetProjectsAndTimeByUserId(string userid, string date)
    {
        DateTime d;
        // The parse result is ignored, so an unparsable date leaves d at DateTime.MinValue and the
        // window becomes January of year 1.
        DateTime.TryParse(date, out d);

        DateTime monthstart = new DateTime(d.Year, d.Month, 1);
        // DaysInMonth supplies the last day, so date 2024-02-15 gives 2024-02-01 to 2024-02-29.
        DateTime monthend = new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));

        var js = new JavaScriptSerializer();
        List<tblTimeReportEvent> elist = new List<tblTimeReportEvent>();
        List<tblTimeReportEvent> temp = new List<tblTimeReportEvent>();

        // Every company event in the month is fetched and then narrowed here to the requested
        // user. Rows sort by date, then by customer accountable text, with absence rows counting
        // as empty text.
        temp = TimeReportManager.Instance.GetTimeReportUserListByCompany(monthstart, monthend, IxbeDex.CurrentUser.CompanyId);
        // Entries with zero minutes are dropped; a week report's row has hours but no from/to.
        elist = temp.Where(e => e.tblUsers.pkId == userid && (e.totalHours != 0 || e.totalHours == null)).OrderBy(e => e.date).ThenBy(e => e.tblCustomer != null ? e.tblCustomer.AccountableText : "").ToList();

        // Null minutes become 0 before conversion. ProjectName takes the absence branch whenever
        // the customer is null; customer 100 Acme with project P1 Build and no activity reads "100
        // Acme - P1 Build".
        var result = elist.Select(evt => new
        {
            date = evt.date.Value.ToString("yyyy-MM-dd"),
            eventid = evt.pkId,
            userid = evt.tblUsers.pkId,
            totalhours = GlobalFunctions.MinutesToHours(evt.totalHours ?? 0),
            starttime = evt.startTime.HasValue ? evt.startTime.Value.ToString("HH:mm") : "",
            endtime = evt.endTime.HasValue ? evt.endTime.Value.ToString("HH:mm") : "",
            ProjectName = evt.tblCustomer != null ? evt.tblCustomer.customerNr + " " + evt.tblCustomer.customerName + (evt.tblProject != null ? " - " + evt.tblProject.projectCode + " " + evt.tblProject.projectName : "") + (evt.tblProjectActivity != null ? " - " + evt.tblProjectActivity.activityCode + " " + evt.tblProjectActivity.activityName : "") : "Frånvaro: " + evt.tblAbsence.absenceName
        }).ToList();

        return result;
    }

    [WebMethod]
    public static object GetProjectsbyCustomerId(string customerid, string date)
    {
        DateTime d;
        DateTime.TryParse(date, out d);

        DateTime monthstart = new DateTime(d.Year, d.Month, 1);
        DateTime monthend = new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));

        var js = new JavaScriptSerializer();
        List<tblTimeReportEvent> elist = new List<tblTimeReportEvent>();
        List<tblTimeReportEvent> temp = new List<tblTimeReportEvent>();

        temp = TimeReportManager.Instance.GetTimeReportUserListByCompany(monthstart, monthend, IxbeDex.CurrentUser.CompanyId);
        // Rows without a customer, including absences, are excluded before the id test. Rows
        // without a project sort first, because their key is empty text.
        elist = temp.Where(e => e.tblCustomer != null && e.tblCustomer.pkId == customerid && (e.totalHours != 0 || e.totalHours == null)).OrderBy(e => e.tblProject != null ? e.tblProject.projectName : "").ToList();

        var result = elist.Select(evt => new
        {
            date = evt.date.Value.ToString("yyyy-MM-dd"),
            eventid = evt.pkId,
            userid = evt.tblUsers.pkId,
            totalhours = GlobalFunctions.MinutesToHours(evt.totalHours ?? 0),
            starttime = evt.startTime.HasValue ? evt.startTime.Value.ToString("HH:mm") : "",
            endtime = evt.endTime.HasValue ? evt.endTime.Value.ToString("HH:mm") : "",
            ProjectName = evt.tblProject != null ? evt.tblProject.projectName : ""
        }).ToList();

        return result;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        qD = Request.QueryString["d"];
        if (qD != null)
        {
            DateTime input;
            if (DateTime.TryParse(qD, out input))
                dMonday = GlobalFunctions.GetMondayFromDate(input);
        }


        // The month follows dMonday rather than the queried date, so a date whose Monday falls in
        // the previous month gets that previous month's bounds.
        monthstart = new DateTime(dMonday.Year, dMonday.Month, 1);
        monthend = new DateTime(dMonday.Year, dMonday.Month, DateTime.DaysInMonth(dMonday.Year, dMonday.Month));

    }
    /// <summary>
    /// Hides the base Profile with a typed cast of the context profile; ApplicationInstance below
    /// does the same for the application class.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
