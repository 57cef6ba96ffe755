/*
 * Lets the signed-in user clock in or out of a work event and prepares what the page shows for
 * that choice. Page_Load asks the staff timer manager whether the user has an open staff time
 * record. If there is one, the logout settings are loaded; if not, the login settings choose which
 * events, schemas and reasons to offer. The station repeater is filled in both cases. The public
 * helpers return HTML fragments or attributes, and several of them set fields (SchemaId,
 * EventPreSelected and the one-shot flags) that later calls read, so their results depend on the
 * order in which they are called. Event, schema and settings lists are fetched lazily and cached
 * for the life of the page instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_cardreader_InfoRequired : System.Web.UI.Page
{
    /// <summary>
    /// DataBind runs in PreRender, after Page_Load has assigned the repeater data sources, so
    /// binding sees them.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        DataBind();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Nothing is loaded without a user, and the repeaters keep no data source.
        if (IxbeDex.CurrentUser.User != null)
        {
            // A non-null record means the user is already clocked in, so the page switches to
            // logout mode.
            StaffTimerItem = _staffTimerManager.IsUserLoggedIn(IxbeDex.CurrentUser.User.pkId);
            if (StaffTimerItem != null)
                LoadSettingsForLogOut(StaffTimerItem);
            else
                LoadSettingsForLogIn(StaffTimerItem);
            repStation.DataSource = LoadStationList();
        }
    }

    #region Helper Methods
    /// <summary>
    /// Option values carry only the day of month ("dd"), while the text and the hidden input carry
    /// the full date. When logged in, the clock-in day is selected, and the next day is added if
    /// clock-in was before today. For example, clocking in yesterday evening offers yesterday
    /// (selected) and today. When logged out, LoggedInDate is now, so yesterday and today
    /// (selected) are offered.
    /// </summary>
    public string GetDateDropDown()
    {
        string returnString = "";
        returnString += "<select id=\"datepicker_staff_date2\" onselect=\"updateDate()\" class=\"tb L\" style=\"height:38px;line-height:32px;\">";
        if (BoolLoggedIn)
        {
            returnString += "<option selected value=\"" + LoggedInDate.ToString("dd") + "\">" + LoggedInDate.ToString("yyyy-MM-dd") + "</option>";
            if (LoggedInDate.Date < DateTime.Now.Date)
                returnString += "<option value=\"" + LoggedInDate.AddDays(1).ToString("dd") + "\">" + LoggedInDate.AddDays(1).ToString("yyyy-MM-dd") + "</option>";
        }
        else
        {
            returnString += "<option value=\"" + LoggedInDate.AddDays(-1).ToString("dd") + "\">" + LoggedInDate.AddDays(-1).ToString("yyyy-MM-dd") + "</option>";
            returnString += "<option selected value=\"" + LoggedInDate.ToString("dd") + "\">" + LoggedInDate.ToString("yyyy-MM-dd") + "</option>";
        }
        returnString += "</select>";
        returnString += "<input id=\"datepicker_staff\" class=\"datepicker\" value=\"" + LoggedInDate.ToString("yyyy-MM-dd") + "\" type=\"hidden\">";

        return returnString;
    }
    /// <summary>
    /// Only date parts are compared, so any time on the same calendar day counts. Returns the
    /// Swedish word for today, tomorrow or yesterday; anything else falls back to the ISO date.
    /// </summary>
    public string GetYesterdayTomorrow(DateTime eventDate)
    {
        DateTime now = DateTime.Now;
        DateTime today = now.Date;
        if (eventDate.Date == today)
            return "Idag"; 
        if (eventDate.Date == today.AddDays(1))
            return "Imorgon";
        if (eventDate.Date == today.AddDays(-1))
            return "Igår";
             
        return eventDate.Date.ToString("yyyy-MM-dd");   
    }
  
    /// <summary>
    /// BoolLoggedIn is set by LoadSettingsForLogOut, so the choice follows the mode Page_Load
    /// picked; the result is either a checked attribute or an empty string.
    /// </summary>
    public string GuessReason(int pkId)
    {
        return BoolLoggedIn ? GuessReasonForLogOut(pkId) : GuessReasonForLogIn(pkId);
    }

    /// <summary>
    /// Meant to be called once per reason row. The first row that matches a rule is checked, and
    /// _reasonForLogOutSet makes every later call return empty, so at most one reason is
    /// preselected. With no event type on the open record, the first row asked about is checked
    /// whatever its id.
    /// </summary>
    public string GuessReasonForLogOut(int pkId)
    {
        if (_reasonForLogOutSet) return "";
        string preSelected = "checked='checked'";
        if (String.IsNullOrEmpty(StaffTimerItem.FkEventType))
        {
            _reasonForLogOutSet = true;
            return preSelected;
        }
        if (CurrentStaffTimerEvent != null)
        {
            // Both ids 2 and 8 match once the shift end has passed, so whichever of them is asked
            // about first wins the preselection.
            if (CurrentStaffTimerEvent.WorkEndDateTime < DateTime.Now && pkId == 2)
            {
                _reasonForLogOutSet = true;
                return preSelected; //Arbetspasset har slutat
            }
            if (CurrentStaffTimerEvent.WorkEndDateTime < DateTime.Now && pkId == 8)
            {
                _reasonForLogOutSet = true;
                return preSelected; //Långt arbetspass
            }
        }
        else
        {
            // If no event was found for the record's event type, the first row asked about is
            // checked whatever its id.
            _reasonForLogOutSet = true;
            return preSelected; //Felklickat
        }
        return "";
    }

    /// <summary>
    /// Same one-shot rule as for logout. Without selectable events only reason 3 can be
    /// preselected; with events, only reason 5. SelectableEvents is null in the no-event login
    /// branch, which counts as having none.
    /// </summary>
    public string GuessReasonForLogIn(int pkId)
    {
        if (!_reasonForLogInSet)
        {
            string preSelected = "checked='checked'";
            if (SelectableEvents == null || !SelectableEvents.Any())
            {
                if (pkId == 3)
                {
                    _reasonForLogInSet = true;
                    return preSelected; //Felklickat
                }
            }
            else
            {
                if (pkId == 5) //Annat skäl. 
                {
                    _reasonForLogInSet = true;
                    return preSelected;
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Besides rendering a radio and label, this updates SchemaId and SchemaName. The schema name
    /// is looked up only when the event's schema differs from the one left by the previous call, so
    /// runs of events on one schema reuse it. An event starting today gets checked and sets
    /// EventPreSelected, which CheckSafePreSelect reads afterwards.
    /// </summary>
    public string GetLable(tblEvent ev)
    {
        if (SchemaId != ev.FkSchemaId)
        {
            if (ev.tblSchema == null)
                SchemaName = sm.GetSchema(ev.FkSchemaId).name;
            else
                SchemaName = ev.tblSchema.name;
        }

        SchemaId = ev.FkSchemaId;
        
        string radioCheck = "";
        if (ev.dateStart.Date == DateTime.Now.Date)
        {
            radioCheck = "checked='checked'";
            EventPreSelected = true;
        }
        // The label shows the relative day in parentheses before the event type's display text,
        // and data-schemaId carries the event's schema id.
        return string.Format("<input data-schemaId='{4}' type='radio' name='selEvent' id='{0}' value='{0}' class='bigRadioCheck' {2}  onchange='checkIfEmptyEvent(this)' /><label for='{0}' class='bigRadioLabel'>({3}) {1}</label>",
            ev.pkId, ev.tblEventType.DisplayDateLableAndName, radioCheck, GetYesterdayTomorrow(ev.dateStart), SchemaId);

       
    }
    /// <summary>
    /// Checks run in order. If only one visible schema exists, it is checked. Otherwise, the schema
    /// matching SchemaId from the last GetLable call is checked. Otherwise, the most common schema
    /// in EventList is checked if nothing was preselected yet. Failing those, the radio is disabled
    /// when an event was preselected. Example: schemas A and B, events mostly on A, no event today,
    /// SchemaId not matching either: A is checked and B gets nothing.
    /// </summary>
    public string CheckSafePreSelect(string schemaId)
    {
        string retVal = "";

        if (CheckSchemaList().Count() == 1)
        {
            _schemaPreSelected = true;
            retVal = "checked='checked'";
        }
        else if (schemaId == SchemaId)
        {
            _schemaPreSelected = true;
            retVal = "checked='checked'";
        }
        else if (schemaId == GuessMostCommonSchemaFromEventList() && !_schemaPreSelected && !EventPreSelected)
            retVal = "checked='checked'";
        else if (EventPreSelected)
            retVal = "disabled='disabled'";
        return retVal;
    }

    /// <summary>
    /// LoggedInDate is still set so the date dropdown can render alongside the error message.
    /// </summary>
    private void SetLoginAsImpossible()
    {
        UserMessage = "<div class=\"ui-state-error\" style=\"padding:5px;\">Systemet kan inte hitta något pass du kan stämpla in på idag eller inom 8 timmar från och med nu.</div>";
        LoggedInDate = DateTime.Now;
        divCommentField.Visible = false;
        phSchemas.Visible = false;
        phSelReason.Visible = false;
    }
    #endregion
    #region Button Methods
    /// <summary>
    /// DateIn must have a value here. Only logout reasons with ids 2, 6, 8, 11 and 13 are offered.
    /// The schema choice appears only when the open record has neither an event type nor a schema.
    /// </summary>
    private void LoadSettingsForLogOut(tblStaffTime staffTimerItem)
    {
        BoolLoggedIn = true;
        LoggedInDate = staffTimerItem.DateIn.Value;
        LogInOrOutIndicator = "Stämpla ut";
        SelectedEventId = staffTimerItem.FkEventType;
        CurrentStaffTimerEvent = sm.RetriveEventWithEventType(SelectedEventId);
        repReason.DataSource = _staffTimerManager.LoginLogoutReasons().Where(x => x.IsLogin == false && (x.pkId == 2 || x.pkId == 6 || x.pkId == 8 || x.pkId == 11 || x.pkId == 13));
        //2 = Arbetspasset har slutat
        //6 = Fel Pass
        //8 = Långt arbetspass
        if (staffTimerItem.FkEventType == null && staffTimerItem.tblSchema == null)
            phSchemas.Visible = true;
    }

    /// <summary>
    /// Builds two candidate lists: nearby unclaimed events and currently scheduled unclaimed
    /// events. It exits early when both are empty and the company settings are missing or do not
    /// allow creating events.
    /// </summary>
    private void LoadSettingsForLogIn(tblStaffTime staffTimerItem)
    {
        var events = GetEventsWithoutStaffTimers();
        var scheduledEvents = GetCurrentSchedueledEventsWithoutStaffTimers();

        if (!events.Any() && !scheduledEvents.Any())
        {
            if (StaffTimerSettings == null || !StaffTimerSettings.allowStaffTimerCreateEvents)
            {
                SetLoginAsImpossible();
                return;
            }
        }

        if (StaffTimerSettings != null)
        {
            if (!StaffTimerSettings.allowStaffTimerCreateEvents)
                selNonScheduelledEvent.Visible = false;
        }
        LoggedInDate = DateTime.Now;
        // Both lists can only be empty here if creating events is allowed, so only the schema
        // choice and reasons 10 and 3 remain.
        if (scheduledEvents.Count < 1 && events.Count < 1)
        {
            phSchemas.Visible = true; //Show scheschemas for new events.
            UserMessage = "Du kan inte stämpla in utan att ange en anledning eftersom du inte är schemalagd att börja arbeta just nu.<br><br><div class=\"ui-state-error\" style=\"padding:5px;\">Om du stämplat ut av misstag eller valt fel tid för sen/tidig in/utloggning - Justera via <a href=\"Personalliggare.aspx\"><b>Mina Tider</b></a> i personalliggaren istället för att stämpla in igen.</div>";
            LoginLogoutReasons = _staffTimerManager.LoginLogoutReasons().Where(x => x.IsLogin && ((x.pkId == 10) || (x.pkId == 3))); //10 = ätit lunch. 3= felklickat
        }
        else if (scheduledEvents.Count == 1) //User is scheduled to start work at this time.
        {
            // Exactly one scheduled event counts as a late start, and that event becomes the only
            // selectable one.
            phEvents.Visible = true; //Show events to user.
            phSchemas.Visible = true; //Show missed schemas for new events.
            UserMessage = "Du kan inte stämpla in utan att ange en anledning till din sena inloggning eftersom du är schemalagd att redan ha börjat arbeta.";
            LoginLogoutReasons = _staffTimerManager.LoginLogoutReasons().Where(x => x.IsLogin && (x.pkId == 1 || x.pkId == 5 || x.pkId == 10)); //Ta ett kort uppehåll, Blev väl sen??, Ätit lunch
            SelectableEvents = scheduledEvents;
        }
        else if (scheduledEvents.Count > 1 || (scheduledEvents.Count < 1 && events.Count > 0))
        {
            // Covers several scheduled events, or none scheduled but nearby events found. In both
            // cases the nearby event list is offered, not the scheduled one.
            UserMessage = "Du kan inte stämpla in utan att ange en anledning eftersom inget pass har en starttid som passar in med vad klockan är just nu.";
            phEvents.Visible = true;//Show events to user.
            phSchemas.Visible = true; //Show missed schemas for new events.
            SelectableEvents = events;
            LoginLogoutReasons = _staffTimerManager.LoginLogoutReasons().Where(x => x.IsLogin && (x.pkId == 10 || x.pkId == 5 || x.pkId == 3)); //10 = ätit lunch. 5= blev väl sen? 3= felklickat
        }

        // The three branches cover every combination of counts, so the reason source is always set
        // here; SelectableEvents stays null only in the first branch.
        repReason.DataSource = LoginLogoutReasons;
        repEvents.DataSource = SelectableEvents;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Date shown and selected in the date dropdown: clock-in date when logged in, otherwise now.
    /// </summary>
    public DateTime LoggedInDate;
    public bool BoolLoggedIn;
    public tblStaffTime StaffTimerItem;
    public tblEvent CurrentStaffTimerEvent;
    /// <summary>
    /// One-shot flags that stop more than one row from being preselected during a single render.
    /// </summary>
    private bool _reasonForLogOutSet;
    private bool _reasonForLogInSet;
    public bool EventPreSelected;
    private bool _schemaPreSelected;

    public IEnumerable<tblStaffTimeLoginOutReason> LoginLogoutReasons
    {
        get
        {
            return _loginLogoutReasons;
        }
        set 
        {
            // ToList runs the deferred Where over the reasons once, at assignment.
            _loginLogoutReasons = value.ToList();
        }
    }

    public List<tblEvent> SelectableEvents
    {
        get { return _selectableEvents; }
        set { _selectableEvents = value; }
    }
    private Ixnerix.BusinessLogic.SchemaManager sm = Ixnerix.BusinessLogic.SchemaManager.Instance;
    private readonly Ixnerix.BusinessLogic.StaffTimer.Manager _staffTimerManager = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance;
    /// <summary>
    /// Schema of the last event rendered by GetLable, compared as a string in CheckSafePreSelect.
    /// </summary>
    public string SchemaId = "";
    public string SchemaName = "";
    public string SelectedEventId = "";
    /// <summary>
    /// Most frequent FkSchemaId in EventList, computed once and cached. An empty string stands for
    /// no events or an empty key. Groups keep first-seen order and the descending sort is stable,
    /// so on a tie the schema that appears first in the list wins.
    /// </summary>
    public string GuessMostCommonSchemaFromEventList()
    {
        if (_mostCommonSchemaId == null)
        {
            string guess = EventList.GroupBy(q => (q.FkSchemaId)).OrderByDescending(gp => gp.Count()).Select(g => g.Key).FirstOrDefault();

            if (String.IsNullOrEmpty(guess))
                _mostCommonSchemaId = "";
            else
                _mostCommonSchemaId = guess;
        }
        return _mostCommonSchemaId;
    }
    private List<tblStaffTimeLoginOutReason> _loginLogoutReasons;
    private List<tblEvent> _selectableEvents;
    private string _mostCommonSchemaId;
    /// <summary>
    /// Starts from EventList and keeps events whose start date is yesterday, today or tomorrow and
    /// whose classification is 0. It then keeps only work windows overlapping two hours ago to four
    /// hours ahead. Example at 15:00: a 06–14 shift stays (ends after 13:00), while a shift
    /// starting at 20:00 is dropped (not before 19:00).
    /// </summary>
    List<tblEvent> GetEventsWithoutStaffTimers()
    {
        IEnumerable<tblEvent> events = EventList.Where(e => e.dateStart.Date > DateTime.Today.AddDays(-2) && e.dateStart.Date < DateTime.Today.AddDays(2));
        events = events.Where(x => x.tblEventType.tblEventTypeClassification.pkId == 0).OrderBy(ev => ev.dateStart);
        // ToList fixes the sequence, so the loop below can remove from retVal while iterating
        // events.
        events = (events.Where(e => e.WorkEndDateTime > DateTime.Now.AddHours(-2) && e.WorkStartDateTime < DateTime.Now.AddHours(4))).ToList();
        List<tblEvent> retVal = new List<tblEvent>();
        retVal.AddRange(events);

        foreach (tblEvent ev in events)
        {
            // Any event that already has a staff time record is treated as taken and removed.
            tblStaffTime st = _staffTimerManager.GetFromEventId(ev.pkId);
            if (st != null)
                retVal.Remove(ev);
        }
        return retVal;
    }
    List<tblEvent> GetCurrentSchedueledEventsWithoutStaffTimers()
    {
        // Same removal of already-claimed events, applied to the user's currently scheduled events
        // for the current company.
        List<tblEvent> events = sm.GetEventsCurrentScheduledEvent(IxbeDex.CurrentUser.User.pkId, IxbeDex.CurrentCompany.GetCompany());
        List<tblEvent> retVal = new List<tblEvent>();
        retVal.AddRange(events);

        foreach (tblEvent ev in events)
        {
            tblStaffTime st = _staffTimerManager.GetFromEventId(ev.pkId);
            if (st != null)
                retVal.Remove(ev);
        }
        return retVal;
    }

    #endregion


    /// <summary>
    /// Default message kept in logout mode; the login branches and SetLoginAsImpossible overwrite
    /// it.
    /// </summary>
    public string UserMessage = "Du kan inte stämpla in/ut utan att ange en anledning eftersom du inte är schemalagd att börja/sluta just nu.";
    public string LogInOrOutIndicator = "Stämpla in";
    /// <summary>
    /// Returns stations that host at least one enabled, public schema visible to the user, in the
    /// order the station list comes back.
    /// </summary>
    private List<tblStation> LoadStationList()
    {
        var schemas = CheckSchemaList().Where(x => x.IsEnabled && x.IsPublic).OrderBy(y=>y.name).ToList();
        var allStations = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        return allStations.Where(st => schemas.Any(s => s.FkStationId == st.pkId)).ToList();
    }

    public List<tblEvent> EventList
    {
        get
        {
            if (_eventList == null)
            {

                // Window runs from seven days back to two days ahead, which
                // GetEventsWithoutStaffTimers narrows further.
                _eventList = sm.GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-7), DateTime.Today.AddDays(2), IxbeDex.CurrentUser.User.pkId);
                // A null result becomes an empty list, so LINQ callers need no null check.
                if (_eventList == null) _eventList = new List<tblEvent>();

            }
            return _eventList;
        }
        set { _eventList = value; }
    }

    /// <summary>
    /// Cached on first read; it can stay null, which the login logic treats like creating events
    /// being disallowed.
    /// </summary>
    public tblCompanyStaffTimerInfo StaffTimerSettings
    {
        get
        {
            if (_staffTimerSettings == null)
                _staffTimerSettings = CompanyManager.Instance.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);
            return _staffTimerSettings;
        }
        set { _staffTimerSettings = value; }
    }

    /// <summary>
    /// Defaults to "1" on first read; the schema lists filter on this value through FkSchemaType.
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
            else
                return _schemaType;
        }
        set { _schemaType = value; }
    }

    /// <summary>
    /// Schemas of one station taken from the user's visible list, enabled ones first and then by
    /// name; the result is also kept in _currentSchemaList.
    /// </summary>
    public List<tblSchema> GetSchema(string stationIds)
    {
        _currentSchemaList = CheckSchemaList().Where(s => s.FkStationId == stationIds).OrderBy(s => s.name).ToList();

        if (_currentSchemaList != null)
            _currentSchemaList = (_currentSchemaList.OrderBy(x => !x.IsEnabled).ThenBy(y => y.name)).ToList();

        return _currentSchemaList;
       }
    /// <summary>
    /// Built once. Users with level 500 or above, or with canViewAllSchema set, see every schema of
    /// the type. Others get their view mappings plus the schemas they own.
    /// </summary>
    private IEnumerable<tblSchema> CheckSchemaList()
    {
        if (_strippedSchemaList == null)
        {
            var schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            List<tblSchema> allSchema = schemaList.Where(e => e.FkSchemaType == SchemaType).OrderBy(s => s.name).ToList();

            //these would get a full list of schema..
            int? userLevel = IxbeDex.CurrentUser.User.UserLevel;
            if ((userLevel >= 500) || (IxbeDex.CurrentUser.User.canViewAllSchema != null && IxbeDex.CurrentUser.User.canViewAllSchema.Value))
                _strippedSchemaList = allSchema;
            else
            {
                _strippedSchemaList = new List<tblSchema>();
                //here.. this is all schemaviews that the user might have.. 
                if (IxbeDex.CurrentUser.User.UserSchemaViewMapping != null && IxbeDex.CurrentUser.User.UserSchemaViewMapping.Count > 0)
                {
                    foreach (var svm in IxbeDex.CurrentUser.User.UserSchemaViewMapping)
                    {
                        var getSchema = allSchema.FirstOrDefault(e => e.pkId == svm.FkSchemaId);
                        if (getSchema != null)
                            _strippedSchemaList.Add(getSchema);
                    }
                }
                //this are all schemas that the user is owner of..
                foreach (var schema in allSchema)
                {
                    // A schema that is both mapped and owned is added twice here; the Distinct on
                    // return drops such duplicates using tblSchema's equality.
                    if (IxbeDex.CurrentUser.IsOwnerSchema(schema.pkId))
                        _strippedSchemaList.Add(schema);
                }
            }
            if (_strippedSchemaList == null) _strippedSchemaList = new List<tblSchema>();
        }
        // Each call returns a new list, so callers can't alter the cache.
        return _strippedSchemaList.ToList().Distinct().ToList();
    }
    /// <summary>
    /// Same type filter as CheckSchemaList, but without the user's view rights; cached separately.
    /// </summary>
    public List<tblSchema> FullSchemaList
    {
        get
        {
            if (_fullSchemaList == null)
            {
                var schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
                _fullSchemaList = schemaList.Where(e => e.FkSchemaType == SchemaType).OrderBy(s => s.name).ToList();
               
            }
            return _fullSchemaList;
        }
    }
    private tblCompanyStaffTimerInfo _staffTimerSettings;
    private string _schemaType;
    private List<tblSchema> _currentSchemaList;
    private List<tblSchema> _strippedSchemaList;
    private List<tblSchema> _fullSchemaList;
    #region controls
    protected global::System.Web.UI.WebControls.Repeater repReason;
    protected global::System.Web.UI.WebControls.PlaceHolder phSelReason;
    protected global::System.Web.UI.WebControls.PlaceHolder selNonScheduelledEvent;
    protected global::System.Web.UI.WebControls.Repeater repEvents;
    protected global::System.Web.UI.WebControls.PlaceHolder phEvents;
    protected global::System.Web.UI.WebControls.Repeater repStation;
    protected global::System.Web.UI.WebControls.PlaceHolder phSchemas;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCommentField;
    private List<tblEvent> _eventList;
    #endregion
}
