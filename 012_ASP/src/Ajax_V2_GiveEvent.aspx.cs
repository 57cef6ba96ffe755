/*
 * Serves the page for handing a scheduled shift (event) to another user, plus three AJAX web
 * methods the page calls. Page_Load reads the event id and type from the query string. It fills
 * the first user list with members of the current user's employee groups or with the current
 * schema's users, and fills the second list and combo box with active non-internal company users.
 * The client then calls CheckForDoubleBookings to flag unsuitable receivers, SendGiveEventRequest
 * to send the offer with an accept link tied to a request code, and MailAndLogGiveEventAccepted to
 * notify the giver once the offer is taken.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.UrbanAirship;
using Ixnerix.Common;
using Ixnerix.MessageSystem;
using Ixnerix.DataAccessLayer;
using System.Web.Services;
using System.Configuration.Provider;
using System.Web.Security;
using System.Web.UI;
using MessageManager = Ixnerix.BusinessLogic.MessageManager;

public partial class Ajax_V2_GiveEvent : System.Web.UI.Page
{
    public bool showAllUsers = false;

    /// <summary>
    /// Cache for UserEmployeeGroup, null until first read, then reused for both user lists in the
    /// same request.
    /// </summary>
    private List<tblEmployeeGroup> _userEmployeeGroup;
    
    private readonly SchemaManager sm = SchemaManager.Instance;

    /// <summary>
    /// Static, so one instance is shared by every page instance and by the static web methods
    /// below.
    /// </summary>
    public static UserManger um = new UserManger();

    /// <summary>
    /// Filled from the query string in Page_Load and empty strings until then.
    /// </summary>
    public string EventId = "";
    public string EventTypeId = "";
    public string Date = "";
    /// <summary>
    /// Computed when the page instance is constructed, in the server's short date format.
    /// </summary>
    public string CurrentDate = DateTime.Today.ToShortDateString();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        EnableViewState = false;

        // Redirect with true ends the response, so nothing below runs for anonymous requests.
        if (!Request.IsAuthenticated)
            Response.Redirect("UserNotLoggedIn.aspx", true);

        EventId = Request.QueryString["eid"];
        EventTypeId = Request.QueryString["etid"];
        // Loaded only for its start date, which is exposed as Date.
        var eventCopy = sm.RetriveEvent(EventId);
        Date = eventCopy.dateStart.ToShortDateString();

        var currentUserDatabase = um.RetriveUser(IxbeDex.CurrentUser.User.pkId, true);

        ctrlUserList1.UserEmployeeGroup = UserEmployeeGroup;

        var allUsersList = new List<tblUsers>();

        // Users at level 400 who belong to at least one employee group see only colleagues from
        // those groups, and everyone else falls back to the schema's users. For example,
        // membership in two groups adds the matching company users of each group in turn.
        if (currentUserDatabase.UserLevel == 400 && currentUserDatabase.UserLevel.HasValue &&
            sm.GetEmployeeGroupIdByUser(currentUserDatabase.pkId) != null && sm.GetEmployeeGroupIdByUser(currentUserDatabase.pkId).Any())
        {
            var employeeGroups = sm.GetEmployeeGroupIdByUser(currentUserDatabase.pkId);

            foreach (var userGroup in employeeGroups)
            {
                // Fetches the full company list on each pass and keeps users whose group equals
                // this membership's group.
                allUsersList.AddRange(um.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").FindAll(s=>s.FkEmployeeGroup == userGroup.fkEmployeeGroupId));
            }
            
            // In this branch CtrlUserComboBox1 gets no list, since only AddCurrentSchemaUsers
            // fills it.
            ctrlUserList1.UserList = allUsersList;    
        }
        else
        {
            AddCurrentSchemaUsers();
        }

        var allUsers = new List<tblUsers>();

        // The second list offers active company users outside internal groups, minus the current
        // user, whichever branch filled the first list.
        allUsers.AddRange(um.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
            .Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal && u.pkId != IxbeDex.CurrentUser.User.pkId)
            .ToList());

        CtrlUserComboBox2.UserList = allUsers;
        
        ctrlUserList2.UserEmployeeGroup = UserEmployeeGroup;
        ctrlUserList2.UserList = allUsers;

        ctrlUserList1.ShowUserGroups = true;
    }

    /// <summary>
    /// Fills the first list and first combo box with the users attached to the current schema,
    /// skipping the current user and reloading each one by id.
    /// </summary>
    private void AddCurrentSchemaUsers()
    {
        // Ta med endast de som finns i schemat
        var users = new List<tblUsers>();
        
        foreach (tblSchemaUsers su in sm.ListUsersForSchema(CurrentState.CurrentSchema.pkId))
        {
            if (su.tblUsers.pkId != IxbeDex.CurrentUser.User.pkId)
                users.Add(um.RetriveUser(su.tblUsers.pkId, true));
        }
        
        CtrlUserComboBox1.UserList = users;
        ctrlUserList1.UserList = users;
    }

    /// <summary>
    /// Lazy: the company's employee groups load on first access and stay cached in
    /// _userEmployeeGroup for the rest of the request.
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
    /// Returns Key/Value pairs mapping user id to the reason that user cannot take a shift of
    /// eventTypeId on date plus day days. It returns #1 when there is no authenticated context or
    /// selected schema, and #2 when date is empty or unparseable.
    /// </summary>
    [WebMethod]
    public static object CheckForDoubleBookings(string date, string eventTypeId, int day)
    {
        if (System.Web.HttpContext.Current == null ||
            !System.Web.HttpContext.Current.Request.IsAuthenticated || CurrentState.SelectedSchema == null)
            return "#1";

        DateTime ddd;
        if (string.IsNullOrEmpty(date) || !DateTime.TryParse(date, out ddd))
            return "#2";

        var schemaManager = SchemaManager.Instance;

        // day is an offset from the parsed date: 0 checks the date itself and 2 checks two days
        // later, used as both start and end.
        ddd = ddd.AddDays(day);

        // Personal från företaget IxbeDex...
        UserManger um = new UserManger();
        List<tblUsers> users = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");

        // A transient event carrying only the fields the double-booking and competence checks
        // read, built just for these checks.
        var e = new tblEvent
        {
            Body = "",
            Subject = "",
            dateEnd = ddd,
            dateStart = ddd,
            tblSchema = new tblSchema() { pkId = CurrentState.SelectedSchema },
            // Metoden som kommer anropas kräver eventType endast
            tblEventType = new tblEventType() { pkId = eventTypeId },

            // Metoden som ska anropas nedan kräver en aktiv (current) användare (en användare som skappat pass)
            tblUsersCreateBy = new tblUsers { pkId = IxbeDex.CurrentUser.User.pkId }
        };

        // hämta resultat från metoden
        Dictionary<string, string> dict = schemaManager.IsDoubleBookedBulkCheck(e, users, IxbeDex.CurrentUser.CompanyId);

        // Users lacking the competence are added with that reason only when the bulk check did not
        // already list them, so a double-booking reason wins over a competence reason.
        foreach (tblUsers u in users)
        {
            string reason = "";
            if (!CompetenceManager.UserHasEventCompetence(e, u, null, ref reason))
                if (!dict.ContainsKey(u.pkId))
                    dict.Add(u.pkId, reason);
        }

        // Projected to anonymous objects so the page method serializes an array of Key/Value
        // objects rather than a dictionary.
        return dict.Select(u => new { Key = u.Key, Value = u.Value }).ToList();
    }

    /// <summary>
    /// Sends the give-away offer for eventId to userId. It maps a new request code to the event and
    /// receiver, logs the offer, and pushes when the current schema enables it. It always posts an
    /// internal mail with an accept link and optionally sends SMS and email. The result is ok, the
    /// send result text, or a Swedish error text.
    /// </summary>
    [WebMethod]
    public static string SendGiveEventRequest(string userId, string eventId, int timeToSendSms, bool sendSms, bool sendEmail)
    {
        // Om användaren inte är inloggad, skicka ej meddelande
        if (System.Web.HttpContext.Current == null ||
            !System.Web.HttpContext.Current.Request.IsAuthenticated)
            return "Inte inloggad, meddelande skickades ej";

        var schemaManager = SchemaManager.Instance;
        var messageManager = MessageManager.Instance;
        var uam = new UrbanAirshipManager();
        bool giveEventPush = false;

        var eventItem = schemaManager.RetriveEventWithEventType(eventId);

        if (eventItem != null)
        {
            // Schema and station come from the caller's current schema, not from the event. With
            // no current schema both texts stay empty and no push is sent.
            var feScheme = CurrentState.CurrentSchema;
            var st = feScheme != null ? SchemaManager.Instance.GetStationById(feScheme.FkStationId) : null;

            string scheme = "";
            string station = "";
            string eventTypeName = "";
            string eventTypeAlias = "";

            if (eventItem.tblEventType != null)
            {
                // A name Night becomes a quoted "Night" plus a space, and an alias N becomes (N)
                // plus a space, so both sit right before the date. They are decoded here because
                // the message encodes every argument again.
                if (!string.IsNullOrEmpty(eventItem.tblEventType.Name))
                    eventTypeName = "\"" + HttpUtility.HtmlDecode(eventItem.tblEventType.Name) + "\" ";
                if (!string.IsNullOrEmpty(eventItem.tblEventType.Alias))
                    eventTypeAlias = "(" + HttpUtility.HtmlDecode(eventItem.tblEventType.Alias) + ") ";
            }

            if (feScheme != null)
            {
                scheme = feScheme.name;
                giveEventPush = feScheme.GiveEventPush;
            }

            if (st != null)
                station = st.name;

            tblUsers receiver = um.RetriveUser(userId, true);


            // Skapa unik att koda som koppla till transaktionslogg
            string sc = messageManager.GetRequestCode();
            // The code is stored against the event and the receiver, and the same code goes into
            // the accept link, tying acceptance to this offer.
            SchemaManager.Instance.CreateRequestEventMapping(sc, eventItem.pkId, userId, Constants.RequestEventMappingType.RequestGiveEvent);

            // Skapa sms-datumtext
            string dateText = GlobalFunctions.CreateSMSDateText(eventItem);
            
            // Skapa mail innehåll
            string title = "Ge bort pass";
            // Placeholders {6}{7}{2} put type name, alias and date together, and {5}/{4} gives
            // station then schema. The code is attribute-encoded because it sits inside the
            // onclick handler.
            string message = string.Format("Hej {0},<br/>{1} vill ge dig ett pass {6}{7}{2} på {5}/{4}.<br/><i>(Notera att om passet ändrats av schemaläggaren efter att förfrågan skickats så kanske inte alla uppgifter ovan är korrekta).</i><br/>Om du accepterar tryck <a href='#' onclick='acceptEventFromUser(\"{3}\")'>här</a>", HttpUtility.HtmlEncode(receiver.FirstName), HttpUtility.HtmlEncode(IxbeDex.CurrentUser.User.FullName), HttpUtility.HtmlEncode(dateText), HttpUtility.HtmlAttributeEncode(sc), HttpUtility.HtmlEncode(scheme), HttpUtility.HtmlEncode(station), HttpUtility.HtmlEncode(eventTypeName), HttpUtility.HtmlEncode(eventTypeAlias));

            // trigga push metod
            SchemaManager.Instance.LogGiveEvent(eventItem, IxbeDex.CurrentUser.User.FullName, receiver.FullName, true);
            
            if (giveEventPush)
                uam.PushGiveEventRequest(receiver.pkId, IxbeDex.CurrentUser.User.pkId, eventItem.pkId);
            
            // Skicka internt meddelande
            var m = new Mail()
            {
                Subject = title,
                Body = message,
                fkUserIdFrom = IxbeDex.CurrentUser.User.pkId,
                fkUserIdTo = userId,
                SendDate = DateTime.Now
            };

            // Skicka meddelande
            MessageManager.Instance.SendMail(m);
            
            // The internal mail above goes out in every case, and SMS or email only when at least
            // one flag is set.
            if (!sendSms && !sendEmail)
                return "ok";

            // SMS and email reuse the HTML message. The send time is timeToSendSms hours from now,
            // so 2 gives now plus two hours, and the receiver's first extended record supplies the
            // phone number.
            var emailAndSms = messageManager.GenerateMessageObjectForSending(receiver.tblUsersExtended.FirstOrDefault().cellPhone, title, message, MessageManager.MessageTypesId.JOB_REQUEST, receiver.FkCompanyId, DateTime.Now.AddHours(timeToSendSms), receiver.Email);
            return messageManager.GenerateResponseMessageFromSend(messageManager.SendMessage(emailAndSms, sendEmail, sendSms, false));
        }
        
        return "Pass kunde inte hittas - Kanske passet togs bort innan meddelande kunde skickas";
    }

    /// <summary>
    /// Notifies the giver by internal mail, and by push when the event's schema enables it, that
    /// the event was taken, then logs the acceptance.
    /// </summary>
    [WebMethod]
    public static string MailAndLogGiveEventAccepted(string eventGiverId, string eventId)
    {
        if (System.Web.HttpContext.Current == null ||
            !System.Web.HttpContext.Current.Request.IsAuthenticated)
            return "Inte inloggad, meddelande skickades ej";

        try
        {
            var uam = new UrbanAirshipManager();
            var eventItem = SchemaManager.Instance.RetriveEventWithEventType(eventId);
            bool giveEventPush = false;

            if (eventItem != null)
            {
                // Loaded again to read FkUserId, which is treated as the accepting user, so the
                // event must already belong to the receiver for the text to be right.
                var async = SchemaManager.Instance.RetriveEvent(eventId);
                var receiver = um.RetriveUser(async.FkUserId, true);
                var sender = new UserManger().RetriveUser(eventGiverId, true);

                // Unlike the request, schema and station come from the event's own schema, so the
                // push setting is that schema's.
                var scheme = SchemaManager.Instance.GetSchema(eventItem.FkSchemaId);
                var st = SchemaManager.Instance.GetStationById(scheme.FkStationId);

                string eventTypeName = "";
                string eventTypeAlias = "";
                string schemeText = "";
                string stationText = "";
                string dateText = GlobalFunctions.CreateSMSDateText(eventItem);

                if (eventItem.tblEventType != null)
                {
                    if (!string.IsNullOrEmpty(eventItem.tblEventType.Name))
                        eventTypeName = "\"" + HttpUtility.HtmlDecode(eventItem.tblEventType.Name) + "\" ";
                    if (!string.IsNullOrEmpty(eventItem.tblEventType.Alias))
                        eventTypeAlias = "(" + HttpUtility.HtmlDecode(eventItem.tblEventType.Alias) + ") ";
                }

                if (scheme != null)
                {
                    schemeText = scheme.name;
                    giveEventPush = scheme.GiveEventPush;
                }

                if (st != null)
                    stationText = st.name;

                string title = "Ge bort pass";
                // Station comes before schema here, matching the order in the request text.
                string message = string.Format("Hej {0},<br/>{1} har accepterat din förfågan och tagit emot pass {2}{3}{4} på {5}/{6}.",
                        HttpUtility.HtmlEncode(sender.FirstName),
                        HttpUtility.HtmlEncode(receiver.FullName),
                        HttpUtility.HtmlEncode(eventTypeName),
                        HttpUtility.HtmlEncode(eventTypeAlias),
                        HttpUtility.HtmlEncode(dateText),
                        HttpUtility.HtmlEncode(stationText),
                        HttpUtility.HtmlEncode(schemeText));

                // skicka notis till den som ska ge bort sitt pass
                if (giveEventPush)
                    uam.PushGiveEventAccepted(sender.pkId, receiver.pkId, eventItem.pkId);

                // Skicka internt meddelande
                var m = new Mail()
                {
                    Subject = title,
                    Body = message,
                    fkUserIdFrom = receiver.pkId,
                    fkUserIdTo = sender.pkId,
                    SendDate = DateTime.Now
                };

                // Skicka meddelande
                MessageManager.Instance.SendMail(m);

                // Logged with false, where the request logged true, after the mail has been sent.
                SchemaManager.Instance.LogGiveEvent(eventItem, sender.FullName, receiver.FullName, false);

                return "ok";
            }

            // An empty string is returned both when the event is missing and when any step throws,
            // and errors are only written to the console.
            return "";
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            return "";
        }
    }
}
