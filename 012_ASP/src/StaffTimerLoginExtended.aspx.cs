/*
 * Runs the staff time clock dialog. Page_Load checks for the user's open time entry and sets up
 * either the clock-out form or the clock-in form: visible sections, messages, the events offered,
 * a reason list filtered by reason id, and flex and overtime permissions. The markup reads the
 * page's public strings and calls its helper methods. Static web methods then do the stamping: the
 * short ones pick the event themselves, while the Extended ones take a chosen time, reason,
 * comment, event and schema. A clock-out with no linked event first tries to attach an event from
 * yesterday or today, and otherwise creates a custom event type and event and links it. Schema
 * visibility is computed once per page instance in CheckSchemaList and reused by the station list,
 * schema list and preselection helpers.
 */
using StaffTimer = Ixnerix.BusinessLogic.StaffTimer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using JsonString = System.Web.Script.Serialization.JavaScriptSerializer;
using System.Net.Mail;
using Ixnerix.MessageSystem;

public partial class Ajax_StaffTimerLoginExtended : System.Web.UI.Page
{
    // Codes of the stamp-clock dialog. Company settings are ids of Constants.CompanySettings; create and
    // update kinds are the flex triggers (Constants.FlexTimeTrigger); reasons are ids 1-13 of
    // tblStaffTimeLoginOutReason (14 and up are Ixnerix.BusinessLogic.FlexGlidtidEnum).
    private enum CompanySettingsEnum
    {
        /// <summary>
        /// Casting these members gives the company setting ids that CompanyManager expects. The
        /// first four are read as bools; the two thresholds are read as integer values in
        /// AllowFlexOrOvertime.
        /// </summary>
        StaffTimerFlextimeAllow = Constants.CompanySettings.UseFlexSaldo,
        StaffTimerOvertimeAllow = Constants.CompanySettings.UserCanOvertime,
        OvertimeAllow = Constants.CompanySettings.UseOvertime,
        StaffTimerAllowSickLeave = Constants.CompanySettings.SickLeave,
        /// <summary>
        /// Read through val_int; when the value is null, AllowFlexOrOvertime skips the matching
        /// limit test.
        /// </summary>
        FlextimePlusAllowThreshold = Constants.CompanySettings.MaxSaldo,
        FlextimeMinusAllowThreshold = Constants.CompanySettings.MinSaldo
    }
    private enum StaffTimerCreateEnum { LogIn = Constants.FlexTimeTrigger.StämplatIn }
    private enum StaffTimerUpdateEnum { LogOut = Constants.FlexTimeTrigger.StämplatUt, Lookup = Constants.FlexTimeTrigger.Inloggad }
    private enum EventTypeClassificationEnum { Event = Constants.EventTypeClassification.NORMAL_EVENT, StaffTimer = Constants.EventTypeClassification.STAFF_TIMER_CREATED }
    private enum StaffTimerReasonsEnum
    {
        /// <summary>
        /// Only the ids are compared with the reason rows from LoginLogoutReasons. The filters
        /// below treat ranges of ids as groups (ids above 10, ids 5 to 7, ids 4 and 5), so
        /// renumbering changes which reasons each filter lets through.
        /// </summary>
        ForgotLogIn = 1,
        ForgotSignOut = 2,
        LateLogIn = 3,
        LeftEarlier = 4,
        LoggedInEarlier = 5,
        ForgottenSignOutYesterday = 6,
        CarryOnForgottenLogIn = 7,
        CarryOnForgottenLogOut = 8,
        EditForgotToSignInOrOut = 9,
        ForgotLogInReasons = 10,
        IllegalSickleaveLogOut = 11,
        StaffTimerCreateEvent = 12
    }
    /// <summary>
    /// Singletons shared with the rest of the page; the static web methods fetch their own
    /// instances instead, because they have no page instance.
    /// </summary>
    private readonly SchemaManager sm = SchemaManager.Instance;
    readonly StaffTimer.Manager staffTimerManager = StaffTimer.Manager.Instance;
    /// <summary>
    /// Id of the open entry's linked event, taken from FkEventType in LoadSettingsForLogOut and
    /// used to load currentStaffTimerEvent.
    /// </summary>
    private string selectedEventId = "";
    public string Subject = "";
    public string SubjectAltTime = "";
    public string SubjectAltTimeInOut = "";
    public string LogInTime = "";
    /// <summary>
    /// Default message. The clock-out path clears it, and each clock-in branch replaces it with its
    /// own text.
    /// </summary>
    public string UserMessage = "Du kan inte stämpla in/ut utan att ange en anledning eftersom du inte är schemalagd att börja/sluta just nu.";
    public string CommentRequired = "";
    /// <summary>
    /// schemaId and schemaName carry the previous row's schema from one GetLabel call to the next,
    /// so a schema name is fetched only when the schema changes between rows.
    /// </summary>
    public string schemaId = "";
    public string schemaName = "";
    /// <summary>
    /// Lowercase text of the parsed o query flag. It stays "false" when the flag is missing or
    /// cannot be parsed.
    /// </summary>
    public string logOutString = "false";
    /// <summary>
    /// Set to "1" only on the clock-out path.
    /// </summary>
    public string logOutWindow = "0";
    public bool NotWithinEvent = false;
    /// <summary>
    /// Starts from the company and user permissions set in Page_Load, then AllowFlexOrOvertime
    /// narrows it for the event being stamped.
    /// </summary>
    public string AllowFlex = "false";
    public string AllowOvertime = "false";
    public string AllowSickLeave = "false";
    /// <summary>
    /// Base date for GetDateDropDown: the open entry's DateIn when clocking out, otherwise the
    /// current time.
    /// </summary>
    public DateTime loggedInDate;
    public bool boolLoggedIn;
    /// <summary>
    /// Set only on the clock-out path. GetCommentForCurrentStaffTimerEvent and
    /// DrawEventImageForCurrentStaffTimerEvent read its tblEventType without a null check.
    /// </summary>
    public tblEvent currentStaffTimerEvent;
    public bool logOut;
    /// <summary>
    /// Called on every request. It sets up the clock-in or clock-out form from the user's open
    /// entry, then binds the station and reason repeaters.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var StaffLogin = Request.QueryString["o"];
        var NewUser = Request.QueryString["NewUser"];

        // bool.TryParse leaves logOut false for any value other than "true" or "false", so a
        // malformed flag behaves like a missing one.
        if (!string.IsNullOrEmpty(StaffLogin)) { bool.TryParse(Request.QueryString["o"], out logOut); logOutString = logOut.ToString().ToLower(); }

        // logOut decides which abort button shows: one that also signs the user out, or a plain
        // abort.
        phAbortAndLogOut.Visible = logOut;
        phAbort.Visible = !logOut;

        var compId = IxbeDex.CurrentCompany.GetCompany().pkId;

