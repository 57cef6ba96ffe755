/*
 * Page-method endpoint that lets the signed-in user report or correct a worked time span.
 * SaveUserReportedTime validates the input and builds in and out DateTimes from a date plus two
 * times. When staffTimerId is given it updates that staff-time row through StaffTimeUserUpdate;
 * otherwise it creates a new row through the StaffTimer Manager. It returns a
 * UserReportTimeSuccess whose status is "ok" or a Swedish error text.
 */
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.StaffTimer;
using Ixnerix.DataAccessLayer;
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_reporttime_ReportUserTimes : System.Web.UI.Page
{
    /// <summary>
    /// Result returned to the calling script. status carries "ok" or a user-facing message, and
    /// staffTimerId is the id of the row that was touched.
    /// </summary>
    public class UserReportTimeSuccess
    {
        public string status;
        public string staffTimerId;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
 
    }

    [System.Web.Services.WebMethod]
    public static object SaveUserReportedTime(string staffTimerId, string eventId, string date, string timeIn, string timeOut, string schemaId, string commentIn, string commentOut, string timebreakinmin)
    {
        string userId = IxbeDex.CurrentUser.User.pkId;
        UserReportTimeSuccess success = new UserReportTimeSuccess();
        success.status = "ok";
        success.staffTimerId = staffTimerId;
        // The call stops here only when both schema id and event id are empty; either one alone is
        // enough.
        if (String.IsNullOrEmpty(schemaId) && String.IsNullOrEmpty(eventId))
        {
            success.status = "Schema kunde inte identifieras";
            return success;
        }
        DateTime d;
        TimeSpan timein, timeout;
        // The date and both times must parse, or the status becomes the date/time error. The times
        // are TimeSpan strings such as "08:30".
        if (!String.IsNullOrEmpty(date) && DateTime.TryParse(date, out d) && TimeSpan.TryParse(timeIn, out timein) && TimeSpan.TryParse(timeOut, out timeout))
        {
            DateTime sTimeIn = d.Date.Add(timein);
            DateTime sTimeOut = d.Date.Add(timeout);
            // An out time earlier than the in time is treated as after midnight. For example, in
            // 22:00 and out 06:00 moves out to the next day, giving an eight-hour span.
            if (sTimeOut < sTimeIn)
                sTimeOut = sTimeOut.AddDays(1);
            if (!String.IsNullOrEmpty(staffTimerId))
            {
                // Update path: true maps to "ok" and false to an error text. staffTimerId keeps
                // the value passed in.
                success.status = StaffTimeUserUpdate(staffTimerId, schemaId, sTimeIn, sTimeOut, commentIn, commentOut, timebreakinmin) == true ? "ok" : "Kunde inte uppdara tider av okänd anledning";
            }
            else
            {
                Ixnerix.BusinessLogic.UserManger userManger = new Ixnerix.BusinessLogic.UserManger();
                // Loads the current user to copy name, personal number and company onto the new
                // row.
                Ixnerix.DataAccessLayer.tblUsers user = userManger.RetriveUser(IxbeDex.CurrentUser.User.pkId, true);
                tblStaffTime staffTimeObject = new tblStaffTime();
                staffTimeObject.Name = user.FullName;

                if (!string.IsNullOrEmpty(user.PersonalNumber))
                    staffTimeObject.PersonalNumbers = user.PersonalNumber;
                else
                    staffTimeObject.PersonalNumbers = "";

                // Related rows are attached as stubs that carry only pkId.
                staffTimeObject.tblCompany = new tblCompany { pkId = user.FkCompanyId };
                staffTimeObject.DateInDesired = sTimeIn;
                staffTimeObject.DateOutDesired = sTimeOut;

                int timebreakOut;
                // A missing or non-numeric break leaves breakInMinutes at its default.
                if (!string.IsNullOrEmpty(timebreakinmin) && int.TryParse(timebreakinmin, out timebreakOut))
                    staffTimeObject.breakInMinutes = timebreakOut;

                // Comments are HTML-encoded before storage, as in the update path.
                staffTimeObject.ComentIn = HttpUtility.HtmlEncode(commentIn);
                staffTimeObject.ComentOut = HttpUtility.HtmlEncode(commentOut);
                staffTimeObject.tblUsers = new tblUsers { pkId = user.pkId };
                if(!String.IsNullOrEmpty(eventId))
                    staffTimeObject.tblEvent = new tblEvent { pkId = eventId };

                // The schema stub is always set, even when schemaId is empty and only an event id
                // was given.
                staffTimeObject.tblSchema = new tblSchema { pkId = schemaId };

                string INnewPkId = "";
                // On success INnewPkId holds the new row's id. It is returned so that a later call
                // passing it as staffTimerId takes the update path.
                bool status = Manager.Instance.Create(staffTimeObject,out INnewPkId,userId, 3, "", 0);
                if (status)
                {
                    success.status = "ok";
                    success.staffTimerId = INnewPkId;
                }
                else
                    success.status = "Tiden kunde inte uppdateras";
            }
        }
        else
            success.status = "Datum eller tid kunde inte tolkas";
        return success;
    }

    /// <summary>
    /// Loads the row by pkid and returns false if it is missing. Otherwise it applies the schema,
    /// break, encoded comments and new times, clears cached event lists for the row's company and
    /// user, and returns the result of Manager.Update.
    /// </summary>
    public static bool StaffTimeUserUpdate(string pkid, string schemaId, DateTime dateIn, DateTime dateOut, string commentIn, string commentOut, string timebreakinmin)
    {
        Ixnerix.BusinessLogic.StaffTimer.Manager staffTimeMngr = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;
        tblStaffTime tmpTime = staffTimeMngr.GetFromId(pkid);
        if (tmpTime == null)
            return false;

        // The schema foreign key changes through a separate call before the update. A row with no
        // schema skips this call.
        if (tmpTime.tblSchema != null && tmpTime.tblSchema.pkId != schemaId)
            staffTimeMngr.UpdateSchemaFK(schemaId, tmpTime.pkId);

        int timebreakOut;
        if (!string.IsNullOrEmpty(timebreakinmin) && int.TryParse(timebreakinmin, out timebreakOut))
            tmpTime.breakInMinutes = timebreakOut;

        tmpTime.ComentIn = HttpUtility.HtmlEncode(commentIn);
        tmpTime.ComentOut = HttpUtility.HtmlEncode(commentOut);
        tmpTime.DateInDesired = dateIn;
        tmpTime.DateOutDesired = dateOut;
        tmpTime.tblSchema = new tblSchema { pkId = schemaId };
        // Clears every cache entry whose key starts with these company- and user-scoped prefixes,
        // so event lists for attest and salary are rebuilt with the new times.
        Ixnerix.BusinessLogic.CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserId_" + tmpTime.FkComapnyId + "_" + tmpTime.FkUserId);
        Ixnerix.BusinessLogic.CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForAttest_" + tmpTime.FkComapnyId);
        Ixnerix.BusinessLogic.CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndUserIdForSalary_" + tmpTime.FkComapnyId + "_" + tmpTime.FkUserId);
        return staffTimeMngr.Update(tmpTime, 3, ((tblUsers)IxbeDex.CurrentUser.User).pkId,0);
    }
}
