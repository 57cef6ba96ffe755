/*
 * Serves a staff clock-in/clock-out page and the AJAX endpoints behind it. Page_Load looks up a
 * user from the query string, asks the shared StaffTimer manager whether that user has an open
 * time entry, and shows one of two placeholders accordingly. The static web methods create, edit
 * and close time entries and return lists for the client. Each one first calls the logged-out
 * check. The write methods compare a company id with the current user's company through
 * IsCurrentCompany before saving. The list methods all query the same manager singleton, scoped to
 * the current user's company.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Linq;
using Ixnerix.BusinessObject;
using System.Web.Services;
using Ixnerix.Common;
using System.IO;
using Ixnerix.BusinessLogic;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.StaffTimer;    

public partial class Ajax_StaffTimerLogin : System.Web.UI.Page
{
    /// <summary>
    /// These stay empty strings unless Page_Load resolves a user and, for StaffTimeId, finds an
    /// open entry.
    /// </summary>
    public string UserName = "";
    public string UserId = "";
    public string StaffTimeId = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        // When both parameters are present, the id takes priority. The username or phone lookup is
        // used only when the id is empty.
        string username = Request.QueryString["u"];
        string userid = Request.QueryString["i"];

        Ixnerix.DataAccessLayer.tblUsers userItem = null;

        if (!String.IsNullOrEmpty(userid))
            userItem = (new UserManger()).RetriveUser(userid, true);
        else if (!String.IsNullOrEmpty(username))
            userItem = (new UserManger()).RetriveUserFromUsernameOrTele(username);

        if (userItem != null)
        {
            UserId = userItem.pkId;
            UserName = userItem.FullName;
        }

        // If no user was found, UserId is still "" and the open-entry lookup runs with that empty
        // id.
        var timeItem = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.IsUserLoggedIn(UserId);
        bool isLoggedIn = timeItem != null;
        if (isLoggedIn)
            StaffTimeId = timeItem.pkId;

        // Exactly one of the two placeholders is visible, chosen by whether an open entry exists.
        phLoggedIn.Visible = isLoggedIn;
        phNotLoggedIn.Visible = !isLoggedIn;
    }

    [WebMethod]
    public static bool StaffTimeUserUpdate(string pkid, string dateIn, string comentIn, string dateOut, string comentOut)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var Manger = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;

        var timeItem = Manger.GetFromId(pkid);

        if (timeItem == null)
            return false;

        // The company check uses the entry owner's company, loaded through the user record, rather
        // than a company field on the entry.
        var ownerItem = (new UserManger()).RetriveUser(timeItem.FkUserId, true);
        if (ownerItem == null || !IsCurrentCompany(ownerItem.FkCompanyId))
            return false;

        // Comments are stored attribute-encoded, so stored text already contains HTML entities.
        timeItem.ComentIn = HttpUtility.HtmlAttributeEncode(comentIn);
        timeItem.ComentOut = HttpUtility.HtmlAttributeEncode(comentOut);

        DateTime inDate;
        DateTime outDate;

        // 2018-07-13 09:42
        if (!String.IsNullOrEmpty(dateIn) && DateTime.TryParse(dateIn, out inDate))
        {
            // Only the desired field changes. The recorded DateIn is left as it was.
            timeItem.DateInDesired = inDate;
        }
        else
        {
            // With no usable dateIn, inDate falls back to the recorded DateIn, or to CreateDate if
            // there is none. This gives the out-time check below a reference point.
            inDate = timeItem.DateIn.HasValue ? timeItem.DateIn.Value : timeItem.CreateDate;
        }

        if (!String.IsNullOrEmpty(dateOut) && DateTime.TryParse(dateOut, out outDate))
        {
            // If the out time lies more than 24 hours after the in time, only its time of day is
            // kept and it is moved onto the in day. It goes to the next day if that time is
            // earlier than the in time. Example: in at 22:00 on day D and out at 06:00 on D+3
            // gives D+1 06:00. In at 08:00 on D and out at 17:00 on D+3 gives D 17:00.
            if ((outDate - inDate) > TimeSpan.FromHours(24))
            {
                if (inDate.TimeOfDay > outDate.TimeOfDay)
                {
                    TimeSpan time = outDate.TimeOfDay;
                    outDate = inDate.Date.AddDays(1).Add(time);
                }
                else
                {
                    TimeSpan time = outDate.TimeOfDay;
                    outDate = inDate.Date.Add(time);
                }
            }
            timeItem.DateOutDesired = outDate;
        }
        else
        {
            outDate = timeItem.DateOut.HasValue ? timeItem.DateOut.Value : timeItem.CreateDate;
        }
        return Manger.Update(timeItem, 0);
    }

    [WebMethod]
    public static bool UpdateStaffTimerEventFromId(string pkid, string dateOut)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var Manger = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;

        var timeItem = Manger.GetFromId(pkid);

        if (timeItem == null || !IsCurrentCompany(timeItem.FkComapnyId))
            return false;

        // DateTime.Parse throws on a malformed string, so bad input raises an exception instead of
        // returning false.
        timeItem.DateOut = DateTime.Parse(dateOut);

        return Manger.Update(timeItem, 0);
    }

    [WebMethod]
    public static bool CreateStaffTimerEventFromId(string userid, string dateIn)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var userManger = new UserManger();

        var userItem = userManger.RetriveUser(userid, true);
        if (userItem == null || !IsCurrentCompany(userItem.FkCompanyId))
            return false;

        var timeItem = new tblStaffTime();
        timeItem.Name = userItem.FullName;
        timeItem.PersonalNumbers = userItem.PersonalNumber;
        // The company and user links are stub objects that carry only their primary keys.
        timeItem.tblCompany = new tblCompany { pkId = userItem.FkCompanyId };
        timeItem.DateIn = DateTime.Parse(dateIn);
        timeItem.tblUsers = new tblUsers { pkId = userid };

        var Manger = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;

        return Manger.Create(timeItem, (int)Constants.FlexTimeTrigger.StämplatIn);
    }

    [WebMethod]
    public static object LoadStaffTimeLoggedInList()
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var Manger = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;

        var userManger = new UserManger();
        List<tblUsers> uList = userManger.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId);

        // The query spans yesterday to tomorrow, then keeps events whose schema type is not "2",
        // whose classification id is 0, and that start or end today.
        List<tblEvent> eventListT = Ixnerix.BusinessLogic.SchemaManager.Instance.GetEventFromDateIdAndCompany(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), IxbeDex.CurrentUser.CompanyId).Where(f => f.tblSchema.FkSchemaType != "2" && f.tblEventType.tblEventTypeClassification.pkId == 0 && (f.WorkStartDateTime.Date == DateTime.Now.Date || f.WorkEndDateTime.Date == DateTime.Now.Date)).ToList();// get list of events that start or end today

        // An entry with no DateOut counts as logged in. The window reaches back ten days, so older
        // open entries do not appear.
        var loggedinQuery = Manger.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId, DateTime.Now.AddDays(-10), DateTime.Today.AddDays(1))
                              .Where(m => !m.DateOut.HasValue)
                              .OrderBy(m => m.DateIn)
                              .Select(m => new StaffTimeLoggedInListObject()
                              {
                                  isloggedIn = true,
                                  ComentOut = m.ComentOut,
                                  ComentIn = m.ComentIn,
                                  CreateDate = m.CreateDate,
                                  DateIn = m.DateIn,
                                  DateOut = m.DateOut,
                                  fkUserId = m.FkUserId,
                                  isComent = m.isComent,
                                  Name = m.Name,
                                  PersonalNumbers = m.PersonalNumbers,
                                  pkId = m.pkId,
                                  isChangeHistoryItem = m.isChangeHistoryItem,
                                  Station = GetStationName(m),
                                  Schema = GetSchemaName(m),
                                  schemaId = GetSchemaId(m),
                              }).ToList();

        // This is the same list object, so rows added below are appended to the logged-in rows,
        // which come first in DateIn order.
        List<StaffTimeLoggedInListObject> returnList = loggedinQuery;

        // ToList runs the filter over every event before any row is added. A user with two running
        // events can therefore get two not-logged-in rows.
        eventListT.Where(x => returnList.Count(u => u.fkUserId == x.FkUserId) == 0).ToList().ForEach(y =>
        {
            // An exception for one event, for example from a missing station or event type, skips
            // only that event.
            try
            {
                var item = uList.FirstOrDefault(user => user.pkId == y.FkUserId);

                var schema = "";
                var station = "";
                var schemaId = "";
                // Events whose user is not in the company's user list are ignored.
                if (item != null)
                { // user exist
                    
                    DateTime now = DateTime.Now;

                    if (y.tblSchema != null)
                    {
                        schemaId = y.tblSchema.pkId;
                        schema = y.tblSchema.name;
                        station = y.tblSchema.tblStation.name;
                    }

                    // Only events where start <= now < end produce a row. The date fields hold
                    // today's date as placeholders, and pkId is empty because no time entry
                    // exists.
                    if (y.WorkStartDateTime <= now && y.WorkEndDateTime > now)
                    { // event has started and not yet ended
                        returnList.Add(new StaffTimeLoggedInListObject()
                        {
                            ComentOut = ""
                            ,
                            ComentIn = ""    
                            ,
                            CreateDate = DateTime.Today
                            ,
                            DateIn = DateTime.Today
                            ,
                            DateOut = DateTime.Today
                            ,
                            fkUserId = y.FkUserId
                            ,
                            isComent = false
                            ,
                            Name = item.FullName// user name
                            ,
                            PersonalNumbers = ""
                            ,
                            pkId = ""
                            ,
                            isChangeHistoryItem = false
                            ,
                            isloggedIn = false
                            ,
                            eventName = station + " / " + schema +  " / " + y.tblEventType.DisplayDateLableAndName
                            ,
                            Schema = schema
                            ,
                            Station = station
                            ,
                            schemaId = schemaId
                        });
                    }

                }

            }
            catch (Exception)
            {

            }
        });

        return returnList;
    }


    /// <summary>
    /// Both ids are compared as strings, so ids of different runtime types still match when their
    /// text is equal.
    /// </summary>
    private static bool IsCurrentCompany(object companyId)
    {
        return Convert.ToString(companyId) == Convert.ToString(IxbeDex.CurrentUser.CompanyId);
    }

    /// <summary>
    /// This and the two helpers below return "" when the entry has no schema.
    /// </summary>
    public static string GetStationName(tblStaffTime item) 
    {
        if (item.tblSchema != null)
            return item.tblSchema.tblStation.name;
        return "";
    }
    public static string GetSchemaName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.name;
        return "";
    }

    public static string GetSchemaId(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.pkId;
        return "";
    }


    /// <summary>
    /// The row shape serialized for the logged-in list. String fields default to "", so a missing
    /// value reaches the client as an empty string rather than null.
    /// </summary>
    public class StaffTimeLoggedInListObject
    {
        public DateTime? CreateDate;
        public DateTime? DateIn;
        public DateTime? DateOut;
        public string ComentOut = "";
        public string ComentIn = "";
        public bool isComent;
        public bool isChangeHistoryItem;
        /// <summary>
        /// True for rows built from open time entries and false for rows built from scheduled
        /// events.
        /// </summary>
        public bool isloggedIn;
        public string fkUserId = "";
        public string Name = "";
        public string PersonalNumbers = "";
        public string pkId = "";
        public string eventName = "";
        public string Station = "";
        public string Schema = "";
        public string schemaId = "";
        

    }

    [WebMethod]
    public static object LoadStaffTimeLogList()
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var Manger = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;
        
        var list = Manger.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId,DateTime.Now.AddDays(-100), DateTime.Today.AddDays(100));
        // The result stays a deferred query and is enumerated when the response is serialized.
        var returnList = list
            .OrderByDescending(m => m.DateIn)
            .Take(100)
            .Select(m => new
            {
                m.ComentOut,
                m.ComentIn,
                m.CreateDate,
                m.DateIn,
                m.DateOut,
                m.FkUserId,
                m.isComent,
                m.Name,
                m.PersonalNumbers,
                m.pkId,
                m.isChangeHistoryItem
            });

        return returnList;
    }

    [WebMethod]
    public static object LoadStaffTimeMyTime()
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var Manger = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;
        var items = Manger.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId,DateTime.Today.AddDays(-90), DateTime.Today.AddDays(1));

        string userId = ((tblUsers)(IxbeDex.CurrentUser.User)).pkId;

        var returnList = items
            .Where(m => m.FkUserId == userId && m.isChangeHistoryItem == false)
            .OrderByDescending(m => m.DateIn)
            .Select(m => new
            {
                m.ComentOut,
                m.ComentIn,
                m.CreateDate,
                m.DateIn,
                m.DateOut,
                m.FkUserId,
                m.isComent,
                m.Name,
                m.PersonalNumbers,
                m.pkId,
                Error = m.isChangeHistoryItem,
                DateInDesired = m.DateInDesired,
                DateOutDesired = m.DateOutDesired,
                eventType = CleanStringForDisplay(m.FkEventType)
            });

        return returnList;
    }
    /// <summary>
    /// Maps null or empty to "" and returns any other value unchanged.
    /// </summary>
    static string CleanStringForDisplay(string inString)
    {
        if (String.IsNullOrEmpty(inString))
            return "";

        return inString;
    }
}