        // With no signed-in user the method stops here, leaving only the abort placeholders set.
        if (IxbeDex.CurrentUser.User == null) return;
        var userManager = new UserManger();
        var companyManager = CompanyManager.Instance;
        var user = userManager.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);
        bool allowFlexStatus = companyManager.GetCompanySettings<bool> (compId, (int)CompanySettingsEnum.StaffTimerFlextimeAllow);
        var allowFlexUser = user.HasFlex;
        // Flex is offered only when the company setting is on and the user has HasFlex; AllowFlex
        // stays "false" otherwise.
        if (allowFlexStatus)
        {
            if (allowFlexUser) AllowFlex = "true";
        }
        AllowOvertime = companyManager.GetCompanySettings<bool>(compId, (int)CompanySettingsEnum.OvertimeAllow) ? "true" : "false";
        AllowSickLeave = companyManager.GetCompanySettings<bool>(compId, (int)CompanySettingsEnum.StaffTimerAllowSickLeave) ? "true" : "false";

        // Returns the user's open time entry or null; this result decides between the clock-out
        // and clock-in setup below.
        var isLoggedIn = staffTimerManager.IsUserLoggedIn(((tblUsers)IxbeDex.CurrentUser.User).pkId);

        // Comments count as not required when the company has no staff timer settings row.
        if (StaffTimerSettings != null)
            CommentRequired = StaffTimerSettings.forceComments.ToString();
        else CommentRequired = "false";

        if (isLoggedIn != null)
            LoadSettingsForLogOut(isLoggedIn);
        else LoadSettingsForLogIn(isLoggedIn);

        // Uses the schema visibility cached by CheckSchemaList, which the load methods may already
        // have filled.
        repStation.DataSource = LoadStationList();
        repStation.DataBind();

        // repReason.DataSource was set by whichever load method ran. On the path through
        // SetLoginAsImpossible it is never set, so the repeater binds no rows.
        repReason.DataBind();
    }
    /// <summary>
    /// Markup helper that returns a selected attribute when the user can see exactly one schema, so
    /// that option comes preselected. Zero or several schemas give an empty string.
    /// </summary>
    public string CheckSafePreSelect()
    {
        var listAllSchemaFromSearch = CheckSchemaList();

        if (listAllSchemaFromSearch.Count() == 1)
            return "selected='selected'";

        return "";
    }
    /// <summary>
    /// Clock-out setup for an open entry. It shows the login time, loads the linked event if there
    /// is one, and picks the logout reasons from where the current time falls relative to that
    /// event.
    /// </summary>
    private void LoadSettingsForLogOut(tblStaffTime staffTimerItem)
    {
        // Replaces the visibility set in Page_Load. With o=true, both the abort and the
        // stay-logged-in options show; otherwise both are hidden.
        phAbort.Visible = logOut;
        phLogOutStay.Visible = logOut;
        logOutWindow = "1";
        boolLoggedIn = true;
        // An open entry is expected to have DateIn; .Value throws if it is null.
        loggedInDate = staffTimerItem.DateIn.Value;
        UserMessage = "";
        Subject = "Stämpla ut";
        SubjectAltTime = "Om du har glömt att stämpla ut, när slutade du arbeta?";
        LogInTime = "<b>Du stämplade in:</b> " + staffTimerItem.DateIn.Value.ToString("yyyy-MM-dd HH:mm");
        phLoggedIn.Visible = true;
        phNotLoggedIn.Visible = false;
         
        // FkEventType holds the id that RetriveEventWithEventType uses to load the linked event.
        selectedEventId = staffTimerItem.FkEventType;


        currentStaffTimerEvent = sm.RetriveEventWithEventType(selectedEventId);

        // Without a linked event, only reasons 11 and 12 (IllegalSickleaveLogOut and
        // StaffTimerCreateEvent) are offered.
        if (currentStaffTimerEvent != null)
        {
            phStaffTimerEvent.Visible = true;

            // Whether the attested end is still ahead picks in-event or outside-event logout
            // reasons; both filters keep only ids above 10. Example: attested end 17:00, logout at
            // 16:00, so the in-event reasons are used.
            if (currentStaffTimerEvent.AttestedWorkEndDateTime > DateTime.Now)
                repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => (!x.IsLogin && x.IsWithinEvent) && x.pkId > (int)StaffTimerReasonsEnum.ForgotLogInReasons);
            else repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => (!x.IsLogin && !x.IsWithinEvent) && x.pkId > (int)StaffTimerReasonsEnum.ForgotLogInReasons);

            // AllowFlexOrOvertime reads only the first item of its list, so the single event is
            // wrapped. Passing login=false makes it compare the current time with the event's end.
            var event2 = new List<tblEvent> { currentStaffTimerEvent };
            if (AllowFlex == "true") AllowFlex = AllowFlexOrOvertime(((tblUsers)IxbeDex.CurrentUser.User).pkId, event2, false, false);
            if (AllowOvertime == "true") AllowOvertime = AllowFlexOrOvertime(((tblUsers)IxbeDex.CurrentUser.User).pkId, event2, false, true);
        }
        else repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => (x.pkId == (int)StaffTimerReasonsEnum.IllegalSickleaveLogOut) || x.pkId == (int)StaffTimerReasonsEnum.StaffTimerCreateEvent);

        // An entry with neither event nor schema shows the schema picker.
        // LogoutStaffTimerEventExtended falls back to the posted schemaId when the entry has no
        // schema.
        if (staffTimerItem.FkEventType == null && staffTimerItem.tblSchema == null)
            phSchemas.Visible = true;
    }
    /// <summary>
    /// Used when there is nothing to stamp in on and creating events is not allowed. It hides the
    /// comment, schema, reason and login sections so only the error message remains.
    /// </summary>
    private void SetLoginAsImpossible()
    {
        UserMessage = "<div class=\"ui-state-error\" style=\"padding:5px;\">Systemet kan inte hitta något pass du kan stämpla in på idag eller inom 8 timmar från och med nu.</div>";
            
        loggedInDate = DateTime.Now;
        this.divCommentField.Visible = false;
        this.phSchemas.Visible = false;
        this.phNotLoggedIn.Visible = false;
        this.phSelReason.Visible = false;
    }
    /// <summary>
    /// Clock-in setup. Page_Load calls it only when there is no open entry, so staffTimerItem is
    /// always null here. The number of unstamped events decides the message, the event list and the
    /// reason filter.
    /// </summary>
    private void LoadSettingsForLogIn(tblStaffTime staffTimerItem)
    {
         
        // Unstamped normal events from two days back to two days ahead, compared with the current
        // scheduled events that have no entry.
        var currentEventsWithoutStaffTimers = GetEventsWithoutStaffTimers();
        var currentScheduledEventWithoutStaffTimer = GetCurrentSchedueledEventsWithoutStaffTimers();
        // With nothing to stamp in on, login is still offered when settings allow creating events.
        // In that case the first branch below runs.
        if (!currentEventsWithoutStaffTimers.Any() && !currentScheduledEventWithoutStaffTimer.Any())
        {
            if (StaffTimerSettings != null && StaffTimerSettings.allowStaffTimerCreateEvents) { }
            else
            {
                SetLoginAsImpossible();
                return;
            }
        }

        // The option to stamp without a scheduled event is hidden only when settings exist and
        // forbid creating events. Missing settings leave it visible.
        if (StaffTimerSettings != null && StaffTimerSettings.allowStaffTimerCreateEvents == false)
            selNonScheduelledEvent.Visible = false;
        
        loggedInDate = DateTime.Now;
        Subject = "Stämpla in";
        SubjectAltTime = "Om du har glömt att stämpla in, när började du arbeta?";
        SubjectAltTimeInOut = "Om du har glömt att stämpla in och ut, mellan vilka tider har du arbetat?";

        phLoggedIn.Visible = false;
        phNotLoggedIn.Visible = true;

        /*
         * If missed login AND no schedueled and no staff timer event
         */
        if (currentScheduledEventWithoutStaffTimer.Count < 1 && currentEventsWithoutStaffTimers.Count < 1)
        {
            phSchemas.Visible = true;
            UserMessage = "Du kan inte stämpla in utan att ange en anledning eftersom du inte är schemalagd att börja arbeta just nu.<br><br><div class=\"ui-state-error\" style=\"padding:5px;\">Om du stämplat ut av misstag eller valt fel tid för sen/tidig in/utloggning - Justera via <a href=\"Personalliggare.aspx\"><b>Mina Tider</b></a> i personalliggaren istället för att stämpla in igen.</div>";
            // The lambda keeps a row only if IsLogin is set and its id is ForgotLogIn (1) or
            // LoggedInEarlier (5). Every other row returns false.
            repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => { if (x.IsLogin) if (x.pkId == (int)StaffTimerReasonsEnum.ForgotLogIn || x.pkId == (int)StaffTimerReasonsEnum.LoggedInEarlier) return x.pkId != (int)StaffTimerReasonsEnum.EditForgotToSignInOrOut; return false; });
        }
        /*
         * If missed login AND one schedueled, and no staff timer event
         */
        else if (currentScheduledEventWithoutStaffTimer.Count == 1)
        {

            // Exactly one current scheduled event without an entry means the user is late for it.
            // The event is bound for selection, and only in-event login reasons with ids above 10
            // are listed.
            phEvents.Visible = true;
            phSchemas.Visible = true;
            UserMessage = "Du kan inte stämpla in utan att ange en anledning till din sena inloggning eftersom du är schemalagd att redan ha börjat arbeta.";


            repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => (x.IsLogin && x.IsWithinEvent && x.pkId > (int)StaffTimerReasonsEnum.ForgotLogInReasons) && x.pkId != (int)StaffTimerReasonsEnum.EditForgotToSignInOrOut);

            repEvents.DataSource = currentScheduledEventWithoutStaffTimer;
            repEvents.DataBind();

        }
        /*
         * If missed login AND many schedueled or oen staff timer events, and no staff timer event
         */
        else if (currentScheduledEventWithoutStaffTimer.Count > 1 || (currentScheduledEventWithoutStaffTimer.Count < 1 && currentEventsWithoutStaffTimers.Count > 1))
        {
            // Runs for several current scheduled events, or for none scheduled with two or more
            // unstamped events. In both cases it binds the full list from
            // GetEventsWithoutStaffTimers, not the scheduled list.
            NotWithinEvent = true;
            UserMessage = "Du kan inte stämpla in utan att ange en anledning eftersom inget pass har en starttid som passar in med vad klockan är just nu.";
            
            phEvents.Visible = true;
            phSchemas.Visible = true;

            repEvents.DataSource = currentEventsWithoutStaffTimers;
            repEvents.DataBind();

            repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => (x.IsLogin && !x.IsWithinEvent) && x.pkId > (int)StaffTimerReasonsEnum.ForgotLogInReasons);
        }
        /*
        * If missed login AND many schedueled or oen staff timer events, and no staff timer event
        */
        else if (currentScheduledEventWithoutStaffTimer.Count > 1 || (currentScheduledEventWithoutStaffTimer.Count < 1 && currentEventsWithoutStaffTimers.Count > 0))
        {
            // The branches above cover every other case, so this one runs only when nothing is
            // scheduled now and there is exactly one unstamped event.
            NotWithinEvent = true;
            UserMessage = "Du kan inte stämpla in utan att ange en anledning eftersom inget pass har en starttid som passar in med vad klockan är just nu.";

            phEvents.Visible = true;
            phSchemas.Visible = true;

            repEvents.DataSource = currentEventsWithoutStaffTimers;
            repEvents.DataBind();
            // A start still ahead (an early arrival) offers outside-event login reasons above id
            // 10. A start already passed offers only ForgottenSignOutYesterday (6) and
            // EditForgotToSignInOrOut (9).
            if (currentEventsWithoutStaffTimers[0].WorkStartDateTime > DateTime.Now)
                repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => (x.IsLogin && !x.IsWithinEvent && x.pkId > (int)StaffTimerReasonsEnum.ForgotLogInReasons) && x.pkId != (int)StaffTimerReasonsEnum.EditForgotToSignInOrOut);
            else repReason.DataSource = staffTimerManager.LoginLogoutReasons().Where(x => x.pkId == (int)StaffTimerReasonsEnum.ForgottenSignOutYesterday || x.pkId == (int)StaffTimerReasonsEnum.EditForgotToSignInOrOut);
        }

        // Checked with login=true against the first unstamped event. With no unstamped events, the
        // permissions keep the values set in Page_Load.
        if (AllowFlex == "true" && currentEventsWithoutStaffTimers.Count > 0) AllowFlex = AllowFlexOrOvertime(((tblUsers)IxbeDex.CurrentUser.User).pkId, currentEventsWithoutStaffTimers, true, false);
        if (AllowOvertime == "true" && currentEventsWithoutStaffTimers.Count > 0) AllowOvertime = AllowFlexOrOvertime(((tblUsers)IxbeDex.CurrentUser.User).pkId, currentEventsWithoutStaffTimers, true, true);
    }
    /// <summary>
    /// Returns "true" or "false" as text. It tells whether stamping now against events[0] keeps the
    /// flex saldo inside the company maximum and minimum, or, for overtime, keeps the overtime
    /// saldo from going below zero. Any exception is logged and gives "false".
    /// </summary>
    public string AllowFlexOrOvertime(string userId, List<tblEvent> events, bool login, bool overtime)
    {
        try
        {
            var userManager = new UserManger();
            var companyManager = CompanyManager.Instance;
            var user = userManager.RetriveUser(userId, true);
            var compId = IxbeDex.CurrentCompany.GetCompany().pkId;

            var otUser = userManager.RetrieveOvertimeByUserId(user.pkId, 0); //Ot data for logged in user
            var flexUser = userManager.GetFlexTimeByUserId(user.pkId); //Flex data for logged in user

            int flexSaldo = 0;

            if (overtime)
            {
                // Overtime also needs the UserCanOvertime company setting, in addition to the
                // UseOvertime check in Page_Load.
                if (companyManager.GetCompanySettings<bool>(compId, (int)CompanySettingsEnum.StaffTimerOvertimeAllow) == false) return "false";
                // A missing overtime or flex row counts as a saldo of 0.
                flexSaldo = otUser != null ? userManager.RetrieveOvertimeByUserId(user.pkId, 0).saldo : 0;
            }
            else flexSaldo = flexUser != null ? userManager.GetFlexTimeByUserId(user.pkId).flexSaldo : 0;
            int? allowFlexPlusMinusCompany = companyManager.GetCompanySettingsMappingByCompanyIdAndSettingId(compId, (int)CompanySettingsEnum.FlextimePlusAllowThreshold).val_int;
            int? allowFlexMinusMinusCompany = companyManager.GetCompanySettingsMappingByCompanyIdAndSettingId(compId, (int)CompanySettingsEnum.FlextimeMinusAllowThreshold).val_int;
            // Both times come from the first event only. Passing them through ToShortTimeString
            // and DateTime.Parse keeps only hour and minute, so the comparisons below ignore the
            // event's date.
            var eventStartTime = sm.RetriveEventWithEventType(events[0].pkId).WorkStartDateTime;
            var eventStart = eventStartTime.ToShortTimeString();

            var eventEndTime = sm.RetriveEventWithEventType(events[0].pkId).WorkEndDateTime;

            var eventEnd = eventEndTime.ToShortTimeString();
            var timeNow = DateTime.Now;
            var timeNowCompare = timeNow.ToShortTimeString();

            int diffToUse = 0;


            if (login)
            {
                if (overtime)
                {
                    // Arriving after the start uses up overtime. Example: start 08:00, now 08:30,
                    // DateHelper gives 30 minutes; with a saldo of 20, 20 - 30 < 0, so the result
                    // is "false".
                    if (DateTime.Parse(eventStart) < DateTime.Parse(timeNowCompare))
                    {
                        diffToUse = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(eventStart), TimeSpan.Parse(timeNowCompare));
                        if (flexSaldo - diffToUse < 0) return "false";
                    }
                    return "true";
                }
                // Arriving early adds to the flex saldo. Example: saldo 100, maximum 120, start
                // 08:00, now 07:30, so 30 + 100 = 130 ≥ 120 and the result is "false". Reaching
                // the limit exactly is also refused.
                if (DateTime.Parse(eventStart) > DateTime.Parse(timeNowCompare))
                {
                    
                    diffToUse = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(timeNowCompare), TimeSpan.Parse(eventStart));

                    if (diffToUse + flexSaldo >= allowFlexPlusMinusCompany && allowFlexPlusMinusCompany != null)
                        return "false";
                }
                // Arriving late takes from the saldo. Example: saldo -50, minimum -60, 15 minutes
                // late, so -65 ≤ -60 and the result is "false".
                if (DateTime.Parse(eventStart) < DateTime.Parse(timeNowCompare))
                {
                    diffToUse = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(eventStart), TimeSpan.Parse(timeNowCompare));
                    if (flexSaldo - diffToUse <= allowFlexMinusMinusCompany && allowFlexMinusMinusCompany != null)
                        return "false";
                }
                return "true";
            }



            // When logging out, leaving before the event's end uses up overtime, and the saldo may
            // not go below zero.
            if (overtime)
            {
                if (DateTime.Parse(eventEnd) > DateTime.Parse(timeNowCompare))
                {
                    diffToUse = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(timeNowCompare), TimeSpan.Parse(eventEnd));
                    if (flexSaldo - diffToUse < 0) return "false";
                }
                return "true";
            }
            // Leaving early lowers the flex saldo, and the result is checked against the company
            // minimum.
            if (DateTime.Parse(eventEnd) > DateTime.Parse(timeNowCompare))
            {
                diffToUse = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(timeNowCompare), TimeSpan.Parse(eventEnd));
                if (flexSaldo - diffToUse <= allowFlexMinusMinusCompany && allowFlexMinusMinusCompany != null) return "false";

            }
            // Leaving after the end raises the flex saldo, and the result is checked against the
            // company maximum.
            if (DateTime.Parse(eventEnd) < DateTime.Parse(timeNowCompare))
            {
                diffToUse = DateHelper.GetTimeInMinutesFromTimeSpanForStaffTimer(TimeSpan.Parse(eventEnd), TimeSpan.Parse(timeNowCompare));
                if (diffToUse + flexSaldo >= allowFlexPlusMinusCompany && allowFlexPlusMinusCompany != null) return "false";

            }
            return "true";
        }
        catch (Exception err)
        {
            // Logs the error with the current web user and the user id, then answers "false", so
            // nothing is allowed after an error.
            var usr = Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser();Ixnerix.DataAccessLayer.DBErrorLog.Log(usr, "AllowFlexOrOvertime", "user: " + userId, err);
            return "false";
        }

    }
    /// <summary>
    /// Hämtar lista med events som inte har staffTimer-events.
    /// </summary>
    private List<tblEvent> GetEventsWithoutStaffTimers()
    {
        // Five-day window from today minus two to today plus two for the signed-in user. Only
        // NORMAL_EVENT classifications are kept, sorted by start date.
        var eventsForUserWithinTwoDays = sm.GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-2), DateTime.Today.AddDays(2), ((tblUsers)IxbeDex.CurrentUser.User).pkId);
        eventsForUserWithinTwoDays = eventsForUserWithinTwoDays.Where(x => x.tblEventType.tblEventTypeClassification.pkId == (int) EventTypeClassificationEnum.Event ).OrderBy(ev => ev.dateStart).ToList();
        // Items are removed from a copy so the list being enumerated is not changed. Each event
        // costs one GetFromEventId lookup, and any existing entry removes the event.
        var tmpReturn = new List<tblEvent>();
        tmpReturn.AddRange(eventsForUserWithinTwoDays);

        foreach (var item in eventsForUserWithinTwoDays)
        {
            var staffTimerItem = staffTimerManager.GetFromEventId(item.pkId);
            if (staffTimerItem != null)
                tmpReturn.Remove(item);
        }
        return tmpReturn;
    }
    /// <summary>
    /// Hämta dagens schemalagda event som inte har en registrerad staffTimerDataRow.
    /// Behövs för att se vilka events man ska kunna stämpla in till.
    /// Samt om det finns evenemang som ska stämplas in på.
    /// </summary>
    private List<tblEvent> GetCurrentSchedueledEventsWithoutStaffTimers()
    {
        //1. hämta dagens events
        List<tblEvent> currentEventsForUser = sm.GetEventsCurrentScheduledEvent(((tblUsers)IxbeDex.CurrentUser.User).pkId, IxbeDex.CurrentCompany.GetCompany());
        // Works like GetEventsWithoutStaffTimers, but starts from the schema manager's current
        // scheduled events for the user and company.
        List<tblEvent> returnList = new List<tblEvent>();
        returnList.AddRange(currentEventsForUser);

        foreach (var item in currentEventsForUser)
        {
            var staffTimerItem = staffTimerManager.GetFromEventId(item.pkId);
            if (staffTimerItem != null)
                returnList.Remove(item);
        }
        return returnList;
    }
    private List<tblStation> LoadStationList()
    {
        // Only enabled, public schemas that the user may see decide which stations are listed.
        var schemas = CheckSchemaList()
            .Where(x => x.IsEnabled && x.IsPublic)
            .OrderBy(y => y.name)
            .ToList();

        var stationIdFromCookie = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("stationId");

        var station = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);

        // A station id in the staff timer cookie narrows the list to that one station; an empty
        // value or "-1" means no restriction.
        if (!String.IsNullOrWhiteSpace(stationIdFromCookie) && stationIdFromCookie != "-1")
            station = station.Where(s => s.pkId == stationIdFromCookie).ToList();

        // Drops stations without a qualifying schema. A cookie station that has no such schema
        // therefore produces an empty list.
        return station
            .Where(st => schemas
                .Any(s => s.FkStationId == st.pkId))
            .ToList();
    }
    /// <summary>
    /// Renders one option per event row. Rows of the same schema in a row reuse schemaName; the
    /// name is fetched from the schema manager only when the event has no loaded tblSchema.
    /// </summary>
    public string GetLabel(tblEvent ev)
    {
        if (schemaId != ev.FkSchemaId)
        {
            if (ev.tblSchema == null)
                schemaName = sm.GetSchema(ev.FkSchemaId).name;
            else
                schemaName = ev.tblSchema.name;
        }

        schemaId = ev.FkSchemaId;
        var pre = "";

        if (ev.dateStart.Date == DateTime.Now.Date)
            pre = "selected='selected'";

        // Placeholders: 0 is the event id, 1 the schema name, 2 the event type label, 3 the
        // selected attribute for today's events, 4 the relative day, and 5 the schema id. Example
        // text: (Idag) Kitchen / label.
        return string.Format("<option schemaId='{5}' value='{0}' {3}  >({4}) {1} / {2}</option>", ev.pkId, schemaName, ev.tblEventType.DisplayDateLableAndName, pre, GetYesterdayTomorrow(ev.dateStart), schemaId);
    }
    /// <summary>
    /// Returns the linked event type's alias inside a grey span, or an empty string when there is
    /// no alias.
    /// </summary>
    public string GetCommentForCurrentStaffTimerEvent()
    {
        var evt = currentStaffTimerEvent;

        string t = "";

        string name = evt.tblEventType.Alias;

        if (!string.IsNullOrEmpty(name))
            t += "<span style='color:#aaa;'>" + name + "</span>";

        return t;
    }
    /// <summary>
    /// Builds the event image handler URL for the open entry's event: colour, background (bgE0.png
    /// when none is set), a fixed 170 by 30 size, the date label, and the name, falling back to the
    /// date label.
    /// </summary>
    public string DrawEventImageForCurrentStaffTimerEvent()
    {
        var evt = currentStaffTimerEvent;

        string src = "static/gfx/event/img/EventImg2.ashx?c=";

        string bgImg = "bgE0.png";
        if (!string.IsNullOrEmpty(evt.tblEventType.BgImage))
            bgImg = evt.tblEventType.BgImage;

        src += evt.tblEventType.Color;
        src += "&p=" + bgImg;
        src += "&w=" + 170;
        src += "&h=" + 30;
        src += "&s=" + evt.tblEventType.DisplayDateLable;

        if (!string.IsNullOrEmpty(evt.tblEventType.Name))
            src += "&t=" + evt.tblEventType.Name;
        else
            src += "&t=" + evt.tblEventType.DisplayDateLable;

        return src;

    }
    /// <summary>
    /// Builds the same URL as DrawEventImageForCurrentStaffTimerEvent, but for any given event.
    /// </summary>
    public string GenerateEventImageSrc(tblEvent evt)
    {
        string src = "static/gfx/event/img/EventImg2.ashx?c=";

        string bgImg = "bgE0.png";
        if (!string.IsNullOrEmpty(evt.tblEventType.BgImage))
            bgImg = evt.tblEventType.BgImage;

        src += evt.tblEventType.Color;
        src += "&p=" + bgImg;
        src += "&w=" + 170;
        src += "&h=" + 30;
        src += "&s=" + evt.tblEventType.DisplayDateLable;

        if (!string.IsNullOrEmpty(evt.tblEventType.Name))
            src += "&t=" + evt.tblEventType.Name;
        else
            src += "&t=" + evt.tblEventType.DisplayDateLable;

        return src;
    }
    #region Button Actions

    /// <summary>
    /// Builds a fixed year-month span, a day select and a hidden full date, all from loggedInDate.
    /// Clocking out offers the login day; clocking in offers yesterday and today, with today
    /// selected.
    /// </summary>
    public string GetDateDropDown()
    {
        string prefix = "";

        if (boolLoggedIn)
        {
            prefix = "<span id=\"datepicker_staff_date1\">" + loggedInDate.ToString("yyyy-MM") + "</span>-";
            prefix += "<select id=\"datepicker_staff_date2\" onselect=\"updateDate()\">";

            prefix += "<option selected value=\"" + loggedInDate.ToString("dd") + "\">" + loggedInDate.ToString("dd") + "</option>";

            // The next day is added only when the login was on an earlier date. Example: clocked
            // in at 23:00, logging out after midnight, so both days are listed.
            if (loggedInDate.Date < DateTime.Now.Date)
                prefix += "<option value=\"" + loggedInDate.AddDays(1).ToString("dd") + "\">" + loggedInDate.AddDays(1).ToString("dd") + "</option>";

            prefix += "</select>";
            prefix += "<input id=\"datepicker_staff\" class=\"datepicker\" value=\"" + loggedInDate.ToString("yyyy-MM-dd") + "\" type=\"hidden\">";
        }
        else
        {


            prefix = "<span id=\"datepicker_staff_date1\">" + loggedInDate.ToString("yyyy-MM") + "</span>-";
            prefix += "<select id=\"datepicker_staff_date2\" onselect=\"updateDate()\">";

            prefix += "<option value=\"" + loggedInDate.AddDays(-1).ToString("dd") + "\">" + loggedInDate.AddDays(-1).ToString("dd") + "</option>";

            prefix += "<option selected value=\"" + loggedInDate.ToString("dd") + "\">" + loggedInDate.ToString("dd") + "</option>";


            prefix += "</select>";
            prefix += "<input id=\"datepicker_staff\" class=\"datepicker\" value=\"" + loggedInDate.ToString("yyyy-MM-dd") + "\" type=\"hidden\">";

        }

        return prefix;
    }
    /// <summary>
    /// Compares only dates against the server's today. It returns the Swedish word for today,
    /// tomorrow or yesterday, and any other date as yyyy-MM-dd.
    /// </summary>
    public string GetYesterdayTomorrow(DateTime EventDate)
    {
        DateTime today = DateTime.Now;
        DateTime dt = today.Date;

        if (EventDate.Date == dt)
        {
            return "Idag";
        }

        if (EventDate.Date == dt.AddDays(1))
        {
            return "Imorgon";
        }

        if (EventDate.Date == dt.AddDays(-1))
        {
            return "Igår";
        }
        return EventDate.Date.ToString("yyyy-MM-dd");
    }
    /// <summary>
    /// Builds an unsaved event for an entry that has no event. Its dates come from the desired
    /// times when set, otherwise from the actual times, and it is linked to the given schema, the
    /// new event type, the user, and the signed-in user as creator.
    /// </summary>
    private static tblEvent PopulateEvent(tblStaffTime item, string schemaId, string eventTypeId, string userId)
    {
        var evt = new tblEvent();
        evt.Body = "stafftimer";
        evt.Subject = "stafftimer";

        // DateOut.Value is needed when no desired out time exists; LogoutStaffTimerEventExtended
        // sets DateOut before calling this method.
        if (item.DateOutDesired.HasValue)
            evt.dateEnd = item.DateOutDesired.Value;
        else evt.dateEnd = item.DateOut.Value;

        if (item.DateInDesired.HasValue)
            evt.dateStart = item.DateInDesired.Value;
        else evt.dateStart = item.DateIn.Value;

        // Subtracting each time part leaves midnight of the same day. Clock times are kept in the
        // event type, not in these dates.
        evt.dateStart = evt.dateStart.AddHours(-evt.dateStart.Hour);
        evt.dateStart = evt.dateStart.AddMinutes(-evt.dateStart.Minute);
        evt.dateStart = evt.dateStart.AddSeconds(-evt.dateStart.Second);
        evt.dateStart = evt.dateStart.AddMilliseconds(-evt.dateStart.Millisecond);

        evt.dateEnd = evt.dateEnd.AddHours(-evt.dateEnd.Hour);
        evt.dateEnd = evt.dateEnd.AddMinutes(-evt.dateEnd.Minute);
        evt.dateEnd = evt.dateEnd.AddSeconds(-evt.dateEnd.Second);
        evt.dateEnd = evt.dateEnd.AddMilliseconds(-evt.dateEnd.Millisecond);
        evt.tblSchema = new tblSchema { pkId = schemaId };
        evt.tblEventType = new tblEventType { pkId = eventTypeId };
        evt.tblUsers = new tblUsers { pkId = userId };
        evt.tblUsersCreateBy = new tblUsers { pkId = ((tblUsers)IxbeDex.CurrentUser.User).pkId };

        evt.row = 0;

        return evt;
    }
    /// <summary>
    /// Builds a custom event type from the entry's desired times, falling back to the actual times.
    /// Start and end are rounded to five minutes, and TimeUnit is their length in minutes.
    /// </summary>
    private static tblEventType PopulateEventType(tblStaffTime item)
    {
        var evtType = new tblEventType();

        evtType.IsCustom = true;

        var inDateTime = item.DateIn.Value;
        var outDateTime = item.DateOut.Value;

        if (item.DateInDesired.HasValue)
            inDateTime = item.DateInDesired.Value;
        if (item.DateOutDesired.HasValue)
            outDateTime = item.DateOutDesired.Value;

        try
        {
            // Rounds to the nearest multiple of five: 07:07 gives 1.4, which rounds to 1, so
            // 07:05; 07:58 gives 11.6, which rounds to 12, so 60 minutes, moving to 08:00. Whole
            // minutes divided by 5 never end in .5, so rounding ties cannot occur.
            var minutesIn = Math.Round(inDateTime.Minute / 5m) * 5m;

            inDateTime = inDateTime.AddMinutes((int)minutesIn - inDateTime.Minute);
            inDateTime = inDateTime.AddSeconds(-inDateTime.Second);
            inDateTime = inDateTime.AddMilliseconds(-inDateTime.Millisecond);

            var minutesOut = Math.Round(outDateTime.Minute / 5m) * 5m;

            outDateTime = outDateTime.AddMinutes((int)minutesOut - outDateTime.Minute);
            outDateTime = outDateTime.AddSeconds(-outDateTime.Second);
            outDateTime = outDateTime.AddMilliseconds(-outDateTime.Millisecond);

        }
        catch { }

        // Seconds were removed above, so hour and minute fully describe each time.
        evtType.TimeStart = new TimeSpan(inDateTime.Hour, inDateTime.Minute, 0);
        evtType.TimeEnd = new TimeSpan(outDateTime.Hour, outDateTime.Minute, 0);

        evtType.Name = "";
        evtType.BreakInMinutes = 0;
        evtType.Alias = "Skapat genom personalliggaren.";

        // Gives the type the staff timer classification, which GetEventsWithoutStaffTimers filters
        // out because it keeps only normal events.
        evtType.tblEventTypeClassification = new tblEventTypeClassification { pkId = (int)EventTypeClassificationEnum.StaffTimer };

        evtType.Color = "FC7600";

        DateTime dt1, dt2;

        // Both times are placed on one fixed day so they can be subtracted, and an end at or
        // before the start moves to the next day. Example: 22:00 to 06:00 gives 480 minutes; equal
        // times give 1440.
        DateTime.TryParse("2001-01-01 " + evtType.TimeStart, out dt1);
        DateTime.TryParse("2001-01-01 " + evtType.TimeEnd, out dt2);

        if (dt2 <= dt1)
            dt2 = dt2.AddDays(1);

        evtType.TimeUnit = (int)(dt2 - dt1).TotalMinutes - evtType.BreakInMinutes ?? 0;

        return evtType;
    }
    /// <summary>
    /// Samlingspunkt för public strings/metoder - enkelt att storyboarda
    /// </summary>
    #endregion

    #region Publics
    public string IsActive(bool isEnabled)
    {
        // Marks disabled items with an asterisk; enabled items get an empty string.
        if (isEnabled)
            return "";

        return "*";
    }
    /// <summary>
    /// Loaded lazily once per page instance. When the company has no settings, it stays null and is
    /// fetched again on every read.
    /// </summary>
    public tblCompanyStaffTimerInfo StaffTimerSettings
    {
        get
        {
            if (_StaffTimerSettings == null)
                _StaffTimerSettings = CompanyManager.Instance.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);

            return _StaffTimerSettings;
        }
        set { _StaffTimerSettings = value; }
    }
    private tblCompanyStaffTimerInfo _StaffTimerSettings;
    /// <summary>
    /// Defaults to "1" when unset. CheckSchemaList and FullSchemaList keep only schemas whose
    /// FkSchemaType equals this value.
    /// </summary>
    public string SchemaType
    {
        get
        {
            if (_schemaType == null)
            {
                _schemaType = "1"; 
                return _schemaType;
            }

            return _schemaType;
        }
        set
        {
            _schemaType = value;
        }
    }
    private string _schemaType;
    /// <summary>
    /// Hämtar alla scheman baserat på stations id
    /// </summary>
    /// <param name="stationIds"></param>
    public List<tblSchema> GetSchema(string stationIds)
    {
        var schemaFromCookie = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("schemaId");

        // Schemas the user may see on one station, stored in CurrentSchemaList. They are then
        // ordered with enabled schemas first (false sorts before true for !IsEnabled) and by name
        // within each group.
        CurrentSchemaList = CheckSchemaList()
            .Where(s => s.FkStationId == stationIds)
            .OrderBy(s => s.name).ToList();

        if (CurrentSchemaList != null)
                CurrentSchemaList = CurrentSchemaList
                .OrderBy(x => !x.IsEnabled)
                .ThenBy(y => y.name)
                .ToList();

        return CurrentSchemaList;
    }
    private List<tblSchema> CurrentSchemaList;
    /// <summary>
    /// Filled once per page instance. Each call returns a new distinct copy, so callers that change
    /// the returned list do not change the cache.
    /// </summary>
    private List<tblSchema> CheckSchemaList()
    {
        if (_StrippedSchemaList != null) return _StrippedSchemaList.Distinct().ToList();

        var _tSchemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);

        var temp = _tSchemaList
                .Where(e => e.FkSchemaType == SchemaType).OrderBy(s => s.name)
                .ToList();

        // Users with UserLevel 500 or more, or with canViewAllSchema set, see every schema of the
        // current type.
        var isAdmin = ((tblUsers)IxbeDex.CurrentUser.User).UserLevel >= 500 || ((tblUsers)IxbeDex.CurrentUser.User).canViewAllSchema.HasValue && ((tblUsers)IxbeDex.CurrentUser.User).canViewAllSchema.Value;
        if (isAdmin)
            _StrippedSchemaList = temp;

        else
        {
            var manager = new UserManger();
            this._StrippedSchemaList = new List<tblSchema>();
            // Other users get the schemas from their view mappings plus those they own, limited to
            // schemas of the current type in temp.
            if (IxbeDex.CurrentUser.User.UserSchemaViewMapping != null && IxbeDex.CurrentUser.User.UserSchemaViewMapping.Count > 0)
                foreach (var svm in IxbeDex.CurrentUser.User.UserSchemaViewMapping)
                {
                    tblSchema schema = temp.Where(e => e.pkId == svm.FkSchemaId).FirstOrDefault();
                    if (schema != null)
                        _StrippedSchemaList.Add(schema);
                }

            foreach(var s in temp)
                if(IxbeDex.CurrentUser.IsOwnerSchema(s.pkId))
                    this._StrippedSchemaList.Add(s);
            
        }

        if (_StrippedSchemaList == null)
            _StrippedSchemaList = new List<tblSchema>();

        // A schema both mapped and owned was added twice, as the same object from temp; Distinct
        // keeps one copy.
        return _StrippedSchemaList.Distinct().ToList();
    }
    /// <summary>
    /// All company schemas of the current type with no visibility filter, cached after the first
    /// read.
    /// </summary>
    public List<tblSchema> FullSchemaList
    {
        get
        {
            if (_FullSchemaList == null)
                _FullSchemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId)
                .Where(e => e.FkSchemaType == SchemaType)
                .OrderBy(s => s.name).ToList();

            return _FullSchemaList;
        }
    }
    private List<tblSchema> _StrippedSchemaList;
    private List<tblSchema> _FullSchemaList;

    #endregion

    #region StaffTimer
    /// <summary>
    /// Signs the user out only when logout is true; the method returns true in every case.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static bool LogoutStaffTimerQuit(bool logout)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        if (logout)
        {
            CurrentState.ClearState();
            var userManager = new UserManger();
            userManager.SignOutUser();
        }
        return true;
    }
    /// <summary>
    /// Quick clock-out without a reason. It succeeds only when the open entry of userid is linked
    /// to an event found within the allowed deviation before or after now; those events are looked
    /// up for the signed-in user. DateOut becomes now and DateOutDesired becomes that event's work
    /// end.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static bool LogoutStaffTimerEvent(string userid, bool logout)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        List<tblEvent> eventListWithinBeforeToNow = null;
        List<tblEvent> eventListWithinAfterToNow = null;
        var userManager = new UserManger();
        var currentUser = userManager.RetriveUser(userid, true);
        if (currentUser == null) return false;
        var companyManager = CompanyManager.Instance;

        var schemaManager = SchemaManager.Instance;
        var staffTimerManager = StaffTimer.Manager.Instance;
        var lstAllNoneScheduledEvents = new List<tblEvent>();

        var company = companyManager.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);

        if (company != null)
            if (company.staffTimerTimeOffset.HasValue)
            {
                var deviation = company.staffTimerTimeOffset.Value;

            }
        eventListWithinBeforeToNow = schemaManager.GetEventsWithinAllowedDeviationBeforeNow(((tblUsers)IxbeDex.CurrentUser.User).pkId, IxbeDex.CurrentCompany.GetCompany())
                .OrderBy(y => y.WorkStartDateTime).ToList();
        eventListWithinAfterToNow = schemaManager.GetEventsWithinAllowedDeviationAfterNow(((tblUsers)IxbeDex.CurrentUser.User).pkId, IxbeDex.CurrentCompany.GetCompany())
               .OrderBy(y => y.WorkStartDateTime).ToList();
        lstAllNoneScheduledEvents.AddRange(eventListWithinBeforeToNow);
        lstAllNoneScheduledEvents.AddRange(eventListWithinAfterToNow);
        // Events reported by both queries are dropped once by Distinct, keeping the first
        // occurrence.
        lstAllNoneScheduledEvents = lstAllNoneScheduledEvents.Distinct().ToList();

        var currItem = staffTimerManager.IsUserLoggedIn(currentUser.pkId);

        if (lstAllNoneScheduledEvents.Count > 0)
        {
            // An open entry without an event, or whose event is not in the window, gives false and
            // nothing is saved.
            if (currItem.tblEvent != null)
                if (lstAllNoneScheduledEvents.Any(y => y.pkId == currItem.tblEvent.pkId))
                {
                    currItem.DateOut = DateTime.Now;
                    currItem.DateOutDesired = lstAllNoneScheduledEvents.First(y => y.pkId == currItem.tblEvent.pkId).WorkEndDateTime;

                    var response = staffTimerManager.Update(currItem, (int)StaffTimerUpdateEnum.LogOut, ((tblUsers)IxbeDex.CurrentUser.User).pkId);

                    if (logout)
                        if (response)
                        {
                            CurrentState.ClearState();
                            userManager.SignOutUser();
                        }
                    return response;

                }
            return false;
        }

        return false;
    }
    /// <summary>
    /// "true" when the user's employee group name equals the fixed group name used for users
    /// created from the stamp clock.
    /// </summary>
    public string IsCreateByClock()
    {
        var userManager = new UserManger();
        var user = userManager.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);

        return (user.tblEmployeeGroup.name == "Skapad via stämpelklockan") ? "true" : "false";
    }

    /// <summary>
    /// Quick clock-in without a reason. From the events within the allowed deviation, it takes the
    /// first one without an entry and creates an entry on it; false when every event is already
    /// stamped or none exists.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static bool LoginStaffTimerEvent(string userid, bool logout)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        List<tblEvent> eventListWithinBeforeToNow = null;
        List<tblEvent> eventListWithinAfterToNow = null;
        var userManager = new UserManger();
        var currentUser = userManager.RetriveUser(userid, true);
        if (currentUser == null) return false;

        var companyManager = CompanyManager.Instance;
        var schemaManager = SchemaManager.Instance;

        var staffTimerManager = StaffTimer.Manager.Instance;

        var lstAllNoneScheduledEvents = new List<tblEvent>();

        var company = companyManager.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);

        if (company != null)
            if (company.staffTimerTimeOffset.HasValue)
            {
                var deviation = company.staffTimerTimeOffset.Value;

            }
        eventListWithinBeforeToNow = schemaManager.GetEventsWithinAllowedDeviationBeforeNow(((tblUsers)IxbeDex.CurrentUser.User).pkId, IxbeDex.CurrentCompany.GetCompany())
                .OrderBy(y => y.WorkStartDateTime).ToList();
        eventListWithinAfterToNow = schemaManager.GetEventsWithinAllowedDeviationAfterNow(((tblUsers)IxbeDex.CurrentUser.User).pkId, IxbeDex.CurrentCompany.GetCompany())
               .OrderBy(y => y.WorkStartDateTime).ToList();
        lstAllNoneScheduledEvents.AddRange(eventListWithinBeforeToNow);
        lstAllNoneScheduledEvents.AddRange(eventListWithinAfterToNow);
        lstAllNoneScheduledEvents = lstAllNoneScheduledEvents.Distinct().ToList();
        staffTimerManager.IsUserLoggedIn(currentUser.pkId);

        if (lstAllNoneScheduledEvents.Count > 0)
        {
            var lstTmp = new List<tblEvent>();
            // Items are removed from a copy so the list being enumerated is not changed. Because
            // the before-now list was added first, its earliest remaining event is chosen ahead of
            // any later one.
            lstTmp.AddRange(lstAllNoneScheduledEvents);

            foreach (var item in lstAllNoneScheduledEvents)
            {
                var staffTimerItem = staffTimerManager.GetFromEventId(item.pkId);
                if (staffTimerItem != null)
                    lstTmp.Remove(item);
            }

            if (lstTmp.Count > 0)
            {
                tblStaffTime newItem = new tblStaffTime();
                newItem.Name = currentUser.FullName;
                newItem.PersonalNumbers = currentUser.PersonalNumber;
                newItem.tblCompany = new tblCompany { pkId = currentUser.FkCompanyId };
                newItem.DateIn = DateTime.Now;
                
                // DateIn keeps the real stamp time, while DateInDesired is set to the scheduled
                // start of the chosen event.
                newItem.DateInDesired = lstTmp[0].WorkStartDateTime;
                newItem.tblUsers = new tblUsers { pkId = userid };
                newItem.tblEvent = lstTmp[0];
                newItem.tblSchema = lstTmp[0].tblSchema; 

                var response = staffTimerManager.Create(newItem, (int)StaffTimerCreateEnum.LogIn, ((tblUsers)IxbeDex.CurrentUser.User).pkId);

                if (logout)
                    if (response)
                    {
                        CurrentState.ClearState();
                        userManager.SignOutUser();
                    }
                return response;
            }
            return false;
        }

        return false;
    }

    /// <summary>
    /// Closes the user's open entry with a chosen time, reason and comment. Returns "ok" or a
    /// Swedish message text. In order: quick-mistake deletion, desired out time, stamp time,
    /// attaching an event, creating an event if still needed, then the final update.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string LogoutStaffTimerEventExtended(string userid, string timeDesired, string coment, int reason, bool logout, string eventId, string schemaId, string dateLogout)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");
        var userManager = new UserManger();
        var user = userManager.RetriveUser(userid, true);
        if(user == null) return "Ingen användare kunde hittas";
        // Deviation in minutes, 5 unless the company sets staffTimerTimeOffset.
        var minGapDeviation = 5;
        var companyManager = CompanyManager.Instance;
        var companyStaffTimerInfo = companyManager.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);
        var staffTimerManager = StaffTimer.Manager.Instance;
        var schemaManager = SchemaManager.Instance;
        if (companyStaffTimerInfo != null)
            if (companyStaffTimerInfo.staffTimerTimeOffset.HasValue)
            {
                
                minGapDeviation = companyStaffTimerInfo.staffTimerTimeOffset.Value;
            }
         
        var option = "";

        var reasonObj = staffTimerManager.LoginLogoutReasons().FirstOrDefault(x => x.pkId == reason);
        

        // The stored comment is the reason name, " | ", and the comment. An unknown reason id
        // keeps only the comment.
        if(reasonObj != null) option =  reasonObj.Name + " | " + coment;
        else option = coment;
        
        var oldStaffTimer = staffTimerManager.IsUserLoggedIn(user.pkId);
        // Without an open entry for userid there is nothing to close.
        if (oldStaffTimer == null) return "Inloggat pass kunde inte hittas";

        // An entry closed within five minutes of DateIn, whose desired times equal its actual
        // times, counts as a mistaken stamp and is deleted instead of closed. Both results start
        // with "ok.".
        if (oldStaffTimer.DateIn != null && oldStaffTimer.DateIn.Value.AddMinutes(5) > DateTime.Now && oldStaffTimer.DateInDesired == oldStaffTimer.DateIn && oldStaffTimer.DateOut == oldStaffTimer.DateOutDesired)
        {
            if (staffTimerManager.Delete(oldStaffTimer.pkId))
                return "ok. Du har loggat ut mindre än 5 minuter efter att du loggat in. Vi antar att du har stämplat fel. Den första inloggningen har tagits bort.";
            else return "ok. Det gick inte att logga ut dig, har du loggat in för mindre än 5 minuter sen?";
        }
        DateTime editForgotToSignInDesiredDateTime;
        // "--:--" means no time was picked; with no time, or a date and time that cannot be
        // parsed, the desired out time is left as it was.
        if (timeDesired != "--:--" && !String.IsNullOrEmpty(dateLogout) && DateTime.TryParse(dateLogout + " " + timeDesired, out editForgotToSignInDesiredDateTime))
        {
            // Moves the picked time onto the login day, or onto the next day when its clock time
            // is before the login time. Example: in at 22:00 and 02:00 picked on the login date,
            // so 02:00 is earlier; since 22:00 > 02:00, the result is 02:00 on the next day.
            if (editForgotToSignInDesiredDateTime - oldStaffTimer.DateIn.Value > TimeSpan.FromHours(24))
                if (oldStaffTimer.DateIn.Value.TimeOfDay > editForgotToSignInDesiredDateTime.TimeOfDay)
                {
                    var tmo = editForgotToSignInDesiredDateTime.TimeOfDay;
                    editForgotToSignInDesiredDateTime = oldStaffTimer.DateIn.Value.Date.AddDays(1).Add(tmo);
                }
                else
                {
                    var tmo = editForgotToSignInDesiredDateTime.TimeOfDay;
                    editForgotToSignInDesiredDateTime = oldStaffTimer.DateIn.Value.Date.Add(tmo);
                }
            else
                if (editForgotToSignInDesiredDateTime < oldStaffTimer.DateIn.Value)
                if (oldStaffTimer.DateIn.Value.TimeOfDay > editForgotToSignInDesiredDateTime.TimeOfDay)
                {
                    var tmo = editForgotToSignInDesiredDateTime.TimeOfDay;
                    editForgotToSignInDesiredDateTime = oldStaffTimer.DateIn.Value.Date.AddDays(1).Add(tmo);
                }
                else
                {
                    var tmo = editForgotToSignInDesiredDateTime.TimeOfDay;
                    editForgotToSignInDesiredDateTime = oldStaffTimer.DateIn.Value.Date.Add(tmo);
                }

            oldStaffTimer.DateOutDesired = editForgotToSignInDesiredDateTime;
            // True only for reasons 5, 6 and 7; for example, 5 gives true and 8 gives false. For
            // these reasons the desired out time becomes the event's work end.
            var wasNotNone = ((reason > (int)StaffTimerReasonsEnum.LeftEarlier) &&
                              (reason != (int)StaffTimerReasonsEnum.ForgotSignOut) &&
                              (reason < (int)StaffTimerReasonsEnum.CarryOnForgottenLogOut));
            if (wasNotNone)
                if (oldStaffTimer.FkEventType != null)
                {
                    // An event id sent by the client takes precedence over the entry's linked
                    // event.
                    if (!string.IsNullOrEmpty(eventId))
                        oldStaffTimer.DateOutDesired = SchemaManager.Instance.RetriveEvent(eventId).WorkEndDateTime;
                    else oldStaffTimer.DateOutDesired = SchemaManager.Instance.RetriveEvent(oldStaffTimer.FkEventType).WorkEndDateTime;
                }
        }

        oldStaffTimer.ComentOut = option;

        oldStaffTimer.DateOut = DateTime.Now;

        // Trims the stamp to whole minutes, for example 16:04:37.512 becomes 16:04:00.000.
        oldStaffTimer.DateOut = oldStaffTimer.DateOut.Value.AddSeconds(-oldStaffTimer.DateOut.Value.Second);
        oldStaffTimer.DateOut = oldStaffTimer.DateOut.Value.AddMilliseconds(-oldStaffTimer.DateOut.Value.Millisecond);



        // Events of the user from yesterday through today, used to find an event for an entry that
        // has none.
        var evt = schemaManager.GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-1),DateTime.Today, user.pkId);
        if (evt != null && evt.Count != 0)
        {
            foreach (var item in evt)
            {
                var ets = item.tblEventType;

                TimeSpan s = ets.TimeStart.Value;
                TimeSpan e = ets.TimeEnd.Value;
                e.Add(new TimeSpan(0, -minGapDeviation, 0));
                e.Add(new TimeSpan(0, minGapDeviation, 0));

                var endsInPass = item.WorkEndDateTime;
                var startsInPass = item.WorkStartDateTime;

                if (oldStaffTimer != null && oldStaffTimer.tblEvent == null)
                {

                    // Events that end before both DateIn and DateInDesired are skipped.
                    if (!(endsInPass >= oldStaffTimer.DateIn.GetValueOrDefault() || endsInPass >= oldStaffTimer.DateInDesired.GetValueOrDefault()))
                        continue;
                    oldStaffTimer.tblEvent = new tblEvent { pkId = item.pkId };
                    // Setting the entity keys links the event and schema by id without loading
                    // them.
                    oldStaffTimer.tblEventReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEvent", "pkId", oldStaffTimer.tblEvent.pkId);
                    oldStaffTimer.tblSchema = new tblSchema { pkId = item.FkSchemaId };
                    oldStaffTimer.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", item.FkSchemaId);
                    
                    // Saves the link with the Lookup trigger and no acting user. The first
                    // successful save ends the loop; a failed save stops the whole clock-out with
                    // an error message.
                    if (staffTimerManager.Update(oldStaffTimer, (int)StaffTimerUpdateEnum.Lookup, null))
                        break;
                    return "Instämpling misslyckades";
                }
            }
        }

        // Still no event: creates a custom event type, then an event on it, then links the entry
        // to the new event. Any step that fails returns a message and leaves the entry open.
        if (oldStaffTimer.FkEventType == null)
        {
            var eventType = PopulateEventType(oldStaffTimer);
            // Adds the reason and comment text to the fixed alias of the new event type.
            eventType.Alias += " " + option;

            string newEventTypeId = "";
            string newEventId = "";

            if (schemaManager.CreateEventType(eventType, IxbeDex.CurrentUser.CompanyId, ref newEventTypeId))
            {
                string schemaId2 = "";

                // The entry's own schema is used first; otherwise the schemaId posted by the
                // client is used.
                if (oldStaffTimer.tblSchema != null)
                    schemaId2 = oldStaffTimer.tblSchema.pkId;
                else schemaId2 = schemaId;

                var evt2 = PopulateEvent(oldStaffTimer, schemaId2, newEventTypeId, userid);
                if (!schemaManager.CreateEvent(evt2, ref newEventId))
                {
                    return"Instämpling kunder inte slutföras. Pass skapades ej. Prova igen eller kontakta schemaläggare.";
                }
                else if (!staffTimerManager.UpdateEventFK(newEventId, oldStaffTimer.pkId))
                   return "Stämpling kunde inte knytas till pass. Prova igen eller kontakta schemaläggare";

                
            }
            else
                return "Stämpling kunde inte knytas till pass. Prova igen eller kontakta schemaläggare";
        }

        // Final close with the LogOut trigger, the acting user and the reason. On success, the
        // session is cleared and the user signed out if asked, and "ok" is returned.
        if (staffTimerManager.Update(oldStaffTimer, (int)StaffTimerUpdateEnum.LogOut, ((tblUsers)IxbeDex.CurrentUser.User).pkId, reason))
        {
            if (logout)
            {
                CurrentState.ClearState();
                userManager.SignOutUser();
            }

            GlobalFunctions.SetSuccessMessage("Du är nu utstämplad");
            return "ok";
        }
        else
        {
            GlobalFunctions.SetErrorMessage("Utstämplingen misslyckades");
            return "Utstämplingen misslyckades";
        }
    }
    /// <summary>
    /// Creates a new open entry with the chosen event, schema, reason and comment. Reason 9
    /// (EditForgotToSignInOrOut) creates it already closed, with desired in and out times taken
    /// from the posted clock times.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string LoginStaffTimerEventExtended(string userid, string timeDesired, string coment, int reason, bool logout, string eventId, string schemaId, string dateLogout, string forgotToLogInDesired, string forgotToLogOutDesired)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../");

        var userManager = new UserManger();
        var user = userManager.RetriveUser(userid, true);
        if (user == null) return "Ingen användare kunde hittas";
        var companyManager = CompanyManager.Instance;
        var companyStaffTimerInfo = companyManager.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);
        var staffTimerManager = StaffTimer.Manager.Instance;
        var schemaManager = SchemaManager.Instance;
        if (companyStaffTimerInfo != null)
            if (companyStaffTimerInfo.staffTimerTimeOffset.HasValue)
            {
                
                int deviation = companyStaffTimerInfo.staffTimerTimeOffset.Value;

            }
        var option = "";

        var reasonObj = staffTimerManager.LoginLogoutReasons().FirstOrDefault(x => x.pkId == reason);

        if (reasonObj != null) option = reasonObj.Name + " | " + coment;
        else option = coment;

        var newItem = new tblStaffTime();
        newItem.Name = user.FullName;
        newItem.PersonalNumbers = user.PersonalNumber;
        newItem.tblCompany = new tblCompany { pkId = user.FkCompanyId };

        DateTime tempTimeDesired;

        // "--:--" means no time was picked. A valid date and time becomes DateInDesired, and
        // certain reasons may replace it below.
        if (timeDesired != "--:--" && !string.IsNullOrEmpty(dateLogout) && DateTime.TryParse(dateLogout + " " + timeDesired, out tempTimeDesired))
            newItem.DateInDesired = tempTimeDesired;

        newItem.ComentIn = option;

        // "", "undefined" and "-1" are the values the client sends when no event is chosen.
        if (eventId != "" && eventId != "undefined" && eventId != "-1")
        {
            var evt = schemaManager.RetriveEvent(eventId);

            if (evt != null)
                newItem.tblEvent = new tblEvent { pkId = eventId };

            // The event's own schema replaces the schemaId posted by the client.
            if (!string.IsNullOrEmpty(evt.FkSchemaId))
                schemaId = evt.FkSchemaId;

            // True only for reasons 4 and 5. For example, reason 5 (LoggedInEarlier) sets the
            // desired in time to the event's work start, while 3 and 6 leave it unchanged.
            if (reason > (int)StaffTimerReasonsEnum.LateLogIn &&
                (reason != (int)StaffTimerReasonsEnum.ForgottenSignOutYesterday &&
                 (reason < (int)StaffTimerReasonsEnum.CarryOnForgottenLogIn))) 
                newItem.DateInDesired = evt.WorkStartDateTime;
            // Builds the desired times from the event's start and end dates plus the posted clock
            // times. A time that cannot be parsed leaves that value unchanged.
            if (reason == (int)StaffTimerReasonsEnum.EditForgotToSignInOrOut)
            {
                DateTime timeForgotToLogInDesired;
                if (DateTime.TryParse(evt.WorkStartDateTime.ToShortDateString() + " " + forgotToLogInDesired,
                    out timeForgotToLogInDesired))
                    newItem.DateInDesired = timeForgotToLogInDesired;
                DateTime timeForgotToLogOutDesired;
                if (DateTime.TryParse(evt.WorkEndDateTime.ToShortDateString() + " " + forgotToLogOutDesired, out timeForgotToLogOutDesired))
                    newItem.DateOutDesired = timeForgotToLogOutDesired;
            }

        }

        if (schemaId != "" && schemaId != "-1" && schemaId != "undefined")
            newItem.tblSchema = new tblSchema { pkId = schemaId };

        newItem.DateIn = DateTime.Now;

        // Trims the stamp to whole minutes, the same way as on clock-out.
        newItem.DateIn = newItem.DateIn.Value.AddSeconds(-newItem.DateIn.Value.Second);
        newItem.DateIn = newItem.DateIn.Value.AddMilliseconds(-newItem.DateIn.Value.Millisecond);

        // Setting DateOut equal to DateIn means the entry is created closed instead of open.
        if (reason == (int)StaffTimerReasonsEnum.EditForgotToSignInOrOut)
            newItem.DateOut = newItem.DateIn;
        
        newItem.tblUsers = new tblUsers { pkId = userid };

        // Creates the entry with the LogIn trigger, together with the reason, the event id and the
        // acting user.
        var response = staffTimerManager.Create(newItem, (int)StaffTimerCreateEnum.LogIn, reason, eventId, ((tblUsers)IxbeDex.CurrentUser.User).pkId);

        if (response)
        {
            if (logout)
            {
                CurrentState.ClearState();
                userManager.SignOutUser();
            }

            GlobalFunctions.SetSuccessMessage("Du är nu instämplad");
            return "ok";
        }
        else
        {
            GlobalFunctions.SetErrorMessage("Inloggningen misslyckades");
            return "Inloggningen misslyckades";
        }
    }

    /// <summary>
    /// Returns the schema id stored in the staff timer cookie.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string ReturnSchemaId()
    {
        var globalfunctions = new GlobalFunctions();
        var schemaId = globalfunctions.GetSpecificValueFromStaffTimerCookie("schemaId");

        return schemaId;
    }

    #endregion

    #region AddBreak
    /// <summary>
    /// Passes the call to the staff timer manager and returns its result as text.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string AddBreakWhileLoggedIn(string staffTimeId, string userId)
    {
        return StaffTimer.Manager.Instance.AddBreakWhileLoggedIn(staffTimeId, userId).ToString();

    }
    #endregion
}
