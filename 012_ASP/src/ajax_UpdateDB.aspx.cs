/*
 * Static page methods marked [WebMethod] let client script add customers, projects and activities,
 * attest times, and add or delete week report events. Each method turns its string arguments into
 * an entity or parsed values. Where needed, it takes the company or user from IxbeDex.CurrentUser.
 * It then passes the work to TimeReportManager.Instance and returns that result. No state is
 * shared between calls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessLogic.TimeReport;
using System.Web.Services;

public partial class ajax_UpdateDB : System.Web.UI.Page
{

    [WebMethod]
    public static string AddCustomer(string customerName, string adress, string zipCode, string city, string telephone, string email, string customerNr)
    {
        // zipCode is converted with StringToInt, and the company comes from the signed-in user,
        // not from the request.
        var customer = new tblCustomer
        {
            customerName = customerName,
            address = adress,
            zipCode = GlobalFunctions.StringToInt(zipCode),
            city = city,
            telephone = telephone,
            email = email,
            FkCompanyId = IxbeDex.CurrentUser.CompanyId,
            customerNr = customerNr
        };

        return TimeReportManager.Instance.AddCustomer(customer);
    }

    [WebMethod]
    public static string AddProjectSimple(string fkCustomerId, string projectName)
    {
        // Only the parent customer id and the name are set before handing off.
        var project = new tblProject { FkCustomerId = fkCustomerId, projectName = projectName };
        return TimeReportManager.Instance.AddProjectSimple(project);
    }
    
    [WebMethod]
    public static string AddProjectActivitySimple(string fkProjectId, string activityName)
    {
        var projectActivity = new tblProjectActivity { FkProjectId = fkProjectId, activityName = activityName };
        return TimeReportManager.Instance.AddProjectActivitySimple(projectActivity);
    }

    [WebMethod]
    public static object AttestTimes(string CPA, string eventId, string userId, string startTime, string endTime, string eventDate, string totalHours)
    {
        // Main path: start, end and date all parse. The times are then parsed again against the
        // event date, so both fall on that day.
        if (GlobalFunctions.StringToDate(startTime).HasValue && GlobalFunctions.StringToDate(endTime).HasValue && GlobalFunctions.StringToDate(eventDate).HasValue) {
            DateTime date = (DateTime)GlobalFunctions.StringToDate(eventDate);

            DateTime? startTime2 = GlobalFunctions.StringToDate(startTime, date);
            DateTime? endTime2 = GlobalFunctions.StringToDate(endTime, date);

            if (startTime2.HasValue && endTime2.HasValue)
            {
                DateTime? _startTime = startTime2;
                DateTime? _endTime = endTime2;
                // A start later than the end is read as crossing midnight. For 22:00 to 06:00, the
                // end moves to 06:00 the next day, giving eight hours.
                if (_startTime.HasValue && _endTime.HasValue && _startTime.Value > _endTime.Value)
                    endTime2 = endTime2.Value.AddDays(1);
            }

            var hrs = GlobalFunctions.StringToInt(totalHours);

            return TimeReportManager.Instance.AttestEvent(CPA, eventId, userId, startTime2, endTime2, date, hrs);
        }
        else if (GlobalFunctions.StringToDate(startTime) == null && GlobalFunctions.StringToDate(endTime) == null && GlobalFunctions.StringToDate(eventDate) != null && GlobalFunctions.StringToInt(totalHours) > 0)
        {
            // Reached when neither time parses but the date does and the hour total is above zero,
            // so the event is attested by hours alone.
            DateTime date = (DateTime)GlobalFunctions.StringToDate(eventDate);
            return TimeReportManager.Instance.AttestEvent(CPA, eventId, userId, null, null, date, GlobalFunctions.StringToInt(totalHours));
        }
        // Any other mix, such as only one time given, returns null.
        return null;
    }

    [WebMethod]
    public static object DelWeekRow(object[] obj)
    {
        // The raw client array is passed through together with the caller's company id.
        return TimeReportManager.Instance.DelWeekRow(obj, IxbeDex.CurrentUser.CompanyId);
    }


    [WebMethod]
    public static object DeleteWeekReportEvent(string eventId, string date, string startTime, string endTime, string CPA)
    {
        var successMssg = new UserReportProjectTimeSuccess { status = "ok" };
        var userEvent = new WeekReportDay
        {
            pkId = eventId,
        };

        // The manager's result replaces the initial "ok" status.
        successMssg.status = TimeReportManager.Instance.DeleteTimeReportEvent(userEvent, IxbeDex.CurrentUser.User.pkId, IxbeDex.CurrentUser.CompanyId);

        return successMssg;
    }

    [WebMethod]
    public static object AddWeekReportEvent(string eventId, string date, string startTime, string endTime, string totalTime, string CPA)
    {
        var successMssg = new UserReportProjectTimeSuccess { status = "ok" };

        var userEvent = new WeekReportDay
        {
            pkId = eventId,
        };
        DateTime eventDate;
        // Each check below returns early with a Swedish message in status; the event is saved only
        // when every check passes.
        if (string.IsNullOrEmpty(date) || !DateTime.TryParse(date, out eventDate))
        {
            successMssg.status = "Datum kunde inte avläsas på eventet";
            return successMssg;
        }
        userEvent.date = eventDate;

        bool ableToParse = false;
        TimeSpan startTimeSp, endTimeSp;

        // Both times must parse before either is used. They are added to the event date as
        // offsets, so 08:00 becomes 08:00 on that date for daystart.
        if (!string.IsNullOrEmpty(startTime) && TimeSpan.TryParse(startTime, out startTimeSp) && !string.IsNullOrEmpty(endTime) && TimeSpan.TryParse(endTime, out endTimeSp))
        {
            ableToParse = true;

            userEvent.daystart = eventDate.Add(startTimeSp);
            userEvent.dayend = eventDate.Add(endTimeSp);
        }

        // Without a usable time pair, totalTime is tried instead; a parse exception becomes an
        // error status rather than a failed call.
        if (!ableToParse && !string.IsNullOrEmpty(totalTime))
        {
            try
            {
                userEvent.dayhour = GlobalFunctions.StringToMinutes(totalTime);
            }
            catch
            {
                successMssg.status = "Kunde inte tolka timmar. Formatet är t.ex 7.05";
                return successMssg;
            }
        }
        else if (!ableToParse)
        {
            successMssg.status = "Timmar eller tider kunde inte utläsas";
            return successMssg;
        }
        
        // A missing CPA or the placeholder "-1" stops here with a bare string instead of the
        // status object.
        if (string.IsNullOrEmpty(CPA) || CPA == "-1") return "Kund gick inte att avläsa från rapport";

        if (!string.IsNullOrEmpty(CPA) && CPA != "-1")
        {
            userEvent.CPA = CPA;
        }

        // The manager returns the status text, and through eventId the id of the saved event,
        // which is sent back as itemId.
        successMssg.status = TimeReportManager.Instance.AddTimeReportEvent(userEvent, IxbeDex.CurrentUser.User.pkId, IxbeDex.CurrentUser.CompanyId, out eventId);
        successMssg.itemId = eventId;

        return successMssg;
    }

    #region Classes

    /// <summary>
    /// Result object returned to the calling script, holding the status text and the id of the
    /// affected item.
    /// </summary>
    public class UserReportProjectTimeSuccess
    {
        public String status;
        public String itemId;
    }
    #endregion
}
