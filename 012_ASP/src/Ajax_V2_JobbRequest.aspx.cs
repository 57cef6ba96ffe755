/*
 * Serves an ajax page and static page methods for asking staff to work an event. Page_Load fills
 * the event-type repeater and the user list control from the query string and the current user's
 * level. CreateJobRequestEvent creates the event, CheckForDoubleBookings reports users who cannot
 * take it, and SendJobRequest or SendJobRequestBulk then store a request code per user and send
 * the internal mail, SMS and email. GetTitle must run before GetUserList for the same group,
 * because GetUserList returns the list GetTitle stored. The static methods signal failure with
 * short codes or fixed texts, so callers must check the returned string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Email;
using Ixnerix.Common;
using Ixnerix.MessageSystem;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web.Services;
using MessageManager = Ixnerix.BusinessLogic.MessageManager;
using LogManager = Ixnerix.BusinessLogic.LogManager;

public partial class Ajax_V2_JobbRequest : System.Web.UI.Page
{
    SchemaManager sm = SchemaManager.Instance;
    public string Date = "";
    String eventId = "";
    String eventTypeId = "";
    public string DisabledOption = "disabled='disabled'";
    /// <summary>
    /// Starts at now; Page_Load overwrites it with the d parameter, clamped so it is never earlier
    /// than the current time.
    /// </summary>
    public DateTime TheDateWeWant = DateTime.Now;

    private List<tblEmployeeGroup> _userEmployeeGroup; 
    /// <summary>
    /// Loaded on first access for the current user's company and kept for the rest of this page
    /// instance, so later reads return the same list.
    /// </summary>
    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            return _userEmployeeGroup;
        }
    }

    /// <summary>
    /// Set by GetTitle and read back by GetUserList; it holds only the active users of the group
    /// GetTitle last checked.
    /// </summary>
    private List<tblUsers> _userListFromGroup;
    private List<tblUsers> _userList; 
    /// <summary>
    /// Company users loaded once per page instance; GetTitle filters this list by group.
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                UserManger um = new UserManger();
                _userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            }
            return _userList;
        }
    }

    /// <summary>
    /// Static, so it is shared by every request; the static page methods use it because they have
    /// no page instance.
    /// </summary>
    private static UserManger um = new UserManger();

    protected void Page_Load(object sender, EventArgs e)
    {
        // No-store caching and disabled view state make each ajax response freshly built;
        // unauthenticated callers are redirected and the response ends there.
        Response.Cache.SetNoStore();
        EnableViewState = false;
        if (!Request.IsAuthenticated)
            Response.Redirect("UserNotLoggedIn.aspx", true);

        Date = Request.QueryString["d"];
        // If d is missing or unparseable, TryParse sets TheDateWeWant to DateTime.MinValue, which
        // the next check replaces with now; a valid past date is also replaced with now.
        DateTime.TryParse(Date, out TheDateWeWant);
        if (TheDateWeWant < DateTime.Now)
            TheDateWeWant = DateTime.Now;
        
        eventId = Request.QueryString["eid"];
        eventTypeId = Request.QueryString["etid"];

        List<tblEventType> eventTypes = new List<tblEventType>();
        // An existing event id shows only that event's type. Otherwise, whether or not an event
        // type id is given, the company's active templates are shown, excluding the type named by
        // EMPTY_EVENTTYPE_NAME and bookable-item types, sorted by name and then start time.
        if (eventId != null && eventId != string.Empty)
        {
            tblEvent evt = sm.RetriveEvent(eventId);
            // If the event is not found, the repeater is never bound and stays empty.
            if (evt != null)
            {
                eventTypes.Add(evt.tblEventType);
                repEventTypes.DataSource = eventTypes;
                repEventTypes.DataBind();
            }
        }
        else if(eventTypeId != null && eventTypeId != string.Empty)
        {
            eventTypes = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(f =>
                    (f.Name != Constants.EMPTY_EVENTTYPE_NAME && f.isActive) &&
                    f.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT
                ).OrderBy(f => f.Name).ThenBy(f => f.TimeStart).ToList();
            // The requested type is appended when the filtered list lacks it, for example because
            // it is inactive, so the option IsSelected marks still exists.
            if (eventTypes != null && eventTypes.FindIndex(et => et.pkId == eventTypeId) == -1)
            {
                tblEventType eType = sm.GetEventTypeFromId(eventTypeId);
                if (eType != null)
                    eventTypes.Add(eType);
            }
            repEventTypes.DataSource = eventTypes;
            repEventTypes.DataBind();
        }
        else
        {
            repEventTypes.DataSource =
                sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(f =>
                    (f.Name != Constants.EMPTY_EVENTTYPE_NAME && f.isActive) &&
                    f.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT
                ).
                OrderBy(f => f.Name).ThenBy(f => f.TimeStart).ToList();
            repEventTypes.DataBind();
        }

        SchemaManager s = SchemaManager.Instance;
        UserManger userManager = new UserManger();
        tblUsers user = userManager.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);
        
        List<tblUsers> users = new List<tblUsers>();

        // Users at level 400 who belong to employee groups see only the users of those groups;
        // everyone else sees active users whose group is not internal.
        if (user.UserLevel == 400 && s.GetEmployeeGroupIdByUser(user.pkId) != null &&
            s.GetEmployeeGroupIdByUser(user.pkId).Any())
        {
            var userEmployeeGroups = s.GetEmployeeGroupIdByUser(user.pkId);
            foreach (var userGroup in userEmployeeGroups)
            {
                // The full company list is fetched again for each group and filtered by that
                // group's id.
                users.AddRange(userManager.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
                                .FindAll(u => u.FkEmployeeGroup == userGroup.fkEmployeeGroupId));
            }
            ctrlUserList1.UserList = users;
        }
        else
        {
            // The filter reads each user's tblEmployeeGroup, so the list must come with that
            // relation loaded.
            ctrlUserList1.UserList = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
                                .Where(u => u.IsActive && u.tblEmployeeGroup.isInternal==false).ToList();
        }
        ctrlUserList1.UserEmployeeGroup = UserEmployeeGroup;
    }

    /// <summary>
    /// Returns the HTML selected attribute for the option whose id equals the etid query value;
    /// with no etid, no option is selected.
    /// </summary>
    public string IsSelected(string eventId)
    {
        if (eventId == eventTypeId)
            return "selected='selected'";
        return "";
    }

    /// <summary>
    /// Stores the active users of group pkId in _userListFromGroup and returns the bold group name
    /// with a line break only when that list is non-empty, so empty groups get no heading.
    /// </summary>
    public string GetTitle(string pkId, string name)
    {
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive).ToList();
        if (_userListFromGroup.Count() > 0)
            return "<b>" + name + "</b><br />";
        return "";
    }

    /// <summary>
    /// Ignores pkId and returns whatever GetTitle last stored, so the result is only correct right
    /// after GetTitle for the same group; before any GetTitle call it returns null.
    /// </summary>
    public List<tblUsers> GetUserList(string pkId)
    {
        return _userListFromGroup;
    }
    
    #region Webmethods
    [WebMethod]
    public static string CreateJobRequestEvent(string date, string eventTypeId, int day, int eventCount)
    {
        if (!HttpContext.Current.Request.IsAuthenticated)
            return "#1";
        
        SchemaManager sm = SchemaManager.Instance;
        DateTime d;
        if (string.IsNullOrEmpty(date) || !DateTime.TryParse(date, out d))
            return "#2";
        // The day parameter offsets the base date, so a Monday base date with day 2 gives
        // Wednesday.
        d = d.AddDays(day);
        
        tblEvent evt = new tblEvent();
        // Body and subject carry the fixed marker rjob. The event is assigned to the user returned
        // by CurrentRequestJobbUser, and the caller is recorded as its creator.
        evt.Body = "rjob";
        evt.Subject = "rjob";
        evt.dateEnd = d;
        evt.dateStart = d;
        // The schema comes from CurrentState, not from a parameter.
        evt.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
        evt.tblEventType = new tblEventType() { pkId = eventTypeId };
        evt.tblUsers = new tblUsers() { pkId = IxbeDex.CurrentCompany.CurrentRequestJobbUser() };
        evt.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };


        // Counts below 0 or above 50 fall back to 1; for example, 75 becomes 1, while 0 and 50
        // pass unchanged.
        if(eventCount < 0 || eventCount > 50)
        {
            eventCount = 1;
        }

        evt.Count = eventCount;

        String eventId = "";
        // The event is created before any hours check, so a #3 result leaves the created event in
        // place and hands its id to the caller.
        bool h = sm.CreateEvent(evt, ref eventId, false);

        var schema = sm.GetSchema(evt.tblSchema.pkId);
        // Only schemas with MHDIncludeWorkRequest check the event against allowed schema hours,
        // using the event type's start, end and break (0 when unset).
        if (schema.MHDIncludeWorkRequest)
        {
            var user = um.RetriveUser(evt.FkUserId, true);
            var eventType = sm.GetEventTypeFromId(eventTypeId);
            var PEvt = sm.RetrieveEventWithAllInfo(eventId);
            int breakInMinutes = 0;
            if (eventType.BreakInMinutes != null)
                breakInMinutes = eventType.BreakInMinutes.Value;
            if (!SchemaManager.AllowShemaHours(d.ToString(), eventType.TimeEnd.ToString(), eventType.TimeStart.ToString(), user.pkId, breakInMinutes, PEvt, false, PEvt.FkSchemaId, PEvt.FKCompanyId))
                return "#3 " + eventId;
        }

        // Logging happens only on successful creation, after the event is reloaded with all its
        // details.
        if (h)
        {
            var retriveEvent = sm.RetrieveEventWithAllInfo(eventId);
            LogManager.LogEvent(retriveEvent, false);
            return eventId;
        }
        return "";
    }
    
    [WebMethod]
    public static object CheckForDoubleBookings(string date, string eventTypeId, int day)
    {
        if (!HttpContext.Current.Request.IsAuthenticated)
            return "#1";

        SchemaManager sm = SchemaManager.Instance;
        DateTime d;
        if (string.IsNullOrEmpty(date) || !DateTime.TryParse(date, out d))
            return "#2";
        d = d.AddDays(day);
        
        UserManger userManager = new UserManger();
        var companyUsers = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
        
        // A transient event that is never saved, used only to check every company user against the
        // chosen date and event type.
        tblEvent evt = new tblEvent();
        evt.Body = "";
        evt.Subject = "";
        evt.dateEnd = d;
        evt.dateStart = d;
        evt.tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema };
        evt.tblEventType = new tblEventType() { pkId = eventTypeId };
        evt.tblUsersCreateBy = new tblUsers() { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId};

        // Maps user ids to the reason they are double booked. Users who fail the competence check
        // are added with that error, but a user already present keeps the double-booking message.
        var foo = sm.IsDoubleBookedBulkCheck(evt, companyUsers, IxbeDex.CurrentUser.CompanyId);
        foreach (var user in companyUsers)
        {
            var errorMessage = "";
            bool h = CompetenceManager.UserHasEventCompetence(evt, user, null, ref errorMessage);

            if (h == false && !foo.ContainsKey(user.pkId))
                foo.Add(user.pkId, errorMessage);
        }
        
        return foo.Select(u => new Tuple<string, string>(u.Key, u.Value)).ToList();
    }

    [WebMethod]
    public static string SendJobRequest(string userId, string eventId, int timeToSendSms, bool sendSms, bool sendEmail, bool requestQueue)
    {
        if (HttpContext.Current == null || !HttpContext.Current.Request.IsAuthenticated)
            return "Inte inloggad, meddelande skickades ej";
        SchemaManager sm = SchemaManager.Instance;
        MessageManager mm = MessageManager.Instance;

        tblEvent evt = sm.RetriveEventWithEventType(eventId);
        // Company ids are compared as strings, ignoring case.
        if (evt != null &&
            (!string.Equals(Convert.ToString(evt.FKCompanyId), Convert.ToString(IxbeDex.CurrentUser.CompanyId), StringComparison.OrdinalIgnoreCase) ||
             !um.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Any(u => u.pkId == userId)))
            return "Pass kunde inte hittas - Kanske passet togs bort innan meddelande kunde skickas";
        if (evt != null)
        {
            // Schema and station names come from CurrentState's current schema, not from the
            // event's own schema.
            tblSchema schema = CurrentState.CurrentSchema;
            tblStation station = SchemaManager.Instance.GetStationById(schema.FkStationId);
            string schemaName = "";
            string stationName = "";
            string eventTypeName = "";
            string eventTypeAlias = "";
            if (evt.tblEventType != null)
            {
                // Event type name and alias are HTML-decoded for the SMS and mail texts; the alias
                // becomes " (alias)" or stays empty.
                eventTypeName = System.Web.HttpUtility.HtmlDecode(evt.tblEventType.Name);
                if (!string.IsNullOrEmpty(evt.tblEventType.Alias))
                    eventTypeAlias = " (" + System.Web.HttpUtility.HtmlDecode(evt.tblEventType.Alias) + ")";
            }
            if (schema != null)
                schemaName = schema.name;
            if (station != null)
                stationName = station.name;

            tblUsers user = um.RetriveUser(userId, true);
            // The phone number is taken from the user's first extended record.
            string number = user.tblUsersExtended.FirstOrDefault().cellPhone;

            // A fresh request code identifies this request; it is stored with the event and user
            // and placed in the SMS and mail texts.
            string eventCode = mm.GetRequestCode();

            string dayAndDateText = GlobalFunctions.CreateSMSDateText(evt);
            string message = "";

            string Subject = DictionaryManager.GetDictionary("mail.requestjob.query.subject", "sv");
            string MailBody = "";

            // The email body is formatted without the request code, while the SMS and mail
            // templates below take it as their third argument.
            string emailMessageBody =
                string.Format(
                            DictionaryManager.GetDictionary("email.requestjob.query.body", "sv"),
                            user.FullName, dayAndDateText, schemaName, stationName, eventTypeName, eventTypeAlias);

            // requestQueue selects the queue mapping type and the queue variants of the SMS and
            // mail templates; the remaining steps are the same.
            if (requestQueue)
            {
                sm.CreateRequestEventMapping(eventCode, evt.pkId, userId, Constants.RequestEventMappingType.RequestBokingQueue);
                message = string.Format(
                            DictionaryManager.GetDictionary("sms.requestjobQueue.query", "sv"),
                            user.FullName, dayAndDateText, eventCode, schemaName, stationName, eventTypeName, eventTypeAlias);
                MailBody = string.Format(
                            DictionaryManager.GetDictionary("mail.requestjobQueue.query.body", "sv"),
                            user.FullName, dayAndDateText, eventCode, schemaName, stationName, eventTypeName, eventTypeAlias);
            }
            else
            {
                sm.CreateRequestEventMapping(eventCode, evt.pkId, userId, Constants.RequestEventMappingType.RequestBoking);
                message = string.Format(
                            DictionaryManager.GetDictionary("sms.requestjob.query", "sv"),
                            user.FullName, dayAndDateText, eventCode, schemaName, stationName, eventTypeName, eventTypeAlias);
                MailBody = string.Format(
                            DictionaryManager.GetDictionary("mail.requestjob.query.body", "sv"),
                            user.FullName, dayAndDateText, eventCode, schemaName, stationName, eventTypeName, eventTypeAlias);
            }


            DateTime sendDate = DateTime.Now;
            // timeToSendSms delays only the external message, in hours; 0 or a negative value
            // sends now, and 3 schedules it three hours ahead.
            if (timeToSendSms > 0)
                sendDate = DateTime.Now.AddHours(timeToSendSms);

            // The internal mail from the caller to the user is sent immediately, whatever sendSms
            // and sendEmail say.
            var mail = new Mail();
            mail.Subject = Subject;
            mail.Body = MailBody;
            mail.fkUserIdFrom = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
            mail.fkUserIdTo = userId;
            mail.SendDate = DateTime.Now;
            MessageManager.Instance.SendMail(mail);

            // When either channel is requested, one message object carries both texts and the
            // flags pick which channels are sent; the result text is built from the send code.
            if (sendSms || sendEmail)
            {
                var emailAndSms = mm.GenerateMessageObjectForSending(number, Subject, message,
                                                                     MessageManager.MessageTypesId.JOB_REQUEST,
                                                                     user.FkCompanyId, sendDate, user.Email,
                                                                     emailMessageBody);
                var messageDBCode = mm.SendMessage(emailAndSms, sendEmail, sendSms, false);
                return mm.GenerateResponseMessageFromSend(messageDBCode);
            }
            else
                return "ok";
        }

        
        return "Pass kunde inte hittas - Kanske passet togs bort innan meddelande kunde skickas";
    }

    [WebMethod]    
    public static string SendJobRequestBulk(string[] userIds, string eventId, int timeToSendSms, bool sendSms, bool sendEmail)
    {
        if (HttpContext.Current == null || !HttpContext.Current.Request.IsAuthenticated)
            return "Inte inloggad, meddelande skickades ej";

        SchemaManager sm = SchemaManager.Instance;
        MessageManager mm = MessageManager.Instance;

        tblEvent evt = sm.RetriveEventWithEventType(eventId);
        if (evt != null && userIds != null &&
            (!string.Equals(Convert.ToString(evt.FKCompanyId), Convert.ToString(IxbeDex.CurrentUser.CompanyId), StringComparison.OrdinalIgnoreCase) ||
             userIds.Any(id => !um.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Any(u => u.pkId == id))))
            return "Pass kunde inte hittas - Kanske passet togs bort innan meddelande kunde skickas";
        if (evt != null && userIds != null && userIds.Length > 0)
        {
            tblSchema schema = CurrentState.CurrentSchema;
            tblStation station = SchemaManager.Instance.GetStationById(schema.FkStationId);
            string schemaName = "";
            string stationName = "";
            string eventTypeName = "";
            string eventTypeAlias = "";
            if (evt.tblEventType != null)
            {
                eventTypeName = System.Web.HttpUtility.HtmlDecode(evt.tblEventType.Name);
                if (!string.IsNullOrEmpty(evt.tblEventType.Alias))
                    eventTypeAlias = " (" + System.Web.HttpUtility.HtmlDecode(evt.tblEventType.Alias) + ")";
            }
            if (schema != null)
                schemaName = schema.name;
            if (station != null)
                stationName = station.name;

            string dayAndDateText = GlobalFunctions.CreateSMSDateText(evt);

            string Subject = DictionaryManager.GetDictionary("mail.requestjob.query.subject", "sv");

            // Texts are formatted with an empty name, so they read the same for every recipient.
            string emailMessageBody =
                string.Format(
                            DictionaryManager.GetDictionary("email.requestjob.query.body", "sv"),
                            "", dayAndDateText, schemaName, stationName, eventTypeName, eventTypeAlias);

            DateTime sendDate = DateTime.Now;
            if (timeToSendSms > 0)
                sendDate = DateTime.Now.AddHours(timeToSendSms);

            var eMails = new List<string>();

            // Each user gets their own request code, mapping, internal mail and optional SMS,
            // while email addresses are only collected here.
            foreach (string userId in userIds)
            {
                tblUsers user = um.RetriveUser(userId, true);
                string number = user.tblUsersExtended.FirstOrDefault().cellPhone;
                string eventCode = mm.GetRequestCode();

                sm.CreateRequestEventMapping(eventCode, evt.pkId, userId, Constants.RequestEventMappingType.RequestBoking);
                string message = string.Format(
                            DictionaryManager.GetDictionary("sms.requestjob.query", "sv"),
                            "", dayAndDateText, eventCode, schemaName, stationName, eventTypeName, eventTypeAlias);

                string MailBody =
                    string.Format(
                            DictionaryManager.GetDictionary("mail.requestjob.query.body", "sv"),
                            "", dayAndDateText, eventCode, schemaName, stationName, eventTypeName, eventTypeAlias);

                var mail = new Mail();
                mail.Subject = Subject;
                mail.Body = MailBody;
                mail.fkUserIdFrom = ((tblUsers)IxbeDex.CurrentUser.User).pkId;
                mail.fkUserIdTo = userId;
                mail.SendDate = DateTime.Now;
                MessageManager.Instance.SendMail(mail);
                            
                // Built for every user but used only when sendSms is set; email is passed as false
                // because it goes out once after the loop.
                var emailAndSms = mm.GenerateMessageObjectForSending(number, Subject, message,
                                                                    MessageManager.MessageTypesId.JOB_REQUEST,
                                                                    user.FkCompanyId, sendDate, user.Email,
                                                                    emailMessageBody);
                // Users without an email address are left out of the email list.
                if(!string.IsNullOrEmpty(user.Email))
                    eMails.Add(user.Email);

                if(sendSms)
                    mm.SendMessage(emailAndSms, false, sendSms);
            }

            // One email with the shared body goes to all collected addresses. The result is ok
            // whether or not an email is sent, and SMS results are not reported.
            if (sendEmail && eMails != null && eMails.Count > 0)
            {
                EmailManager.Send(emailMessageBody, eMails.ToArray(), Subject, "Resursbokning");
                return "ok";
            }
            else
                return "ok";
        }


        return "Pass kunde inte hittas - Kanske passet togs bort innan meddelande kunde skickas";
    }
    #endregion
}
