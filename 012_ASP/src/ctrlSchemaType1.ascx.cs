/*
 * Renders one week of a staff schedule as a grid of user rows and day cells, and handles the
 * commands posted back from that grid. Page_Load loads event types, sets the week start and, on a
 * first request, calls RenderEvents. RenderEvents asks the host for events through LoadEvents,
 * works out which users and rows to show, and binds the repeaters. Binding-time helpers share
 * cursor fields (renderUserId, RowCount, currentDate, innerEventsList, currentEventIndex,
 * currentEvent), so SetRenderUserId must run before InnerEvents or JobRequestList, and
 * GetEventFromUserIdAndDate must run before the event and menu helpers. RaisePostBackEvent parses
 * "command:argument" strings and either raises events for the host or writes through the schema
 * manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Collections.Specialized;
using System.Text;
using Ixnerix.Common;
using BL = Ixnerix.BusinessLogic;
using DAL = Ixnerix.DataAccessLayer;

/// <summary>
/// Grundschemat som visas på anställdas sidor.
/// </summary>
public partial class ctrl_schema_ctrlSchemaType1 : System.Web.UI.UserControl, IPostBackEventHandler
{

    #region Controls

    /// <summary>
    /// Carry the row, event, user, swap event and date that a client action targets; postback
    /// handlers read their Value and fall back to defaults (row 0) when it does not parse.
    /// </summary>
    protected HiddenField hbCurrentRow;
    protected HiddenField hbCurrentEventId;
    protected HiddenField hbCurrentUserId;
    protected HiddenField hbCurrentEventSwapId;
    protected HiddenField hbCurrentUserDate;

    /// <summary>
    /// Context-menu items; the properties below set the visibility of the edit, move and two
    /// absence items.
    /// </summary>
    protected HtmlGenericControl liRequestAbsence;
    protected HtmlGenericControl liRequestSwapByUser;
    protected HtmlGenericControl liRequestSwapByUserTarget;
    protected HtmlGenericControl liInfoEditAvaliability;
    protected HtmlGenericControl liAddIsAvaliableFull;
    protected HtmlGenericControl liAddIsNotAvaliableFull;
    protected HtmlGenericControl liAddHolidayRequestFull;
    protected HtmlGenericControl liAddIsAvaliable;
    protected HtmlGenericControl liAddIsNotAvaliable;
    protected HtmlGenericControl liAddHolidayRequest;
    protected HtmlGenericControl liInfoEditEvent;
    protected HtmlGenericControl liMoveEvent;
    protected HtmlGenericControl liAbsenseEvent1;
    protected HtmlGenericControl liAbsenseEvent2;
    protected HtmlGenericControl liTimeOff;
    protected HtmlGenericControl liConfirmHolidayRequest;
    protected Repeater repEventType;
    protected PlaceHolder phSwapImg;
    protected PlaceHolder phSwapImgAll;
    protected PlaceHolder phInfoUser;
    protected PlaceHolder phEditUser;
    protected PlaceHolder phRemoveUser;
    protected PlaceHolder phRemoveUserAll;
    protected HtmlGenericControl divAddUser;
    protected HtmlGenericControl divJobRequest;
    protected HtmlGenericControl divPrint;
    protected HtmlGenericControl divShowComments;
    protected HtmlGenericControl divShowAvailable;
    protected HtmlGenericControl divHideAvailable;
    protected HtmlGenericControl divShowAckTimes;
    protected HtmlGenericControl divHideAckTimes;
    protected HtmlGenericControl divStaffNeeds;
    protected DropDownList ddlUserSortOrder;
    protected HtmlGenericControl divSortUsers;
    protected PlaceHolder phInformAboutUserWish;
    protected PlaceHolder phStaffNeedsInfo;
    protected Repeater repSchemaRequests;
    protected Repeater repSchemaUsers;
    protected Panel pnlEmptySchema;
    protected Repeater repSchemaWork;
    protected ctrl_schema_ctrlSchemaRulesDispaly ctrlSchemaRulesDispaly1;
    protected Panel pnlCost;
    protected Panel pnlAvaliabilityInfo;
    protected PlaceHolder pnlRollingExtraWeek;
    protected Panel pnlSchema;

    #endregion

    /// <summary>
    /// Shared schema manager instance used for every event, event type, owner and holiday read and
    /// write in this control.
    /// </summary>
    private BL.SchemaManager sm = BL.SchemaManager.Instance;
    /// <summary>
    /// User id of the grid row being bound; SetRenderUserId compares against it to count repeated
    /// rows, and most per-cell helpers filter eventList by it.
    /// </summary>
    public string renderUserId = "";

    /// <summary>
    /// Inline CSS for the staff-needs row group: OnInit shows it when the showStaffNeeds cookie
    /// exists, and Page_Load and AddStaffNeedsSchema hide it again when needs are disabled, absent
    /// or fully met.
    /// </summary>
    public string ShowStaffNeeds = "display:none";

    /// <summary>
    /// Events for the displayed week, filled by the LoadEvents handler through a ref parameter;
    /// AddStaffNeedsSchema appends unfilled staff-needs events so they render in the grid.
    /// </summary>
    public List<DAL.tblEvent> eventList = new List<DAL.tblEvent>();

    /// <summary>
    /// Lower-cased request file name without extension, set in OnInit and compared with
    /// "veckoschema" to switch week-schema behaviour.
    /// </summary>
    public string rawUrl;
    public string dispContextMoveBoking = "none";
    /// <summary>
    /// Week number that IsCurrentWeek compares against; while it is null no week counts as current.
    /// </summary>
    public int? CurrentWeek = null;
    /// <summary>
    /// Comma-joined ids of the current row's events, rebuilt by GetRowEventIds and tested by
    /// SetRowEventIds.
    /// </summary>
    public string RowEventIds = "";
    public string ContextMenuX = "";
    /// <summary>
    /// Zero-based index of the row within the current user; a user listed twice in the selection
    /// gets rows 0 and 1, and events are matched to rows by their row field.
    /// </summary>
    public int RowCount;
    /// <summary>
    /// Event under the cell cursor, set by GetEventFromUserIdAndDate and null once the cell's
    /// events are used up; the image, description and menu helpers all read it.
    /// </summary>
    public DAL.tblEvent currentEvent;
    public DAL.tblEventType currentEventType;
    public List<DAL.tblEvent> _allEventsThisYear;
    private List<DAL.tblEvent> jobRequestInnerEventsList;
    /// <summary>
    /// Day cursor set by InnerEvents and JobRequestList from the bound date string; GetDayOfWeek
    /// and the context menu read it.
    /// </summary>
    private DayOfWeek currentDayOfWeek;
    private DateTime currentDate;
    /// <summary>
    /// Position in innerEventsList of the next event to hand out; reset to 0 for each new cell and
    /// advanced by each GetEventFromUserIdAndDate call.
    /// </summary>
    private int currentEventIndex;
    private List<DAL.tblEvent> innerEventsList;
    /// <summary>
    /// Ownership results cached for the control's lifetime; the first IsOwnerSchema or
    /// IsOwnerEconomy call fills them.
    /// </summary>
    private bool? _IsOwnerSchema = null;
    private bool? _IsOwnerEconomy = null;
    /// <summary>
    /// Sort order read once from the UserSortOrder cookie by GetSortUserIndex.
    /// </summary>
    private int? getSortUserIndex = null;

    /// <summary>
    /// Numeric values arrive as the argument of the bookEventForUser command and are cast directly,
    /// so 0 moves the event and any other number clones it.
    /// </summary>
    public enum BookType
    {
        JobbRequest = 0,
        StaffNeeds = 1
    }

    /// <summary>
    /// DefaultSchema (-1) takes neither menu branch in GetContextMenu and keeps the empty menu id
    /// unless a later rule sets one.
    /// </summary>
    public enum ContextMenuType
    {
        DefaultSchema = -1,
        JobRequest = 0,
        StaffNeeds = 1
    }

    #region Properties

    public DateTime StartDate { get; set; }
    public string SelectedWeek { get; set; }
    List<DAL.tblEvent> avalibleEventList;
    /// <summary>
    /// Lazily loads wish-schema events from the day before StartDate to seven days after it. Owners
    /// get every event of the company and other users only their own. The filter drops TIME_OFF and
    /// GHOST_EVENT classifications: a TIME_OFF event yields false at once, and any other event
    /// passes only if it is not a ghost event. The list stays empty when DisplayAvaliableSchema is
    /// false, and reading that property also toggles the show and hide buttons.
    /// </summary>
    public List<DAL.tblEvent> AvalibleEventList
    {
        get
        {
            if (avalibleEventList == null)
            {
                avalibleEventList = new List<DAL.tblEvent>();
                if (this.DisplayAvaliableSchema)
                    if (IsOwnerSchema())
                        avalibleEventList.AddRange(sm.GetEventFromDateIdOnlyAvaliableEvents(StartDate.AddDays(-1), StartDate.AddDays(7), IxbeDex.CurrentCompany.GetCompanyItem()).Where(ec => ec.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF ? false : ec.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.GHOST_EVENT));
                    else
                        avalibleEventList.AddRange(sm.GetEventFromDateIdAndUserIdOnlyAvaliableEvents(StartDate.AddDays(-1), StartDate.AddDays(7), IxbeDex.CurrentUser.User.pkId).Where(ec => ec.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF ? false : ec.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.GHOST_EVENT));
            }
            return avalibleEventList;
        }
    }

    #endregion

    #region Delegates and events

    /// <summary>
    /// Retrives user full name.
    /// </summary>
    /// <param name="userId">Represent user id.</param>
    /// <param name="nameToUse">Name to use for this user.</param>
    public delegate void UserGetNameHandler(string userId, int row, ref string nameToUse);
    /// <summary>
    /// Raised by GetUserName with the row index; a handler may overwrite nameToUse through ref, and
    /// without a handler the bound name is shown unchanged.
    /// </summary>
    public event UserGetNameHandler UserGetName;

    /// <summary>
    /// Moves the user row down or up in schema.
    /// </summary>
    /// <param name="userId">User Id</param>
    /// <param name="moveUp">True if user is moved up, false if moved down.</param>
    public delegate void MoveUserHandler(string userId, bool moveUp);
    /// <summary>
    /// Raised for the moveUserUp and moveUserDown commands, which re-render afterwards so the new
    /// order shows in the same response.
    /// </summary>
    public event MoveUserHandler MoveUser;

    /// <summary>
    /// Raised by RemoveUserEvents after it parses the "flag|userId|ids|index" argument.
    /// </summary>
    public delegate void RemoveUserHandler(List<string> eventId, string userId, bool removeUpcomingEvents, int index);
    public event RemoveUserHandler RemoveUser;

    /// <summary>
    /// Change user Id in event/s.
    /// </summary>
    /// <param name="eventId">Event Id.</param>
    /// <param name="uderId">User Id.</param>
    public delegate void SwapUserHandler(List<string> eventId, string newUserId, bool removeOld, bool swapUpcomingEvents);
    /// <summary>
    /// Only SwapUserAllUpcomingEvents passes swapUpcomingEvents as true; the copyUser and swapUser
    /// commands pass false and differ in removeOld.
    /// </summary>
    public event SwapUserHandler SwapUser;

    /// <summary>
    /// Raised by AddRollByOneUser before a user who is not yet selected gets rows, so the host can
    /// drop its cached event ids.
    /// </summary>
    public delegate void ClearEventListHandler();
    /// <summary>
    /// Clears list of event id's to cache.
    /// </summary>
    public event ClearEventListHandler ClearEventList;

    /// <summary>
    /// Raised by the addEvent command, by CreateGenericEventTypeAndAddEvent after it creates a
    /// type, and by ManageAvaliability for classification 4 availability that is not saved on all
    /// schemas.
    /// </summary>
    public delegate void AddEventHandler(string eventTypeId, string date, string userId, int row);
    public event AddEventHandler AddEvent;

    /// <summary>
    /// Raised by ManageAvaliability when the availability covers only the clicked date.
    /// </summary>
    public delegate void AddEventToAvaliableSchemaHandler(string eventTypeId, string date, string userId, int row);
    public event AddEventToAvaliableSchemaHandler AddEventToAvaliableSchema;

    /// <summary>
    /// Shared by moveEvent (hbCurrentEventId as source), moveEvent2 (hbCurrentEventSwapId as
    /// source), BookEventByUser and JobbRequest bookings.
    /// </summary>
    public delegate void MoveEventHandler(string eventId, string date, string userId);
    public event MoveEventHandler MoveEvent;

    /// <summary>
    /// Raised when a staff-needs event is booked for a user, so the template event is copied and
    /// not moved.
    /// </summary>
    public delegate void CloneEventHandler(string eventId, string date, string userId);
    public event CloneEventHandler CloneEvent;

    public delegate void SwapEventHandler(string eventId, string swapEventId);
    public event SwapEventHandler SwapEvent;

    public delegate void RemoveEventHandler(string eventId);
    public event RemoveEventHandler RemoveEvent;

    /// <summary>
    /// RenderEvents calls this first; the host fills eventList for the week that starts at
    /// currentDate, and without a handler the list keeps its earlier contents.
    /// </summary>
    public delegate void LoadEventsHandler(ref List<DAL.tblEvent> eventList, DateTime currentDate);
    public event LoadEventsHandler LoadEvents;

    public delegate void EditEventHandler(string eventId);
    public event EditEventHandler EditEvent;

    public delegate void SendJobbRequestEventHandler(DateTime currentDate);
    public event SendJobbRequestEventHandler SendJobbRequest;

    public delegate void SendUserChangeRequestEventHandler(string eventId);
    public event SendUserChangeRequestEventHandler SendUserChangeRequest;

    public delegate void SendUserSwapEventHandler(string eventId);
    public event SendUserSwapEventHandler SendUserSwapEvent;

    public delegate void AddUsersToSchemaHandler();
    public event AddUsersToSchemaHandler AddUsersToSchema;

    #endregion

    #region Private properties

    #region Boolean def

    /// <summary>
    /// Returns false when no current week has been assigned.
    /// </summary>
    public bool IsCurrentWeek(int week)
    {
        if (CurrentWeek.HasValue)
            return (CurrentWeek.Value == week);
        else
            return false;
    }

    /// <summary>
    /// Returns an HTML marker, not a CSS class name, so the caller inserts it as markup.
    /// </summary>
    public string GetIsCurrentWeekCss(int week)
    {
        if (IsCurrentWeek(week))
            return "Aktuell vecka.<font color='red'>*</font>";
        else
            return "";
    }

    #endregion

    private BL.UserManger _UManager;
    /// <summary>
    /// Created on first use; the setter lets the host supply its own manager before any user
    /// lookups run.
    /// </summary>
    public BL.UserManger UManager
    {
        get
        {
            if (_UManager == null)
                _UManager = new BL.UserManger();
            return _UManager;
        }
        set
        {
            _UManager = value;
        }
    }

    private List<DAL.tblUsers> _userList;
    /// <summary>
    /// Loads all users of the current company once per control instance; SelectedUserList and
    /// RenderEvents both join against this list.
    /// </summary>
    public List<DAL.tblUsers> UserList
    {
        get
        {
            if (_userList == null)
                _userList = UManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            return _userList;
        }
        set
        {
            _userList = value;
        }
    }

    public bool displayUserBtnUserMove = false;


    /// <summary>
    /// Parsed from the showAckTimes command and copied to session under "_showAckTime".
    /// </summary>
    public int _showAckTime = 0;

    private bool _EnableShowAckTime = true;
    private bool _isAvaliabilityModeApplicable = true;

    /// <summary>
    /// These flags proxy the Visible property of server controls, so a read returns whatever was
    /// last set by the host, loadCurrentUserAccess or Page_Load.
    /// </summary>
    public bool DisplayRules { get { return ctrlSchemaRulesDispaly1.Visible; } set { ctrlSchemaRulesDispaly1.Visible = value; } }
    public bool DisplayPrint { get { return divPrint.Visible; } set { divPrint.Visible = value; } }
    public bool DisplayComments { get { return divShowComments.Visible; } set { divShowComments.Visible = value; } }
    public bool DisplaySortUsers { get { return divSortUsers.Visible; } set { divSortUsers.Visible = value; } }
    /// <summary>
    /// Flag to display add user button.
    /// </summary>
    public bool DisplayAddUser { get { return divAddUser.Visible; } set { divAddUser.Visible = value; } }
    /// <summary>
    /// Flag to display add job request.
    /// </summary>
    public bool DisplayJobRequest { get { return divJobRequest.Visible; } set { divJobRequest.Visible = value; } }
    /// <summary>
    /// Flag to display rule cost.
    /// </summary>
    public bool DisplayRuleCost { get { return pnlCost.Visible; } set { pnlCost.Visible = value; } }
    /// <summary>
    /// Flag to display li li info edit event.
    /// </summary>
    public bool DisplayLiInfoEditEvent { get { return liInfoEditEvent.Visible; } set { liInfoEditEvent.Visible = value; } }
    /// <summary>
    /// Flag to display li move event.
    /// </summary>
    public bool DisplayLiMoveEvent { get { return liMoveEvent.Visible; } set { liMoveEvent.Visible = value; } }
    /// <summary>
    /// Flag to display user btnUserMove.
    /// </summary>
    public bool DisplayUserBtnUserMove { get { return displayUserBtnUserMove; } set { displayUserBtnUserMove = value; } }
    /// <summary>
    /// Page_Load sets both "all" variants to false on every request, so a host value set before
    /// Load does not survive.
    /// </summary>
    public bool DisplayUserBtnUserRemove { get { return phRemoveUser.Visible; } set { phRemoveUser.Visible = value; } }
    public bool DisplayUserBtnUserRemoveAll { get { return phRemoveUserAll.Visible; } set { phRemoveUserAll.Visible = value; } }
    public bool DisplayUserBtnUserSwap { get { return phSwapImg.Visible; } set { phSwapImg.Visible = value; } }
    public bool DisplayUserBtnUserSwapAll { get { return phSwapImgAll.Visible; } set { phSwapImgAll.Visible = value; } }
    public bool DisplayUserBtnUserEdit { get { return phEditUser.Visible; } set { phEditUser.Visible = value; } }
    public bool DisplayUserBtnUserInfo { get { return phInfoUser.Visible; } set { phInfoUser.Visible = value; } }
    public bool DisplaySchemaDate { get { return displaySchemaDate; } set { displaySchemaDate = value; } }
    public bool DisplayUserWishWarning { get { return phInformAboutUserWish.Visible; } set { phInformAboutUserWish.Visible = value; } }
    public bool DisplayStaffNeedsInfo { get { return phStaffNeedsInfo.Visible; } set { phStaffNeedsInfo.Visible = value; } }
    public bool EnableShowAckTime { get { return _EnableShowAckTime; } set { _EnableShowAckTime = value; } }

    /// <summary>
    /// Write-only; one assignment shows or hides both absence menu items together.
    /// </summary>
    public bool DisplayLiAbsenseEvent
    {
        set
        {
            liAbsenseEvent1.Visible = value;
            liAbsenseEvent2.Visible = value;
        }
    }
    /// <summary>
    /// loadCurrentUserAccess reads this during OnInit, so the toolbar flags reflect it only if the
    /// host sets it before then; later it still affects ack times, the wish schema and the context
    /// menus.
    /// </summary>
    private bool _isAvaliabilityMode = false;
    public bool IsAvaliabilityMode { get { return _isAvaliabilityMode; } set { _isAvaliabilityMode = value; } }

    /// <summary>
    /// Overwritten in Page_Load from the request URL, so a value set by the host before Load is
    /// replaced.
    /// </summary>
    private bool _isStaffNeedsMode = false;
    public bool IsStaffNeedsMode { get { return _isStaffNeedsMode; } set { _isStaffNeedsMode = value; } }

    public bool displaySchemaDate = true;

    public bool IsAvaliabilityModeApplicable { get { return _isAvaliabilityModeApplicable; } set { _isAvaliabilityModeApplicable = value; } }
    string currentUserId = "";

    string _TblCalendarCSS = "tblCalendar";
    public string TblCalendarCSS { get { return _TblCalendarCSS; } set { _TblCalendarCSS = value; } }

    private bool _DisplayStaffNeeds = false;
    public bool DisplayStaffNeeds { get { return _DisplayStaffNeeds; } set { _DisplayStaffNeeds = value; } }

    private bool _DisplayRollingPerson = false;
    public bool DisplayRollingPerson { get { return _DisplayRollingPerson; } set { _DisplayRollingPerson = value; } }

    /// <summary>
    /// Returns the rollingSchema class only while rolling-person display is on, otherwise an empty
    /// class.
    /// </summary>
    public string rollingCSSClass
    {
        get
        {
            if (DisplayRollingPerson)
                return "rollingSchema";
            else
                return "";
        }
    }



    DAL.tblSchema _CurrentSchema;
    /// <summary>
    /// Falls back to CurrentState.CurrentSchema on first read; a null schema makes Page_Load hide
    /// the whole grid and return early.
    /// </summary>
    public DAL.tblSchema CurrentSchema
    {
        get
        {
            if (_CurrentSchema == null)
                _CurrentSchema = CurrentState.CurrentSchema;
            return _CurrentSchema;
        }
        set
        {
            _CurrentSchema = value;
        }
    }
    List<DAL.tblSchemaOwnerMapping> _OwnerList;
    /// <summary>
    /// Stays null while there is no current schema, which makes the ownership checks rely on user
    /// level alone.
    /// </summary>
    public List<DAL.tblSchemaOwnerMapping> OwnerList
    {
        get
        {
            if (_OwnerList == null && CurrentSchema != null)
                _OwnerList = sm.GetOwnersFromSchemaId(CurrentSchema.pkId);
            return _OwnerList;
        }
        set
        {
            _OwnerList = value;
        }
    }


    string _CurrentRequestJobbUser;
    /// <summary>
    /// Id of the pseudo user that holds job requests; RenderEvents counts events whose user id
    /// starts with it to decide whether to bind the request row.
    /// </summary>
    public string CurrentRequestJobbUser
    {
        get
        {
            if (_CurrentRequestJobbUser == null)
                _CurrentRequestJobbUser = IxbeDex.CurrentCompany.CurrentRequestJobbUser();
            return _CurrentRequestJobbUser;
        }
        set { _CurrentRequestJobbUser = value; }
    }


    List<DAL.tblUsers> selectedUserList = null;
    /// <summary>
    /// Gets selected user list.
    /// </summary>
    public List<DAL.tblUsers> SelectedUserList
    {
        get
        {
            selectedUserList = new List<DAL.tblUsers>();
            foreach (string uId in CurrentState.SelectedUsers)
            {
                if (UserList != null)
                {
                    DAL.tblUsers tmp = this.UserList.Where(x => x.pkId == uId).FirstOrDefault();
                    if (tmp != null)
                        selectedUserList.Add(tmp);
                    else
                    {
                        DAL.tblUsers u = UManager.RetriveUser(uId, true);
                        selectedUserList.Add(u);
                    }
                }
            }
            return selectedUserList;
        }
    }

    #endregion



    /// <summary>
    /// Clears the stored user selection whenever the referring page has a different file name, so a
    /// selection made on one page does not carry over to another; reloads and postbacks of the same
    /// page keep it.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        rawUrl = Path.GetFileNameWithoutExtension(Request.RawUrl).ToLower();
        if (this.Request.UrlReferrer != null)
        {
            var lpf = Path.GetFileNameWithoutExtension(Request.UrlReferrer.LocalPath).ToLower();
            if (lpf != rawUrl)
                Session.Remove("SelectedUsers");
        }
        // Only the cookie's presence matters here; its value is not read.
        HttpCookie cookie = Request.Cookies["showStaffNeeds"];
        if (cookie != null)
            ShowStaffNeeds = "display:table-row-group";
        base.OnInit(e);
        // Runs after base.OnInit so the toolbar flags are set before Load, using the ownership
        // cache computed here.
        loadCurrentUserAccess();
        ctrlAddUserDialog1.AddUser += ctrlAddUserDialog1_AddUser;
    }

    /// <summary>
    /// Returns whether ack times are shown and, as a side effect, shows whichever toggle button
    /// offers the opposite state. It is true only when the company enables ack times, the user owns
    /// the schema, the host allows it, the control is outside availability mode and the session
    /// value "ShowAckTimes" parses as true; a missing or unparsable value counts as false.
    /// </summary>
    private bool DisplayAckTimes
    {
        get
        {
            if (IxbeDex.CurrentCompany.DisplayAckTimes && IsOwnerSchema() && this.EnableShowAckTime && !IsAvaliabilityMode)
            {
                bool retVal = false;

                if (Session["ShowAckTimes"] != null)
                    bool.TryParse(Session["ShowAckTimes"].ToString(), out retVal);

                if (retVal)
                {
                    divShowAckTimes.Visible = false;
                    divHideAckTimes.Visible = true;
                }
                else
                {
                    divShowAckTimes.Visible = true;
                    divHideAckTimes.Visible = false;
                }

                return retVal;
            }
            else
            {
                divShowAckTimes.Visible = false;
                divHideAckTimes.Visible = false;
                return false;
            }
        }
    }

    /// <summary>
    /// Returns whether wish-schema rows are shown and sets the show and hide buttons and the
    /// availability info panel to match. For an owner with no "ShowAckTimes"-style session value
    /// under "ShowAvaliableSchema", the default is true. In availability mode the info panel is
    /// shown and the wish rows are not, and non-owners never see them.
    /// </summary>
    public bool DisplayAvaliableSchema
    {
        get
        {
            if (!IsOwnerSchema())
            {
                divShowAvailable.Visible = false;
                divHideAvailable.Visible = false;
                return false;
            }
            else
            {
                if (IsAvaliabilityModeApplicable)
                {
                    if (!IsAvaliabilityMode)
                    {
                        bool retVal = false;

                        if (Session["ShowAvaliableSchema"] != null)
                            bool.TryParse(Session["ShowAvaliableSchema"].ToString(), out retVal);
                        else if (IsOwnerSchema())
                            retVal = true;

                        if (retVal)
                        {
                            divShowAvailable.Visible = false;
                            divHideAvailable.Visible = true;
                        }
                        else
                        {
                            divShowAvailable.Visible = true;
                            divHideAvailable.Visible = false;
                        }
                        pnlAvaliabilityInfo.Visible = false;
                        return retVal;
                    }
                    else
                    {
                        divShowAvailable.Visible = false;
                        divHideAvailable.Visible = false;
                        pnlAvaliabilityInfo.Visible = true;
                        return false;
                    }
                }
                else
                {
                    divShowAvailable.Visible = false;
                    divHideAvailable.Visible = false;
                    pnlAvaliabilityInfo.Visible = false;
                    return false;
                }
            }
        }
    }

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables view state for this control from Load onwards; the grid is rebuilt each request
        // from session, cookies and hidden fields.
        EnableViewState = false;

        DisplayUserBtnUserRemoveAll = false;
        DisplayUserBtnUserSwapAll = false;

        if (DisplayRollingPerson)
            pnlRollingExtraWeek.Visible = true;

        // Without a schema both the grid and the rolling extra-week panel are hidden and no data
        // is loaded.
        if (CurrentSchema == null)
        {
            pnlSchema.Visible = false;
            pnlRollingExtraWeek.Visible = false;
            return;
        }

        // Staff-needs mode is decided by the URL alone on every request.
        IsStaffNeedsMode = Request.RawUrl.Contains(Constants.STAFFNEEDS_SCHEMA_URL);
        if (IsStaffNeedsMode)
            DisplayStaffNeedsInfo = true;

        // Event types and the date are loaded on every request, but the grid is bound only on the
        // first one; on postbacks the handler in RaisePostBackEvent, which runs after Load,
        // renders when it needs to.
        LoadEventTypes();
        SetDate(StartDate);
        ctrlAddUserDialog1.LoadAvailableUsers();
        if (!IsPostBack)
            RenderEvents();

        if (!DisplayStaffNeeds)
            ShowStaffNeeds = "display:none";

        // Read only for their side effects, which set the toggle buttons' visibility even when
        // RenderEvents did not run.
        bool t = DisplayAckTimes;
        bool y = this.DisplayAvaliableSchema;

        // Setting SelectedValue throws when the cookie holds a value the list does not contain;
        // the exception is swallowed and the default selection stays.
        try
        {
            ddlUserSortOrder.SelectedValue = GetSortUserIndex().ToString();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// When user is getting added to schema.
    /// </summary>
    private void ctrlAddUserDialog1_AddUser(List<DAL.tblUsers> userList)
    {
        RenderEvents();
    }

    /// <summary>
    /// Stores the chosen order in a cookie for a year, then redirects to the same URL so the next
    /// request binds with the new order read by GetSortUserIndex.
    /// </summary>
    protected void ddlUserSortOrder_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddl = (DropDownList)sender;
        Response.Cookies.Add(new HttpCookie("UserSortOrder", ddl.SelectedValue) { Expires = DateTime.Today.AddYears(1) });
        Response.Redirect(Request.RawUrl);
    }

    #endregion

    #region Public functions

    /// <summary>
    /// Load user access rights.
    /// </summary>
    private void loadCurrentUserAccess()
    {
        currentUserId = IxbeDex.CurrentUser.User.pkId;
        if (IsOwnerSchema())
        {
            if (IsAvaliabilityMode)
            {
                DisplayAddUser = false;
                DisplayJobRequest = false;
                DisplayPrint = true;
                DisplayRules = this.IsOwnerEconomy();
                DisplaySortUsers = false;
            }
            else
            {
                DisplayAddUser = true;
                DisplayJobRequest = true;
                DisplayPrint = true;
                DisplayComments = true;
                DisplaySortUsers = true;
                DisplayRules = this.IsOwnerEconomy();
            }
        }
        else
        {
            DisplayJobRequest = false;
            DisplayPrint = true;
            DisplayComments = true;
            DisplaySortUsers = false;
            DisplayAddUser = false;
            DisplayRules = false;
        }
    }

    /// <summary>
    /// Displays a week dated on current time.
    /// </summary>
    public void SetDate(DateTime date)
    {
        CurrentDate = date;
    }
    /// <summary>
    /// An empty string selects the Monday of the current week; any other text is used as parsed and
    /// is not moved to a Monday.
    /// </summary>
    public void SetDate(string date)
    {
        DateTime dt = DateTime.Now;
        if (!string.IsNullOrEmpty(date))
            DateTime.TryParse(date, out dt);
        else
            dt = GlobalFunctions.GetMondayFromDate(DateTime.Now);
        CurrentDate = dt;
    }


    List<DAL.tblHolidays> _holidays;
    /// <summary>
    /// Holidays for the displayed week, loaded once per control from CurrentDate to seven days
    /// later.
    /// </summary>
    public List<DAL.tblHolidays> Holidays
    {
        get
        {
            if (_holidays == null)
                _holidays = sm.ListHolidaysFromCompanyIdAndDate(IxbeDex.CurrentUser.CompanyId, this.CurrentDate, this.CurrentDate.AddDays(7));
            return _holidays;
        }
    }

    /// <summary>
    /// Chooses the header class for day offset 0–6 from CurrentDate. Today wins over everything;
    /// otherwise a Swedish public holiday or offset 6 gets the red-day class. Offset 6 is Sunday
    /// only when CurrentDate is a Monday.
    /// </summary>
    public string TdSchemaHeaderCss(int day)
    {
        bool isHoliday = false;
        Dictionary<string, DateTime> holidays = SwedishHolidays.GetHolidays(this.CurrentDate.AddDays(day).Year);
        if (holidays.ContainsValue(this.CurrentDate.AddDays(day)))
            isHoliday = true;

        if (this.CurrentDate.AddDays(day).ToString("yyyy-MM-dd") == DateTime.Today.ToString("yyyy-MM-dd"))
            return "tdSchema1HeaderToday";
        else if (isHoliday || day == 6)
            return "tdSchema1HeaderRedDay";
        else
            return "tdSchema1Header";
    }

    /// <summary>
    /// A year of 1 means the field was never set; the getter then falls back to the view-state copy
    /// and finally to the current time.
    /// </summary>
    DateTime _CurrentDate;
    public DateTime CurrentDate
    {
        get
        {
            if (_CurrentDate.Year == 1)
                if (this.ViewState["currentDate"] != null)
                    _CurrentDate = (DateTime)this.ViewState["currentDate"];
                else
                    _CurrentDate = DateTime.Now;
            return _CurrentDate;
        }
        set
        {
            _CurrentDate = value;
            this.ViewState["currentDate"] = value;
        }
    }

    public ArrayList DayList { get; set; }

    /// <summary>
    /// Builds seven yyyy-MM-dd strings from CurrentDate; InnerEvents and JobRequestList later parse
    /// these strings back into dates.
    /// </summary>
    private void LoadDays()
    {
        DayList = new ArrayList();
        for (int i = 0; i < 7; i++)
            DayList.Add(CurrentDate.AddDays(i).ToString("yyyy-MM-dd"));
    }

    /// <summary>
    /// Keeps active company templates, except the empty placeholder type and bookable-item types,
    /// that belong to no schema or to the selected schema, and binds them ordered by display date.
    /// </summary>
    private void LoadEventTypes()
    {
        string CompanyId = IxbeDex.CurrentUser.CompanyId;

        eventTypeList = sm.GetEventTypeTemplateFromCompanyId(CompanyId)
            .Where(e => (e.Name != Constants.EMPTY_EVENTTYPE_NAME && e.isActive && e.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT)
            && (e.FkSchemaId == null || e.FkSchemaId == CurrentState.SelectedSchema)
            ).ToList();
        repEventType.DataSource = eventTypeList.OrderBy(x => x.DisplayDate);
        repEventType.DataBind();
    }

    public List<DAL.tblEventType> eventTypeList;
    /// <summary>
    /// Builds the grid for the current week: it loads events, merges users who have events with the
    /// selected users, sorts them, binds the user and request repeaters, adds wish and staff-needs
    /// rows, renders rules and toggles the empty-schema panel.
    /// </summary>
    public void RenderEvents()
    {

        LoadDays();
        if (LoadEvents != null)
            LoadEvents(ref eventList, CurrentDate);

        IEnumerable<DAL.tblUsers> selectedUserList = SelectedUserList.Distinct();

        // On the week-schema page duplicates are removed so each user gets a single row; elsewhere
        // repeated selections keep one row each.
        switch (rawUrl)
        {
            case "veckoschema": selectedUserList = this.SelectedUserList.Distinct(); break;
            default: selectedUserList = this.SelectedUserList; break;
        }

        // The join yields one copy of a user per event, so Distinct follows; users already
        // selected are left out here because they are appended afterwards. A user with three
        // events and a user selected twice give the rows A, B, B.
        var userListToDisplay = from u in UserList
                                join e in eventList on u.pkId equals e.FkUserId
                                where selectedUserList.FirstOrDefault(x => x.pkId == u.pkId) == null
                                select u;

        userListToDisplay = userListToDisplay.Distinct().Concat(selectedUserList);

        // Index 0 sorts by full name and any other value by employee group then name; OrderBy is
        // stable, so a user's repeated rows stay next to each other, which SetRenderUserId needs
        // to number them.
        if (DisplaySortUsers)
            if (GetSortUserIndex() == 0)
                userListToDisplay = userListToDisplay.OrderBy(u => u.FullName);
            else
                userListToDisplay = userListToDisplay.OrderBy(u => u.tblEmployeeGroup.name).ThenBy(u => u.FullName);

        repSchemaUsers.DataSource = userListToDisplay;
        repSchemaUsers.DataBind();

        // Any event owned by an id that starts with the job-request user id makes AddJobbRequest
        // bind the request row.
        int nobericountcheck = eventList.Count(x => x.FkUserId.StartsWith(CurrentRequestJobbUser));
        AddJobbRequest(nobericountcheck);

        if (DisplayAvaliableSchema)
            AddAvalibleSchema();

        if (DisplayStaffNeeds)
            AddStaffNeedsSchema();

        if (DisplayRules)
            ctrlSchemaRulesDispaly1.RenderRules();

        // Count() runs the whole query again.
        if (userListToDisplay.Count() == 0)
        {
            pnlEmptySchema.Visible = true;
        }
        else
            pnlEmptySchema.Visible = false;
    }

    private void AddAvalibleSchema()
    {
    }

    /// <summary>
    /// True when the user has at least one event on the given row.
    /// </summary>
    private bool checkInnerEvents(string uId, int row)
    {
        return eventList.Where(e => e.FkUserId == uId && e.row == row).Count() > 0;
    }

    /// <summary>
    /// Compares the staff-needs template events for this schema with the real events of the week
    /// and reports the share of planned time that is covered. Uncovered template events are
    /// appended to eventList so they show as open slots, and repSchemaWork is bound with one
    /// staff-needs user per template row. Events of the repeater user are not counted as cover.
    /// </summary>
    public void AddStaffNeedsSchema()
    {
        if (IsOwnerSchema())
        {
            string staffNeedsId = IxbeDex.CurrentCompany.CurrentStaffNeedsUser();
            string uId = IxbeDex.CurrentUser.User.pkId;
            List<DAL.tblEvent> SnEvents = sm.GetEventFromSchemaIdAndUserId(CurrentState.CurrentSchema.pkId, staffNeedsId);

            List<DAL.tblUsers> addRowCount = new List<DAL.tblUsers>();
            List<DAL.tblEvent> currentEvents = eventList.Where(e => e.FkUserId != IxbeDex.CurrentCompany.CurrentRepeaterUser()).ToList();

            bool displayHandledEvents = false;

            int filledTimeHours = 0;
            int plannedTimeHours = 0;

            if (SnEvents != null && SnEvents.Count > 0)
            {
                plannedTimeHours = SnEvents.Sum(x => x.tblEventType.TimeUnit);
                // Rows run from 0 to the highest template row, so templates on rows 0 and 2
                // produce three staff-needs rows.
                int rowCount = SnEvents.Max(x => x.row) + 1;
                for (int i = 0; i < rowCount; i++)
                    addRowCount.Add(UManager.RetriveUser(staffNeedsId, true));
            }

            // Calulate how many behovspass that are planned to be fullfilled.
            if (SnEvents != null && SnEvents.Count > 0)
            {
                int totalSnEvents = SnEvents.Count;
                int totalSnEventsHandled = 0;

                Dictionary<string, int> snEventList = new Dictionary<string, int>();

                // Each template event is matched by event type and weekday against real events
                // without absence. With no match it is shown as open. With matches, the key counts
                // how many templates for that slot have been seen: two templates for type T on
                // Monday with one real match make the first count as filled and the second, whose
                // count 2 exceeds 1, get shown as open.
                foreach (DAL.tblEvent item in SnEvents)
                {
                    if (!currentEvents.Contains(item))
                    {
                        int count = currentEvents.Count(x => x.FkEventTypeId == item.FkEventTypeId && x.dateStart.DayOfWeek == item.dateStart.DayOfWeek && x.tblEventAbsence.Count == 0);

                        if (count == 0)
                            eventList.Add(item);
                        else
                        {
                            string key = item.FkEventTypeId + "__" + item.dateStart.DayOfWeek;

                            if (!snEventList.ContainsKey(key))
                            {
                                snEventList.Add(key, 1);
                                totalSnEventsHandled++;

                                // TimeUnit values are minutes, as the event-type builders here
                                // compute them, so these totals are minutes despite the variable
                                // names.
                                filledTimeHours += item.tblEventType.TimeUnit;
                            }
                            else
                            {
                                snEventList[key]++;
                                if (count < snEventList[key])
                                {
                                    eventList.Add(item);
                                }
                                else
                                {
                                    totalSnEventsHandled++;

                                    filledTimeHours += item.tblEventType.TimeUnit;
                                }
                            }
                        }
                    }

                }


                float perDay = 0;
                string ConclusionMsg = string.Empty;
                string PerfectFitMsg = string.Empty;

                if (displayHandledEvents)
                {
                    ConclusionMsg = "{0}% av behovspassen är tilldelade ";
                    perDay = ((float)(totalSnEventsHandled) / (float)(totalSnEvents) * 100);
                }
                else
                {
                    // Equal totals count as 100 percent, which also covers the case where both
                    // totals are 0 and a division would give NaN; otherwise 480 filled of 960
                    // planned rounds to 50.
                    if (filledTimeHours == plannedTimeHours)
                        perDay = 100;
                    else
                        perDay = (float)Math.Round(((float)(filledTimeHours) / (float)(plannedTimeHours) * 100), 0);
                    ConclusionMsg = "{0}% av {1} tim";
                }

                PerfectFitMsg = "100%";

                // Full cover shows a tick icon and collapses the staff-needs rows; anything less
                // shows the percentage, the planned time and a warning icon.
                if (perDay == 100)
                {
                    divStaffNeeds.InnerText = string.Format(PerfectFitMsg);
                    divStaffNeeds.Style.Add("background", "url(static/gfx/ico/yes.png) no-repeat");
                    ShowStaffNeeds = "display:none";
                }
                else
                {
                    if (displayHandledEvents)
                        divStaffNeeds.InnerText = string.Format(ConclusionMsg, Math.Round(perDay, 2));
                    else
                        divStaffNeeds.InnerText = string.Format(ConclusionMsg, Math.Round(perDay, 0), GlobalFunctions.GetDisplayHoursAndMinutes(plannedTimeHours));

                    divStaffNeeds.Style.Add("background", "url(static/gfx/ico/exclamation.png) no-repeat");
                }

                repSchemaWork.DataSource = addRowCount;
                repSchemaWork.DataBind();
            }
            else
            {
                divStaffNeeds.Visible = false;
                ShowStaffNeeds = "display:none";
            }
        }
        else
        {
            ShowStaffNeeds = "display:none";
        }
    }
    /// <summary>
    /// When job-request events exist, binds a single pseudo user that carries the request user id
    /// so the request row renders once.
    /// </summary>
    public void AddJobbRequest(int count)
    {
        string userOrSchemaId = IxbeDex.CurrentCompany.CurrentRequestJobbUser();
        string userId = IxbeDex.CurrentUser.User.pkId;

        bool isOwnerSchema = IsOwnerSchema();

        if (count > 0)
        {
            List<DAL.tblUsers> tmpUsers = new List<DAL.tblUsers>();

            List<string> eventIds = new List<string>();
            if (!isOwnerSchema)
                eventIds = sm.GetMappingEventIdFromUserId(userId);
            tmpUsers.Add(new DAL.tblUsers() { pkId = userOrSchemaId, FirstName = "Förfrågan" });
            repSchemaRequests.DataSource = tmpUsers;
            repSchemaRequests.DataBind();
        }
    }

    #endregion

    #region Render helpers

    /// <summary>
    /// Appends a "not activated" suffix in Swedish when the schema is disabled.
    /// </summary>
    public string SchemaName
    {
        get
        {
            if (CurrentSchema != null)
            {
                if (CurrentSchema.IsEnabled)
                    return CurrentSchema.name;
                else
                    return CurrentSchema.name + " (ej aktiverad)";
            }
            return "";
        }
    }

    /// <summary>
    /// Builds a link that reloads the page with ?d= set seven days after SelectedWeek; an
    /// unparsable SelectedWeek gives no link. GetPrevWeek mirrors this with minus seven days.
    /// </summary>
    public string GetNextWeek()
    {
        DateTime week;
        if (DateTime.TryParse(SelectedWeek, out week))
            return string.Format("<span style='cursor:pointer' onclick=\"window.location.href='?d={0}'\" class='next'>Kommande vecka</span>", week.AddDays(7).ToString("yyyy-MM-dd"));
        return "";
    }

    public string GetPrevWeek()
    {
        DateTime week;
        if (DateTime.TryParse(SelectedWeek, out week))
            return string.Format("<span style='cursor:pointer' onclick=\"window.location.href='?d={0}'\" class='prev'>Föregående vecka</span>", week.AddDays(-7).ToString("yyyy-MM-dd"));
        return "";
    }

    /// <summary>
    /// Shows the ISO week of CurrentDate and the range from CurrentDate to six days later, or
    /// nothing when dates are hidden.
    /// </summary>
    public string GetSchemadateLabel()
    {
        if (!DisplaySchemaDate)
            return "";
        string week = GlobalFunctions.getISOWeek(CurrentDate);
        return string.Format("<b>Vecka : {0}</b> ({1}- {2})", week, CurrentDate.ToString("yyyy-MM-dd"), CurrentDate.AddDays(6).ToString("yyyy-MM-dd"));
    }

    public string GetSchemaDayLabel(int index)
    {
        if (!DisplaySchemaDate)
            return "";
        return CurrentDate.AddDays(index).ToString("dd");
    }

    /// <summary>
    /// Only schema owners see the employee group; reading it requires CurrentSchema to be set.
    /// </summary>
    public string GetUserGroup(DAL.tblUsers obj)
    {
        if (IxbeDex.CurrentUser.IsOwnerSchema(CurrentSchema.pkId))
            return obj.tblEmployeeGroup.name;
        return "";
    }

    public string GetSchemaWeek()
    {
        if (!DisplaySchemaDate)
            return "";
        DateTime week;
        DateTime.TryParse(SelectedWeek, out week);
        string weekNumber = GlobalFunctions.getISOWeek(week);
        return string.Format("Vecka {0}", weekNumber);
    }

    public string IsUserRow(string pkId)
    {
        return "";
    }

    public string IsUserClass(string pkId)
    {
        if (currentUserId == pkId)
            return "IsCurrentUser";
        return "";
    }

    /// <summary>
    /// Called while binding each user row and returns an empty string so it can sit in markup.
    /// Consecutive rows with the same user id increase RowCount, and any new id resets it: rows a,
    /// a, b get 0, 1, 0.
    /// </summary>
    public string SetRenderUserId(string value)
    {
        if (renderUserId == value)
            RowCount++;
        else
            RowCount = 0;
        renderUserId = value;
        return "";
    }

    /// <summary>
    /// Relies on GetRowEventIds having run for the same row; non-owners and rows without events get
    /// false.
    /// </summary>
    public bool SetRowEventIds()
    {
        if (!IsOwnerSchema())
            return false;
        if (RowEventIds == "")
            return false;
        return true;
    }

    /// <summary>
    /// Collects the event ids of the current user and row and stores them in RowEventIds joined by
    /// commas; it returns an empty string so it can run inside markup.
    /// </summary>
    public string GetRowEventIds()
    {
        RowEventIds = "";
        List<string> ids = eventList.Where(e => e.FkUserId == renderUserId && e.row == RowCount).Select(e => e.pkId).ToList();
        if (ids.Count == 0)
        {
            RowEventIds = "";
            return "";
        }
        RowEventIds = ids.Aggregate((first, second) => first + "," + second);
        return "";
    }

    /// <summary>
    /// Company events for the whole calendar year of CurrentDate, loaded on first read and kept for
    /// the control's lifetime.
    /// </summary>
    public List<DAL.tblEvent> AllEventsThisYear
    {
        get
        {
            if (_allEventsThisYear == null)
            {
                DateTime start = new DateTime(CurrentDate.Year, 1, 1);
                DateTime end = new DateTime(CurrentDate.Year, 12, 31);
                _allEventsThisYear = sm.GetEventFromDateIdAndCompany(start, end, IxbeDex.CurrentUser.CompanyId);
            }
            return _allEventsThisYear;
        }
    }

    public string GetWeekSchemaStatus()
    {
        if (rawUrl == "veckoschema")
            return "week";
        return "";
    }

    public string GetTotalHoursByUserId()
    {
        return GetTotalHoursByUserId("");
    }

    // Scheduled hours in the rendered period of the user (the row being rendered when userId is empty).
    public string GetTotalHoursByUserId(string userId)
    {
        string id = string.IsNullOrEmpty(userId) ? renderUserId : userId;
        double minutes = eventList.Where(e => e.FkUserId == id).Sum(e => (e.WorkEndDateTime - e.WorkStartDateTime).TotalMinutes);
        return GlobalFunctions.GetDisplayHoursAndMinutes((int)minutes);
    }

    /// <summary>
    /// Reads the ownership cache directly, so it returns nothing unless IsOwnerSchema has already
    /// run (loadCurrentUserAccess does this in OnInit); owners see the user's daily minutes times
    /// five.
    /// </summary>
    public string GetWorkHoursByUserId(string week)
    {
        string workHours = "";
        if (_IsOwnerSchema.HasValue && _IsOwnerSchema.Value)
        {
            DAL.tblUsers user = UserList.Where(u => u.pkId == renderUserId).FirstOrDefault();
            if (user != null)
                workHours = "<br />" + GlobalFunctions.MinutesToHours((int)user.workMinutesPerDay * 5);
        }
        return workHours;
    }

    /// <summary>
    /// Starts a new cell for a job-request row. Owners see all request events of the row on that
    /// weekday; other users see only those whose request mapping names them. Like InnerEvents, it
    /// resets the event cursor and returns a placeholder when the cell is empty.
    /// </summary>
    public List<DAL.tblEvent> JobRequestList(object date)
    {
        currentEventIndex = 0;
        innerEventsList = null;
        currentDate = DateTime.Parse(date.ToString());
        currentDayOfWeek = currentDate.DayOfWeek;

        if (!IsOwnerSchema())
            innerEventsList = eventList.Where(e => e.FkUserId == renderUserId && e.dateStart.DayOfWeek == currentDayOfWeek && e.row == RowCount
                && e.tblRequestEventMapping.Where(f => f.FkUserId == IxbeDex.CurrentUser.User.pkId).Count() > 0).ToList();
        else
            innerEventsList = eventList.Where(e => e.FkUserId == renderUserId && e.dateStart.DayOfWeek == currentDayOfWeek && e.row == RowCount).ToList();

        // Ordering needs each event's type; if it throws, the exception is swallowed and the list
        // stays in its original order.
        try
        {
            innerEventsList = innerEventsList.OrderBy(x => x.tblEventType.TimeStart).ToList();
        }
        catch (Exception)
        {
        }

        // The "-1" placeholder lets the inner repeater render one empty cell;
        // GetEventFromUserIdAndDate skips it, so currentEvent becomes null for such a cell.
        if (innerEventsList.Count == 0)
            innerEventsList.Add(new DAL.tblEvent() { pkId = "-1", Subject = "nullEvent" });
        return innerEventsList;
    }

    public List<DAL.tblEvent> InnerEvents(object date)
    {
        return InnerEvents(date, "");
    }

    /// <summary>
    /// Starts a new cell: it sets the day cursor from the bound date string and resets the event
    /// index. Events are matched by weekday only, so eventList must hold a single week. With "week"
    /// the row filter is dropped and events from every row of the user appear in the one cell.
    /// </summary>
    public List<DAL.tblEvent> InnerEvents(object date, string weekSchema)
    {
        currentEventIndex = 0;
        innerEventsList = null;
        currentDate = DateTime.Parse(date.ToString());
        currentDayOfWeek = currentDate.DayOfWeek;

        if (weekSchema != "week")
            innerEventsList = eventList.Where(e => e.FkUserId == renderUserId && e.dateStart.DayOfWeek == currentDayOfWeek && e.row == RowCount).ToList();
        else
            innerEventsList = eventList.Where(e => e.FkUserId == renderUserId && e.dateStart.DayOfWeek == currentDayOfWeek).ToList();

        try
        {
            innerEventsList = innerEventsList.OrderBy(x => x.tblEventType.TimeStart).ToList();
        }
        catch (Exception)
        {
        }

        if (innerEventsList.Count == 0)
            innerEventsList.Add(new DAL.tblEvent() { pkId = "-1", Subject = "nullEvent" });
        return innerEventsList;
    }

    public string GetEmptySchemaMsg()
    {
        if (IsOwnerSchema())
            return "Börja med att lägga till personal, och efter det lägg ut pass för personalen<br /> genom att högerklicka på en cell, eller dra ned passet från passmallarna och släpp det på schema.<br />";
        return "";
    }

    /// <summary>
    /// Advances the cell cursor: it skips placeholders, takes the next event by index into
    /// currentEvent and currentEventType, and increments the index even when nothing was found.
    /// When rules are shown, it adds the event's cost for the row's user unless a whole-event
    /// absence covers it; one named absence is still costed. innerEventsList must have been set by
    /// InnerEvents or JobRequestList first.
    /// </summary>
    public string GetEventFromUserIdAndDate()
    {
        currentEvent = null;
        currentEventType = null;
        decimal salary = 0;
        if (eventList == null)
            return "Empty list";

        List<DAL.tblEvent> events = innerEventsList.Where(x => x.pkId != "-1").ToList();
        currentEvent = events.Skip(currentEventIndex).FirstOrDefault();
        if (currentEvent != null)
        {
            currentEventType = currentEvent.tblEventType;

            if (currentEventType != null && DisplayRules)
            {
                if (currentEvent.tblEventAbsence.Count == 0
                    || (currentEvent.tblEventAbsence.Count > 0 && (!currentEvent.tblEventAbsence.First().isWholeEvent || currentEvent.tblEventAbsence.First().tblAbsence.absenceName == "Sjuk 80%")))
                {
                    DAL.tblUsers user = UserList.FirstOrDefault(x => x.pkId == renderUserId);
                    if (user != null)
                    {
                        DAL.tblUsersExtended userExtended = user.tblUsersExtended.FirstOrDefault();
                        if (userExtended != null)
                        {
                            salary = UManager.GetSalaryFromDate(currentEvent.dateStart, renderUserId, userExtended.hourSalery, IxbeDex.CurrentUser.CompanyId);
                            ctrlSchemaRulesDispaly1.CalculateCost(currentEvent.dateStart, currentEvent, salary);
                        }
                    }
                }
            }
        }
        currentEventIndex++;
        return "";
    }

    /// <summary>
    /// Returns a JavaScript call that opens a context menu for the current cell, passing the row
    /// user, cell date, event id and menu element id. The menu depends on the requested menu type,
    /// the staff-needs URL, availability mode, the user's level, ownership and the current event's
    /// classification. An empty string means no menu.
    /// </summary>
    public string GetContextMenu(ContextMenuType menuType)
    {
        string jsFunction = "openContextMenu";
        string contextMenu = "";
        bool isCancelApplicable = false;

        if (menuType == ContextMenuType.JobRequest)
        {
            if (currentEvent == null)
                return "";
            contextMenu = "divContextMenyHandleRequest";
        }
        else if (menuType == ContextMenuType.StaffNeeds)
        {
            if (currentEvent == null)
                return "";
            contextMenu = "divContextMenyHandleStaffNeeds";
        }

        // On the staff-needs page this menu id replaces the one chosen above, unless a later
        // branch sets another.
        if (Request.RawUrl.Contains(Constants.STAFFNEEDS_SCHEMA_URL))
            contextMenu = "divContextMenuStaffNeedCreate";

        // In availability mode only the first row of a user gets a menu, and any non-normal event
        // opens the full variant.
        if (IsAvaliabilityMode)
        {
            if (RowCount > 0)
                return "";
            if (currentEvent != null && currentEvent.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.NORMAL_EVENT)
                contextMenu = "divContextMenyUserAvaliableFull";
            else
                contextMenu = "divContextMenyUserAvaliable";
            return string.Format("{0}(this,'{1}','{2}','{3}','{4}')", jsFunction, renderUserId, currentDate, GetCurrentEventId(), contextMenu);
        }

        string eventId = "";
        // Levels are matched exactly; a level not listed falls through to the cancel and swap
        // checks below with cancelling disabled.
        switch (IxbeDex.CurrentUser.User.UserLevel.Value)
        {
            case 0:
                return "";

            case 100:
                if (menuType == ContextMenuType.JobRequest)
                {
                    contextMenu = "divContextMenyHandleRequestUser";
                    return string.Format("{0}(this,'{1}','{2}','{3}','{4}')", jsFunction, renderUserId, currentDate, GetCurrentEventId(), contextMenu);
                }
                isCancelApplicable = IsCancelApplicable();
                break;

            case 400:
                // Owners at this level get the calendar menu with a trailing true for
                // holiday-request events; otherwise the event id is passed only for normal or
                // staff-timer events, or for an empty cell.
                if (IsOwnerSchema())
                {
                    if (currentEvent != null && currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.USER_REQUEST_HOLIDAY)
                    {
                        eventId = GetCurrentEventId();
                        jsFunction = "openContextMenuCalendar";
                        return string.Format("{0}(this,'{1}','{2}','{3}','{4}','{5}')", jsFunction, renderUserId, currentDate, eventId, contextMenu, true);
                    }
                    if (currentEvent == null || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED)
                        eventId = GetCurrentEventId();
                    return string.Format("{0}(this,'{1}','{2}','{3}','{4}')", jsFunction, renderUserId, currentDate, eventId, contextMenu);
                }
                if (menuType == ContextMenuType.JobRequest)
                {
                    contextMenu = "divContextMenyHandleRequestUser";
                    return string.Format("{0}(this,'{1}','{2}','{3}','{4}')", jsFunction, renderUserId, currentDate, GetCurrentEventId(), contextMenu);
                }
                isCancelApplicable = IsCancelApplicable();
                break;

            case 500:
                // Classification 2 is the one AddAbsence assigns to its absence event types, and
                // at this level those cells open the remove menu.
                if (currentEvent != null && currentEvent.tblEventType.FkEventTypeClassificationId == 2)
                {
                    eventId = GetCurrentEventId();
                    jsFunction = "openContextMenuCalendar";
                    contextMenu = "divContextMenyRemove";
                    return string.Format("{0}(this,'{1}','{2}','{3}','{4}','{5}')", jsFunction, renderUserId, currentDate, eventId, contextMenu, currentEvent.tblEventType.FkEventTypeClassificationId.ToString());
                }
                if (currentEvent != null && currentEvent.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.NORMAL_EVENT)
                {
                    eventId = GetCurrentEventId();
                    jsFunction = "openContextMenuCalendar";
                    return string.Format("{0}(this,'{1}','{2}','{3}','{4}','{5}')", jsFunction, renderUserId, currentDate, eventId, contextMenu, currentEvent.tblEventType.FkEventTypeClassificationId.ToString());
                }
                if (currentEvent == null || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT)
                    eventId = GetCurrentEventId();
                return string.Format("{0}(this,'{1}','{2}','{3}','{4}')", jsFunction, renderUserId, currentDate, eventId, contextMenu);
        }

        // Users get the cancel menu on their own normal or staff-timer events.
        if (isCancelApplicable)
        {
            contextMenu = "divContextMenyUser";
            jsFunction = "openContextMenuMain";
            return string.Format("{0}(this,'{1}','{2}','{3}','{4}','{5}','{6}','{7}')", jsFunction, renderUserId, currentDate, GetCurrentEventId(), contextMenu, 0, IxbeDex.CurrentUser.User.pkId, "");
        }

        // Other normal or staff-timer events open the swap-target menu, and the last argument is
        // "1" when the current user already has a swap request pending.
        if (currentEvent != null && (currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED))
        {
            string hasSwapRequest = "";
            if (!string.IsNullOrEmpty(IxbeDex.CurrentUser.RequestSwapEventId))
                hasSwapRequest = "1";
            contextMenu = "divContextMenyUserSwapTarget";
            jsFunction = "openContextMenuMain";
            return string.Format("{0}(this,'{1}','{2}','{3}','{4}','{5}','{6}','{7}')", jsFunction, renderUserId, currentDate, GetCurrentEventId(), contextMenu, 0, IxbeDex.CurrentUser.User.pkId, hasSwapRequest);
        }
        return "";
    }

    /// <summary>
    /// True only when the cell belongs to the logged-in user and its event is normal or staff-timer
    /// created.
    /// </summary>
    private bool IsCancelApplicable()
    {
        if (currentEvent != null && currentUserId == renderUserId)
            if (currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.NORMAL_EVENT || currentEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED)
                return true;
        return false;
    }

    /// <summary>
    /// Users at level 500 or higher own every schema; other users must be listed in OwnerList. A
    /// null user level fails the lifted comparison. The result is cached after the first call.
    /// </summary>
    public bool IsOwnerSchema()
    {
        if (_IsOwnerSchema.HasValue)
            return _IsOwnerSchema.Value;

        if (IxbeDex.CurrentUser.User.UserLevel >= 500)
        {
            _IsOwnerSchema = true;
            return _IsOwnerSchema.Value;
        }

        if (OwnerList != null && OwnerList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId) > 0)
        {
            _IsOwnerSchema = true;
            return _IsOwnerSchema.Value;
        }

        _IsOwnerSchema = false;
        return _IsOwnerSchema.Value;
    }

    /// <summary>
    /// Same rules as IsOwnerSchema, except that an owner-list entry must also carry CanSeeEconomy.
    /// </summary>
    public bool IsOwnerEconomy()
    {
        if (_IsOwnerEconomy.HasValue)
            return _IsOwnerEconomy.Value;

        if (IxbeDex.CurrentUser.User.UserLevel >= 500)
        {
            _IsOwnerEconomy = true;
            return _IsOwnerEconomy.Value;
        }

        if (OwnerList != null && OwnerList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanSeeEconomy) > 0)
        {
            _IsOwnerEconomy = true;
            return _IsOwnerEconomy.Value;
        }

        _IsOwnerEconomy = false;
        return _IsOwnerEconomy.Value;
    }

    /// <summary>
    /// Builds the wish-schema badges for the current user row and cell for owners. The weekday
    /// number of the cursor plus one is compared with each event's weekday, wrapping 7 to 0: a
    /// Monday cursor (1) lists events dated Tuesday (2), and a Saturday cursor (6) lists Sunday
    /// (0). Classifications 8 and 7 get their own colors and a time label that falls back to the
    /// display date for an all-zero range.
    /// </summary>
    public string GetAvalibleStatus()
    {
        if (DisplayAvaliableSchema && IsOwnerSchema())
        {
            int dayIndex = int.Parse(GetDayOfWeek()) + 1;
            if (dayIndex == 7)
                dayIndex = 0;

            StringBuilder sb = new StringBuilder();
            List<DAL.tblEvent> events = AvalibleEventList.Where(x => (int)x.dateStart.DayOfWeek == dayIndex && x.FkUserId == renderUserId).ToList();
            string tooltip = "class='tooltip' data-offline='offline'";
            string format = "<div style='cursor:default;font-size:9px;color:{3};background:#f1f1f1;padding:1px;' title='{0}' {2} >{1}</div>";
            string color = "#888";

            foreach (DAL.tblEvent evt in events)
            {
                string text = "?";
                string title = "";
                DAL.tblEventType et = evt.tblEventType;
                if (et != null)
                {
                    DAL.tblEventTypeClassification classification = et.tblEventTypeClassification;
                    if (classification != null)
                    {
                        switch (classification.pkId)
                        {
                            case 8:
                                color = "#59AB77";
                                text = et.DisplayDateLable;
                                if (text == "00:00-00:00")
                                    text = et.DisplayDate;
                                break;
                            case 7:
                                color = "#AB5959";
                                text = et.DisplayDateLable;
                                if (text == "00:00-00:00")
                                    text = et.DisplayDate;
                                break;
                            case 6:
                                text = et.DisplayDate;
                                break;
                        }
                    }
                    title = HttpUtility.HtmlEncode(et.DisplayDateLableAndName) + "<br>" + HttpUtility.HtmlEncode(et.Alias);
                }
                // The text is HTML-encoded here, and the title's two parts are encoded separately
                // before being joined with a line break.
                sb.AppendFormat(format, title, HttpUtility.HtmlEncode(text), tooltip, color);
            }

            string result = sb.ToString();
            // An empty placeholder badge keeps the cell the same height when there is no wish
            // event.
            if (string.IsNullOrEmpty(result))
                result = "<div style='font-size:9px;background:#f1f1f1;padding:1px;' >&nbsp;</div>";
            return result;
        }
        return "";
    }

    public string GetAvalibleStatusTitle()
    {
        if (DisplayAvaliableSchema)
            return "<div style='font-size:9px;color:#888;background:#f1f1f1;padding:1px;' >Önskeschema:</div>";
        return "";
    }

    /// <summary>
    /// Returns the cursor's weekday as a number from Sunday 0 to Saturday 6.
    /// </summary>
    public string GetDayOfWeek()
    {
        return ((int)currentDayOfWeek).ToString();
    }

    /// <summary>
    /// An empty cell or the empty placeholder type opens the add menu and anything else opens the
    /// remove menu; the null check comes first, so currentEventType is not read for empty cells.
    /// </summary>
    public string isBoked()
    {
        if (currentEvent == null || currentEventType.DisplayDate == Constants.EMPTY_EVENTTYPE_NAME)
            return "openContextMenuAddEvent";
        return "openContextMenuRemoveEvent";
    }

    public string GetCurrentEventId()
    {
        if (currentEvent != null)
            return currentEvent.pkId;
        return "";
    }

    public string GetEventDescription(string desc)
    {
        if (desc != null && desc.Trim().Length > 0)
            return desc;
        return "";
    }

    public string GetEventDescription()
    {
        if (currentEvent != null && currentEventType != null && !string.IsNullOrEmpty(currentEventType.Alias))
            return currentEventType.Alias;
        return "";
    }

    public string GetEventDescriptionCssClass()
    {
        if (currentEvent != null && currentEventType != null && !string.IsNullOrEmpty(currentEventType.Alias))
            return " hasDescription";
        return "";
    }

    /// <summary>
    /// When every user-row button is hidden, the returned mouseover script turns the children's
    /// clicks into no-ops; otherwise the name is styled as clickable.
    /// </summary>
    public string GetUserMenuStyle()
    {
        string style = " style='text-decoration:underline;cursor:pointer;'  title='Klicka för alternativ' ";
        if (!DisplayUserBtnUserEdit && !DisplayUserBtnUserRemove && !DisplayUserBtnUserRemoveAll && !DisplayUserBtnUserSwap && !DisplayUserBtnUserSwapAll && !DisplayUserBtnUserInfo)
            return " onmouseover=\"$(this).children().attr('onclick','return false;');\" ";
        return style;
    }

    public string AddTooltipCssClass(string cssClass)
    {
        if (currentEvent != null && currentEventType != null && !string.IsNullOrEmpty(currentEventType.Alias))
            return cssClass + " tooltip";
        return cssClass;
    }

    /// <summary>
    /// Appends the literal ".NoAck" with no space when ack times are hidden.
    /// </summary>
    public string AddTooltipCssClassAckTimes(string cssClass)
    {
        if (DisplayAckTimes)
            return cssClass;
        return cssClass + ".NoAck";
    }

    public string AddTooltipCssClassCtx(string cssClass, string desc)
    {
        if (!string.IsNullOrEmpty(desc))
            return cssClass + " tooltip";
        return cssClass;
    }

    /// <summary>
    /// Builds a 15-pixel swatch URL for the event-image handler, with a default color and
    /// background when a template has none.
    /// </summary>
    public string GetBgImageCss(object c, object b)
    {
        string width = "15";
        string height = "15";
        string color = c as string;
        string bgImage = b as string;
        if (string.IsNullOrEmpty(color))
            color = "770e0e";
        if (string.IsNullOrEmpty(bgImage))
            bgImage = "bgE0.png";
        return string.Format("background-image:url(static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3});", color, bgImage, width, height);
    }

    /// <summary>
    /// Builds an 80×35 event image through the image handler. Text is the display date, prefixed
    /// "(F) " with the absence background when the event has an absence and is not itself
    /// classification 2. The time label is blank for an all-zero range, and the type's own
    /// background is used only without absence. An empty cell gets a blank box of the same size.
    /// </summary>
    public string GetBgImage()
    {
        string width = "80";
        string height = "35";
        string time = "";
        if (currentEvent != null && currentEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
        {
            string color = "770e0e";
            string bgImage = "bgE0.png";
            string text = "?";
            string count = currentEvent.Count.ToString();
            if (currentEventType != null)
            {
                if (currentEvent.tblEventAbsence.Count > 0 && currentEventType.tblEventTypeClassification.pkId != 2)
                {
                    text = "(F) " + currentEventType.DisplayDate;
                    bgImage = "bgE3.png";
                }
                else
                    text = currentEventType.DisplayDate;

                if (!string.IsNullOrEmpty(currentEventType.Name))
                    time = currentEventType.DisplayDateLable;
                if (time == "00:00-00:00")
                    time = "";
                if (currentEventType.Color != null)
                    color = currentEventType.Color;
                if (currentEventType.BgImage != null && currentEvent.tblEventAbsence.Count < 1)
                    bgImage = currentEventType.BgImage;
            }
            return string.Format("<img src='static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3}&t={4}&s={5}&lc={6}' />", color, bgImage, width, height, text, time, count);
        }
        return string.Format("<div style='width:{0}px;height:{1}px;'></div>", width, height);
    }

    /// <summary>
    /// Lets the host replace the displayed name for the current user and row.
    /// </summary>
    public string GetUserName(string name)
    {
        if (UserGetName != null)
            UserGetName(renderUserId, RowCount, ref name);
        return name;
    }

    /// <summary>
    /// A missing or non-numeric cookie gives 0, which sorts by name.
    /// </summary>
    public int GetSortUserIndex()
    {
        if (!getSortUserIndex.HasValue)
        {
            HttpCookie cookie = Request.Cookies["UserSortOrder"];
            int index = 0;
            if (cookie != null && cookie.Value != null)
                int.TryParse(cookie.Value, out index);
            getSortUserIndex = index;
        }
        return getSortUserIndex.Value;
    }

    #endregion

    #region Control events

    /// <summary>
    /// Handles client postbacks of the form "command:argument". The text must contain exactly one
    /// colon, so commands that ignore the argument still need it, and an argument containing a
    /// colon drops the whole postback. Many commands read the hidden fields for the target user,
    /// date and event instead of the argument.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        string[] arg = eventArgument.Split(new char[] { ':' });
        if (arg.Length != 2)
            return;

        switch (arg[0])
        {
            case "addEvent":
                if (AddEvent != null)
                {
                    int row = 0;
                    int.TryParse(hbCurrentRow.Value, out row);

                    AddEvent(arg[1], hbCurrentUserDate.Value, hbCurrentUserId.Value, row);
                }
                break;

            // Uses the swap-event hidden field as the source, unlike moveEvent, which uses the
            // current event field.
            case "moveEvent2":
                if (this.MoveEvent != null)
                {
                    this.MoveEvent(hbCurrentEventSwapId.Value, hbCurrentUserDate.Value, hbCurrentUserId.Value);
                }
                break;

            case "moveEvent":
                if (this.MoveEvent != null)
                {
                    this.MoveEvent(hbCurrentEventId.Value, hbCurrentUserDate.Value, hbCurrentUserId.Value);
                }
                break;

            case "swapEvent":
                if (this.SwapEvent != null)
                {
                    this.SwapEvent(hbCurrentEventId.Value, hbCurrentEventSwapId.Value);
                }
                break;

            case "removeEvent":
                if (RemoveEvent != null)
                {
                    RemoveEvent(hbCurrentEventId.Value);
                }
                break;

            case "editEvent":
                if (EditEvent != null)
                {
                    EditEvent(arg[1]);
                }
                break;

            case "sendJobRequest":
                if (SendJobbRequest != null)
                    SendJobbRequest(this.CurrentDate);
                break;

            case "sendUserChangeRequest":
                if (SendUserChangeRequest != null)
                    SendUserChangeRequest(arg[1]);
                break;
            case "sendUserSwapEventRequest":
                if (SendUserSwapEvent != null)
                    SendUserSwapEvent(arg[1]);
                break;

            case "addUsers":
                AddUsers();
                break;

            case "removeUser":
                RemoveUserEvents(arg[1]);
                break;

            // The row count is clamped to 1–52: "80" gives 52, and a non-numeric value becomes 0
            // through TryParse and is raised to 1.
            case "addRollByOneUser":
                int rows = 1;
                int.TryParse(arg[1], out rows);
                if (rows > 52)
                    rows = 52;
                if (rows < 1)
                    rows = 1;
                AddRollByOneUser(rows);
                break;

            case "bookEventByUser":
                BookEventByUser();
                break;

            case "bookEventForUser":
                // A non-numeric argument becomes 0, which is JobbRequest.
                int bookType = 0;
                int.TryParse(arg[1], out bookType);
                BookEventForUser((BookType)bookType);
                break;

            case "createGenericAndAddEvent":
                // bool.Parse throws for anything other than true or false.
                CreateGenericEventTypeAndAddEvent(bool.Parse(arg[1]));
                break;

            case "manageAvailability":
                ManageAvaliability(arg[1].ToString());
                break;

            case "addAbsence":
                AddAbsence(arg[1]);
                break;
            case "copyUser":
                SwapUserEvents(arg[1], false, false);
                break;

            case "swapUserAllUpcomingForSchema":
                SwapUserAllUpcomingEvents(true);
                break;

            case "swapUser":
                SwapUserEvents(arg[1], true, false);
                break;

            // Re-renders after the host moves the user so the changed order is bound in this
            // response.
            case "moveUserUp":
                if (MoveUser != null)
                    MoveUser(arg[1], true);
                RenderEvents();
                break;

            case "moveUserDown":
                if (MoveUser != null)
                    MoveUser(arg[1], false);
                RenderEvents();
                break;

            case "showAckTimes":
                int.TryParse(arg[1].ToString(), out _showAckTime);
                Session["_showAckTime"] = _showAckTime;
                RenderEvents();
                break;

            // The session flag stored here is what DisplayAvaliableSchema reads during the
            // following render.
            case "toggleAvaliableSchema":
                bool showAvSchema = bool.Parse(arg[1]);
                Session["ShowAvaliableSchema"] = showAvSchema;
                RenderEvents();
                break;

            // DisplayAckTimes reads this session key during the render that follows.
            case "toggleAckTimes":
                bool showAckTime = bool.Parse(arg[1]);
                Session["ShowAckTimes"] = showAckTime;
                RenderEvents();
                break;

            case "confirmHolidayRequest":
                string cucEventId = arg[1].ToString();
                ConfirmHolidayRequest(cucEventId);
                break;
        }
    }

    private void ConfirmHolidayRequest(string eventId)
    {
    }

    /// <summary>
    /// Builds an unsaved custom availability event type from the availability form fields.
    /// Classification 4 always starts at 08:00. TimeUnit is the span in minutes, adding a day when
    /// the end is earlier, so 22:00 to 06:00 gives 480. It returns null when the times cannot be
    /// combined into dates, while Convert.ToDateTime throws on unreadable form values before that.
    /// </summary>
    DAL.tblEventType GenerateEventTypeForAvailability(int eventtypeClass)
    {
        DAL.tblEventType et = new DAL.tblEventType();
        et.IsCustom = true;
        if (eventtypeClass == 4)
            et.TimeStart = new TimeSpan(8, 0, 0);
        else
            et.TimeStart = Convert.ToDateTime(Request.Form["timePickerStart_hf"]).TimeOfDay;
        et.TimeEnd = Convert.ToDateTime(Request.Form["timePickerEnd_hf"]).TimeOfDay;
        et.Name = Request.Form["tbAvailName"];
        et.Alias = Request.Form["tbAvailAlias"];
        et.Color = Request.Form["tbAvailColor"];
        et.BreakInMinutes = 0;
        et.BreakStartTime = null;
        et.tblEventTypeClassification = new DAL.tblEventTypeClassification()
        {
            pkId = eventtypeClass
        };
        DateTime start;
        DateTime stop;
        if (DateTime.TryParse("2001-01-01 " + et.TimeStart, out start) && DateTime.TryParse("2001-01-01 " + et.TimeEnd, out stop))
        {
            if (stop < start)
                stop = stop.AddDays(1);
            et.TimeUnit = (int)(stop - start).TotalMinutes;
        }
        else
            return null;
        return et;
    }
    /// <summary>
    /// Saves a wish-schema entry. A non-integer status field makes the whole call do nothing. When
    /// an event id is given, the old event is deleted if the current user owns it or owns the
    /// schema, and its classification replaces the form value. A new event type is then created,
    /// and the entry is added for one day, through AddEvent for classification 4 not on all
    /// schemas, or for each day of a range.
    /// </summary>
    private void ManageAvaliability(string eventId)
    {
        int boxValue = 0;
        if (Int32.TryParse(Request.Form["tbAvailStatus"].ToString(), out boxValue))
        {
            if (!string.IsNullOrEmpty(eventId))
            {
                DAL.tblEvent delEvent = sm.RetriveEvent(eventId);
                if (delEvent != null && (delEvent.FkUserId == IxbeDex.CurrentUser.User.pkId || IsOwnerSchema()))
                {
                    boxValue = delEvent.tblEventType.FkEventTypeClassificationId;
                    sm.DeleteEvent(delEvent);
                }
            }

            string eventTypeId = "";
            DAL.tblEventType et = GenerateEventTypeForAvailability(boxValue);
            if (et != null)
            {
                bool isOnAllSchemas = !string.IsNullOrEmpty(Request.Form["cbOnAllSchemas"]);
                if (sm.CreateEventType(et, IxbeDex.CurrentUser.CompanyId, ref eventTypeId))
                {
                    int row = 0;
                    int.TryParse(hbCurrentRow.Value, out row);

                    if (et.tblEventTypeClassification.pkId == 4 && !isOnAllSchemas)
                    {
                        AddEvent(eventTypeId, hbCurrentUserDate.Value, hbCurrentUserId.Value, row);
                        return;
                    }

                    // Missing start or stop dates fall back to the clicked date, so without both
                    // pickers the single-day path below is taken.
                    string startDate = !string.IsNullOrEmpty(Request.Form["dpStart"]) ? Request.Form["dpStart"] + " 00:00:00" : hbCurrentUserDate.Value;
                    string stopDate = !string.IsNullOrEmpty(Request.Form["dpStop"]) ? Request.Form["dpStop"] + " 00:00:00" : hbCurrentUserDate.Value;
                    string selectedDate = hbCurrentUserDate.Value;

                    if ((startDate == selectedDate && stopDate == selectedDate) || string.IsNullOrEmpty(startDate))
                    {
                        AddEventToAvaliableSchema(eventTypeId, selectedDate, hbCurrentUserId.Value, row);
                        return;
                    }

                    DateTime from;
                    DateTime to;
                    // A range needs a stop after the start. Each day gets an event on the
                    // company's availability schema, and the loop stops after 101 days before
                    // redirecting with a success message.
                    if (DateTime.TryParse(startDate, out from) && DateTime.TryParse(stopDate, out to) && to > from)
                    {
                        DAL.tblSchema availableSchema = sm.GetAvailableSchema(IxbeDex.CurrentUser.CompanyId);
                        DateTime day = from;
                        int dayCount = 0;
                        while (day <= to)
                        {
                            DAL.tblEvent msg = GenerateEventForAvailability(eventTypeId, availableSchema, day);
                            if (msg != null)
                            {
                                string errorMsg = "";
                                if (sm.CreateEvent(msg, ref eventId, ref errorMsg, false))
                                {
                                    string textLog = string.Format("{0} har lagt till ett nytt pass till önskeschema ({1}) ", IxbeDex.CurrentUser.User.FullName, msg.FkEventTypeId);
                                    BL.EventLogManager.Instance.AddLogInsert(textLog, "");
                                }
                            }
                            day = day.AddDays(1);
                            dayCount++;
                            if (dayCount > 100)
                                break;
                        }
                        GlobalFunctions.RedirectSuccess();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Creates an event for the avaliability schema.
    /// </summary>
    private DAL.tblEvent GenerateEventForAvailability(string eventTypeId, DAL.tblSchema schema, DateTime startDate)
    {
        // Builds an unsaved row-0 event for the current user whose related entities carry only
        // their keys.
        DAL.tblEvent msg = new DAL.tblEvent()
        {
            Body = "normal",
            Subject = "normal",
            dateEnd = startDate,
            dateStart = startDate,
            tblSchema = new DAL.tblSchema() { pkId = schema.pkId },
            tblEventType = new DAL.tblEventType() { pkId = eventTypeId },
            tblUsers = new DAL.tblUsers() { pkId = IxbeDex.CurrentUser.User.pkId },
            tblUsersCreateBy = new DAL.tblUsers() { pkId = IxbeDex.CurrentUser.User.pkId },
            row = 0
        };
        return msg;
    }

    /// <summary>
    /// Starts the swap from today when the selected date is today or earlier, and from the selected
    /// date when it lies in the future. The user to replace and the new user come from form fields.
    /// </summary>
    private void SwapUserAllUpcomingEvents(bool removeOld)
    {
        var tillDate = DateTime.Today;
        if (!(CurrentState.SelectedDate <= tillDate && CurrentState.SelectedDate < (tillDate.AddDays(8))))
            tillDate = CurrentState.SelectedDate;
        string newUserId = Request.Form["ddlUsers"];
        string curUserId = Request.Form["uid"];

        var eventIds = sm.GetEventIdFromSchemaIdAndUserIdAndStartDate(CurrentSchema.pkId, curUserId, tillDate);

        /// Do swap...
        if (SwapUser != null)
            SwapUser(eventIds, newUserId, removeOld, true);

        /// Refresh..
        this.RenderEvents();
    }

    /// <summary>
    /// Splits the comma-separated ids and drops empty entries, so a trailing comma is harmless; the
    /// form's ddlUsers value is the receiving user.
    /// </summary>
    private void SwapUserEvents(string eventIds, bool removeOld, bool swapUpcomingEvents)
    {
        string newUserId = Request.Form["ddlUsers"];
        var listOfEvents = eventIds.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList();
        /// Do swap...
        if (SwapUser != null)
            SwapUser(listOfEvents, newUserId, removeOld, false);

        /// Refresh..
        this.RenderEvents();
    }

    /// <summary>
    /// Either books an absence or edits one, depending on the event id and absence type. Without an
    /// event id, or with a type above 2, it creates a zero-length absence event type and one
    /// absence event per day: one day for other types, five days from the selected date for type 3,
    /// and the inclusive From–To range for type 4. Otherwise it updates or removes the absence on
    /// the existing event. It always ends by redirecting to the same URL.
    /// </summary>
    private void AddAbsence(string eventId)
    {
        string doYouWantToSubscribeOtherEvents = Request.Form["hfHadOriginEvent"];
        string AbsenceId = Request.Form["selAbsence"];
        string AbsenceType = Request.Form["selAbsenceType"];
        string absenceName = Request.Form["hfAbsenceName"];
        string FromDate = Request.Form["from"];
        string ToDate = Request.Form["to"];
        int iterations = 1;
        int AbsenceIdInt = 0;
        Int32.TryParse(AbsenceId, out AbsenceIdInt);
        DateTime from = DateTime.Today;
        DateTime to = DateTime.Today;
        // Int32.Parse throws when an event id is given and the absence type is not numeric.
        if (eventId == "" || (eventId != "" && Int32.Parse(AbsenceType) > 2))
        {
            if (!string.IsNullOrEmpty(AbsenceId))
            {
                #region Time tab
                if (AbsenceType == "4")
                {
                    if (DateTime.TryParse(FromDate, out from) && DateTime.TryParse(ToDate, out to))
                    {
                        // The range is inclusive, so From equal to To gives one day.
                        iterations = (to.Subtract(from).Days + 1);
                        if (iterations < 0)
                            iterations = 1;
                    }
                }
                else if (AbsenceType == "3")
                {
                    from = CurrentState.SelectedDate;
                    iterations = 5;
                }
                DAL.tblEventType et = new DAL.tblEventType();
                et.IsCustom = true;
                et.TimeStart = new TimeSpan(00, 00, 00);
                et.TimeEnd = new TimeSpan(00, 00, 00);

                if (AbsenceType == "1")
                {
                    et.TimeStart = TimeSpan.Parse(Request.Form["tpAbsenceStartTime_hf"]);
                    et.TimeEnd = TimeSpan.Parse(Request.Form["tpAbsenceEndTime_hf"]);
                }

                if (!string.IsNullOrEmpty(absenceName))
                    et.Name = absenceName;
                else
                    et.Name = "";
                et.Color = GlobalEnums.SystemColors.Absence;
                et.BgImage = GlobalEnums.SystemBackgroundImage.Absence;
                et.BreakInMinutes = null;
                et.Alias = "";
                et.TimeUnit = 0;
                et.tblEventTypeClassification = new DAL.tblEventTypeClassification() { pkId = 2 };

                string eventTypeId = "";
                if (sm.CreateEventType(et, IxbeDex.CurrentUser.CompanyId, ref eventTypeId))
                {
                    // Weekends are skipped for types 3 and 4: a Monday-to-Sunday range runs seven
                    // iterations and books five days, and type 3 starting on a Wednesday books
                    // only Wednesday to Friday.
                    for (int i = 0; i < iterations; i++)
                    {
                        bool saveWeekend = false;
                        DateTime currentDate = DateTime.Today;
                        if (AbsenceType == "4" || AbsenceType == "3")
                        {
                            currentDate = from.AddDays(i);
                            if (currentDate.DayOfWeek == DayOfWeek.Saturday || currentDate.DayOfWeek == DayOfWeek.Sunday)
                                saveWeekend = true;
                        }
                        else
                        {
                            DateTime.TryParse(hbCurrentUserDate.Value, out currentDate);
                        }
                        if (!saveWeekend)
                        {
                            DAL.tblEvent msg = new DAL.tblEvent()
                            {
                                Body = "absence",
                                Subject = "absence",
                                dateEnd = currentDate,
                                dateStart = currentDate,
                                tblSchema = new DAL.tblSchema() { pkId = CurrentState.SelectedSchema },
                                tblEventType = new DAL.tblEventType() { pkId = eventTypeId },
                                tblUsers = new DAL.tblUsers() { pkId = hbCurrentUserId.Value },
                                tblUsersCreateBy = new DAL.tblUsers() { pkId = IxbeDex.CurrentUser.User.pkId },
                                row = 0
                            };
                            string errorMsg = "";
                            // CreateEvent writes the new id into eventId, which is then used to
                            // attach the absence to that event.
                            if (sm.CreateEvent(msg, ref eventId, ref errorMsg, true))
                            {
                                this.UpdateEventAddAbsence(eventId, AbsenceIdInt, et.TimeEnd, et.TimeStart);
                                string textError = string.Format("{0} har lagt till ett nytt pass ({1}) ", IxbeDex.CurrentUser.User.FullName, msg.FkEventTypeId);
                                BL.EventLogManager.Instance.AddLogInsert(textError, "");
                                GlobalFunctions.AppendSuccessMessage("Bokning den " + currentDate.ToString("yyyy-MM-dd") + " är genomförd.");
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(errorMsg))
                                    GlobalFunctions.AppendDefaultErrorMessage();
                                else
                                    GlobalFunctions.AppendErrorMessage(errorMsg);
                            }
                        }
                    }
                }
                else
                    GlobalFunctions.AppendDefaultSuccessMessage();
                #endregion
            }
        }
        else
        {
            #region Remove tab
            // Detaching the event from its repeater item comes first, so the following absence
            // change or removal is not tied to the repeating template.
            DAL.tblEvent tmpEvent = sm.RetriveEvent(eventId);
            if (tmpEvent != null && tmpEvent.fkSchemaRepeaterItemId != null)
            {
                tmpEvent.fkSchemaRepeaterItemId = "";
                sm.UpdateEvent(tmpEvent);
            }
            // A positive absence id attaches that absence, a hadOriginEvent value of "1" removes
            // the event's absence, and anything else removes the event itself through the host.
            if (AbsenceIdInt > 0)
                this.UpdateEventAddAbsence(eventId, AbsenceIdInt, null, null);
            else if (!string.IsNullOrEmpty(doYouWantToSubscribeOtherEvents) && doYouWantToSubscribeOtherEvents == "1")
                sm.RemoveEventAbsence(eventId);
            else if (RemoveEvent != null)
                RemoveEvent(hbCurrentEventId.Value);
            GlobalFunctions.SetDefaultSuccessMessage();

            #endregion
        }
        Response.Redirect(Request.RawUrl);
    }

    /// <summary>
    /// Builds the absence record for an event and saves it. Times come from the caller, or from the
    /// event-type hidden fields when none are given. Type "2" marks the whole event as absent. With
    /// an origin event, any absence other than id 1 takes its times from the absence pickers. The
    /// minutes are the span minus the posted break, floored at 0, so if the helper returns 240 for
    /// 08:00–12:00 a 30-minute break leaves 210.
    /// </summary>
    private bool UpdateEventAddAbsence(string eventId, int absenceId, TimeSpan? eventTypeEndTime, TimeSpan? eventTypeStartTime)
    {
        string AbsenceType = Request.Form["selAbsenceType"];
        DAL.tblEventAbsence tmpAbsance = new DAL.tblEventAbsence
        {
            tblAbsence = new DAL.tblAbsence() { pkId = absenceId },
            tblEvent = new DAL.tblEvent() { pkId = eventId }
        };
        if (!eventTypeEndTime.HasValue)
        {
            tmpAbsance.stopTime = Convert.ToDateTime(Request.Form["hfEventTypeTimeEnd"]).TimeOfDay;
            tmpAbsance.startTime = Convert.ToDateTime(Request.Form["hfEventTypeTimeStart"]).TimeOfDay;
        }
        else
        {
            tmpAbsance.stopTime = eventTypeEndTime;
            tmpAbsance.startTime = eventTypeStartTime;
        }

        if (AbsenceType == "2")
            tmpAbsance.isWholeEvent = true;
        else
            tmpAbsance.isWholeEvent = false;
        if (absenceId == 1)
        {
            tmpAbsance.timeInMinutes = 0;
            if (Request.Form["hfHadOriginEvent"] != null && !string.IsNullOrEmpty(Request.Form["hfHadOriginEvent"].ToString()) && Request.Form["hfHadOriginEvent"].ToString() == "1")
                tmpAbsance.hadOriginEvent = true;
            else
                tmpAbsance.hadOriginEvent = false;
        }
        else
        {
            if (Request.Form["hfHadOriginEvent"] != null && !string.IsNullOrEmpty(Request.Form["hfHadOriginEvent"].ToString()) && Request.Form["hfHadOriginEvent"].ToString() == "1")
            {
                tmpAbsance.startTime = Convert.ToDateTime(Request.Form["tpAbsenceStartTime_hf"]).TimeOfDay;
                tmpAbsance.stopTime = Convert.ToDateTime(Request.Form["tpAbsenceEndTime_hf"]).TimeOfDay;
                tmpAbsance.hadOriginEvent = true;
            }
            else
            {
                tmpAbsance.hadOriginEvent = false;
            }
        }
        // Missing times or an unparsable break land in the catch and leave the absence at 0
        // minutes.
        try
        {
            tmpAbsance.timeInMinutes = DateHelper.GetTimeInMinutesFromTimeSpan((TimeSpan)tmpAbsance.startTime, (TimeSpan)tmpAbsance.stopTime);

            //  Calculating minus breaks..
            if (Request.Form["hfEventBreakInMinutes"] != null && !string.IsNullOrEmpty(Request.Form["hfEventBreakInMinutes"].ToString()))
                tmpAbsance.timeInMinutes -= Int32.Parse(Request.Form["hfEventBreakInMinutes"].ToString());

            if (tmpAbsance.timeInMinutes < 0)
                tmpAbsance.timeInMinutes = 0;
        }
        catch
        {
            tmpAbsance.timeInMinutes = 0;
        }

        return sm.UpdateEventAddAbsence(tmpAbsance);
    }

    /// <summary>
    /// Creates an event type from the template form and adds it to the clicked cell. Non-custom
    /// types not saved on all schemas belong to the selected schema. TimeUnit is the span minus the
    /// break, adding a day when the end is not later than the start: 22:00–06:00 with a 30-minute
    /// break gives 450, and equal times give 1440 minus the break.
    /// </summary>
    private void CreateGenericEventTypeAndAddEvent(bool isCustom)
    {
        string eventTypeId = "";
        DAL.tblEventType et = new DAL.tblEventType();
        et.IsCustom = isCustom;
        et.TimeStart = Convert.ToDateTime(Request.Form["timePickerStart_hf"]).TimeOfDay;
        et.TimeEnd = Convert.ToDateTime(Request.Form["timePickerEnd_hf"]).TimeOfDay;
        et.Name = Request.Form["tbName"];
        et.Color = Request.Form["ctrlColorPicker1_hf"];
        et.isActive = true;
        bool isSaveOnAllSchemas = Request.Form["cbSaveOnAllSchema"] == "on" ? true : false;
        if (!et.IsCustom && !isSaveOnAllSchemas)
            et.tblSchema = new DAL.tblSchema() { pkId = CurrentState.SelectedSchema };
        string accountableItems = Request.Form["hfAccountable"];
        sm.SetAccountableFKs(accountableItems, et);
        if (!string.IsNullOrEmpty(Request.Form["tbBreakInMinutes"]))
            et.BreakInMinutes = Convert.ToInt32(Request.Form["tbBreakInMinutes"]);
        else
            et.BreakInMinutes = 0;

        TimeSpan BreakStartTime = TimeSpan.Zero;
        TimeSpan.TryParse(Request.Form["tpBrakeStartTime_hf"], out BreakStartTime);
        et.Alias = Request.Form["tbAlias"];
        DateTime start; DateTime stop;
        DateTime.TryParse("2001-01-01 " + et.TimeStart, out start);
        DateTime.TryParse("2001-01-01 " + et.TimeEnd, out stop);
        if (stop <= start)
            stop = stop.AddDays(1);
        et.TimeUnit = (int)(stop - start).TotalMinutes - (int)(et.BreakInMinutes ?? 0);

        // The break must lie entirely inside the working time; if the overlap in minutes differs
        // from its length, the break is moved to the start time and an error message is set, but
        // the type is still created.
        if (et.BreakInMinutes > 0)
        {
            et.BreakStartTime = BreakStartTime;
            var timeRangeEvent = new TimeRange(BreakStartTime, BreakStartTime.Add(new TimeSpan(0, (int)et.BreakInMinutes, 0)));
            var timeRangeEventType = new TimeRange((TimeSpan)et.TimeStart, (TimeSpan)et.TimeEnd);
            double samePailes = TimeRange.GetMatchingMinutes(timeRangeEvent, timeRangeEventType, false);
            if ((int)et.BreakInMinutes != Convert.ToInt32(samePailes))
            {
                et.BreakStartTime = (TimeSpan)et.TimeStart;
                GlobalFunctions.SetErrorMessage("Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.");
            }
        }
        else
            et.BreakStartTime = null;

        /// To RGB in form of HexaDecimal
        if (et.Color.Contains("#"))
            et.Color = et.Color.Replace("#", "");
        /// Try to create generic eventType..
        if (sm.CreateEventType(et, IxbeDex.CurrentUser.CompanyId, ref eventTypeId))
        {
            // Reloads the template list so the new type appears in the repeater bound on this
            // request.
            LoadEventTypes();
            if (AddEvent != null)
            {
                int row = 0;
                int.TryParse(hbCurrentRow.Value, out row);

                AddEvent(eventTypeId, hbCurrentUserDate.Value, hbCurrentUserId.Value, row);
            }
        }
    }

    /// <summary>
    /// Books the request event by moving it to the logged-in user, then re-renders.
    /// </summary>
    private void BookEventByUser()
    {
        if (this.MoveEvent != null)
        {
            this.MoveEvent(hbCurrentEventId.Value, hbCurrentUserDate.Value, IxbeDex.CurrentUser.User.pkId);
        }
        RenderEvents();
    }

    /// <summary>
    /// Adds the chosen user to the selection so their row appears, then moves a job-request event
    /// to them or clones a staff-needs event for them. The collection is assigned back to itself so
    /// the CurrentState setter runs.
    /// </summary>
    private void BookEventForUser(BookType bookType)
    {
        string userId = Request.Form["ddlUsers"];

        if (!CurrentState.SelectedUsers.Contains(userId))
            CurrentState.SelectedUsers.Add(userId);
        CurrentState.SelectedUsers = CurrentState.SelectedUsers;

        switch (bookType)
        {
            case BookType.JobbRequest:
                if (this.MoveEvent != null)
                {
                    this.MoveEvent(hbCurrentEventId.Value, hbCurrentUserDate.Value, userId);
                }
                break;
            case BookType.StaffNeeds:
            default:

                if (this.CloneEvent != null)
                {
                    this.CloneEvent(hbCurrentEventId.Value, hbCurrentUserDate.Value, userId);
                }
                break;
        }
        RenderEvents();
    }

    /// <summary>
    /// Gives a user the requested number of rows. A user who is not yet selected replaces the whole
    /// selection, after the host is told to clear its cached event ids; an already selected user
    /// gets rows added to the existing ones. Asking for three rows adds the id three times, which
    /// RenderEvents and SetRenderUserId turn into rows 0 to 2.
    /// </summary>
    private void AddRollByOneUser(int rows)
    {
        string userId = Request.Form["ddlUsers"];

        //clear cache if the user is not selected yet
        if (this.SelectedUserList.Count(u => u.pkId == userId) == 0)
        {
            if (ClearEventList != null) ClearEventList();
        }

        if (!CurrentState.SelectedUsers.Contains(userId))
            CurrentState.SelectedUsers = new StringCollection();

        if (!string.IsNullOrEmpty(userId))
        {
            for (int x = 0; x < rows; x++)
                CurrentState.SelectedUsers.Add(userId);
        }
        CurrentState.SelectedUsers = CurrentState.SelectedUsers;
        RenderEvents();
    }

    /// <summary>
    /// Adds each id from the comma-separated checkbox field, skipping empty entries, and stores the
    /// selection again through the setter.
    /// </summary>
    private void AddUsers()
    {
        string usersToAdd = Request.Form["cbUsersToAdd"];
        if (!string.IsNullOrEmpty(usersToAdd))
        {
            foreach (string uId in usersToAdd.Split(new char[] { ',' }))
                if (uId.Length > 0)
                    CurrentState.SelectedUsers.Add(uId);
            CurrentState.SelectedUsers = CurrentState.SelectedUsers;
        }

        RenderEvents();
    }

    /// <summary>
    /// Expects "flag|userId|id1,id2|index". Convert.ToBoolean throws on a bad flag, a non-numeric
    /// index arrives as 0 because TryParse overwrites the initial -1, and a different number of
    /// parts skips the removal but still re-renders.
    /// </summary>
    private void RemoveUserEvents(string data)
    {
        string[] newData = data.Split(new char[] { '|' });

        if (newData.Length == 4)
        {
            bool removeUpcomingEvents = Convert.ToBoolean(newData[0]);
            string userId = newData[1];
            List<string> eventId = newData[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            int index = -1;
            int.TryParse(newData[3], out index);

            if (RemoveUser != null)
                RemoveUser(eventId, userId, removeUpcomingEvents, index);
        }

        RenderEvents();
    }
    #endregion
}
