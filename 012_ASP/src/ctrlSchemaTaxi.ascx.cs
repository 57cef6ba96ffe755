/*
 * Renders one month of the current taxi schedule as a grid, with a row per object and a column per
 * day. Page_Load works out the month from CurrentState, loads that month's events for the schedule
 * on first access, builds the row list and binds the repeater. The row and cell helpers share
 * mutable fields, so their call order matters: SetRenderObjectId picks the row's object, and
 * InnerEvents picks that object's events for a day and resets a cursor.
 * GetEventFromObjectIdAndDate then advances the cursor and sets currentEvent and currentEventType,
 * which the CSS, image and tooltip helpers read. Ownership, from user level or owner mappings,
 * decides which cells and objects are clickable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Transactions;

using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;

public class ctrl_taxi_ctrlSchemaTaxi : System.Web.UI.UserControl
{
    protected Panel pnlEmptySchema;
    protected Repeater repObjectList;
    protected ctrl_ContextMenu_ctrlContextMenuBookableItemSchema ctrlContextMenu1;

    /// <summary>
    /// Typed view of the request's profile; the cast fails if Context.Profile is not a
    /// DefaultProfile.
    /// </summary>
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    #region properties

    public string SelectedMonth { get; set; }
    /// <summary>
    /// Object id of the row being rendered, set by SetRenderObjectId and read by InnerEvents to
    /// filter events.
    /// </summary>
    public string renderObjectId = "";
    /// <summary>
    /// Header colspan as a string; stays "0" until Page_Load runs.
    /// </summary>
    public string numCols = "0";

    #endregion

    #region initialize

    SchemaManager sm = SchemaManager.Instance;
    ObjectManager om = new ObjectManager();

    public DateTime StartDate;
    public DateTime EndDate;

    public tblEvent currentEvent;
    public tblEventType currentEventType;

    public int numDays;

    public string rawUrl;


    /// <summary>
    /// Clears the session's selected objects when the request comes from a different page, so a
    /// selection made elsewhere does not carry over. No referrer means nothing is cleared.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        if (Request.UrlReferrer != null)
        {
            string referringPage = System.IO.Path.GetFileNameWithoutExtension(Request.UrlReferrer.LocalPath).ToLower();
            rawUrl = System.IO.Path.GetFileNameWithoutExtension(Request.RawUrl).ToLower();

            switch (rawUrl)
            {
                // On this page the current name is replaced by the referrer's, so the comparison
                // below is always equal and the selection is kept.
                case "bookableitemschema":
                    rawUrl = referringPage;
                    break;
                default:
                    break;
            }

            if (referringPage != rawUrl)
                Session.Remove("SelectedObjects");
        }

        base.OnInit(e);
    }

    public List<tblEventType> eventTypeList;

    #endregion

    #region page initialize

    protected void Page_Load(object sender, EventArgs e)
    {
        //Calculate and set param
        numDays = DateTime.DaysInMonth(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month);
        // The day count comes from the selected month. One column is added for the vehicle name, so
        // a 31-day month gives "32".
        numCols = (numDays + 1).ToString();

        //Set current month and dates
        SelectedMonth = CurrentState.SelectedMonth;
        DateTime selectedDate = CurrentState.SelectedDateByMonth;

        // StartDate is the 1st of the selected month and EndDate is numDays later, which is the
        // 1st of the next month. EventList uses these bounds, so they must be set before its first
        // access.
        StartDate = new DateTime(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month, 1);
        EndDate = StartDate.AddDays(numDays);

        SetDate(StartDate);
        // Must run after SetDate and the StartDate/EndDate assignments, because it triggers the
        // lazy EventList load.
        LoadObjectsAndEvents();

        // The one context menu of the grid gets an event not yet chosen: its items act on the shift the script
        // opened it on (CurrentEvent).
        ctrlContextMenu1.currentEvent = new tblEvent();
        ctrlContextMenu1.DataBind();
    }

    private void LoadEventTypes()
    {
        // Keeps a type only if its name differs from the empty-type constant and it is active; the
        // empty type is excluded whatever its isActive value.
        eventTypeList = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(e => (e.Name != Constants.EMPTY_EVENTTYPE_NAME ? e.isActive : false)).ToList();
    }

    List<tblObject> selectedObjectList;
    List<tblSchemaOwnerMapping> _OwnerList;

    //Render function. Day * Cols
    private void LoadObjectsAndEvents()
    {
        // Builds DayList, then the row list: objects with events in the month that are not
        // selected, followed by every selected object, even one with no events.
        LoadDays();
        var _E = EventList;
        
        // Distinct is needed because SelectedObjects can repeat an id; the getter also overwrites
        // this same field.
        selectedObjectList = SelectedObjectList.Distinct().ToList();


        // The join keeps objects with at least one event, and the where clause drops those already
        // in the selected list, matched by pkId, so no object appears twice.
        var objList = (from u in ObjectList
                       join e in EventList on u.pkId equals e.FkObjectId
                       where selectedObjectList.FirstOrDefault(x => x.pkId == u.pkId) == null
                       select new { u = u, e = e })
                       .Select(a => a.u)
                       .Distinct()
                       .ToList();

        objList = objList.Concat(selectedObjectList).ToList();

        repObjectList.DataSource = objList;
        repObjectList.DataBind();


        // With no rows, the empty-schedule panel is shown instead of the grid.
        if (objList.Count() == 0)
        {
            pnlEmptySchema.Visible = true;
            return;
        }

        pnlEmptySchema.Visible = false;
    }

    public int RowCount;

    //generates array to loop upon when rendering columnheaders (date) and row data
    public ArrayList DayList { get; set; }


    /// <summary>
    /// Produces numDays strings from CurrentMonth, for example "yyyy-MM-dd" for the 1st through the
    /// 30th of a 30-day month. They are the per-day values the cell helpers parse back with
    /// DateTime.Parse.
    /// </summary>
    private void LoadDays()
    {
        DayList = new ArrayList();

        for (int i = 0; i < numDays; i++)
            DayList.Add(CurrentMonth.AddDays(i).ToString("yyyy-MM-dd"));
    }

    #endregion


    #region eventRender

    int currentDayOfMonth;

    DateTime currentDate;
    int currentEventIndex;
    List<tblEvent> innerEventsList;

    /// <summary>
    /// Returns the events of the current row's object on the given day, sorted by start time, and
    /// resets the cursor that GetEventFromObjectIdAndDate advances. Only day and month are
    /// compared, so the year comes from EventList's StartDate–EndDate range.
    /// </summary>
    public List<tblEvent> InnerEvents(object date)
    {
        currentEventIndex = 0;
        innerEventsList = null;

        currentDate = DateTime.Parse(date.ToString());
        currentDayOfMonth = currentDate.Day;

        innerEventsList = EventList.Where(e =>
                                    e.FkObjectId == renderObjectId &&
                                    e.dateStart.Day == currentDayOfMonth &&
                                    e.dateStart.Month == CurrentMonth.Month).ToList();

        try
        {
            innerEventsList = innerEventsList.OrderBy(x => x.dateStart).ToList();
        }
        catch (Exception) { }

        //adds a nullevent for days of month with no event, to make number will fit
        if (innerEventsList.Count == 0)
        {
            // The placeholder's pkId "-1" is filtered out again by GetEventFromObjectIdAndDate, so
            // an empty day yields one pass with a null currentEvent.
            innerEventsList.Add(new tblEvent() { pkId = "-1", Subject = "nullEvent" });
        }

        return innerEventsList;
    }

    /// <summary>
    /// Maps the ids in CurrentState.SelectedObjects to objects in their stored order. Ids not among
    /// this month's objects are fetched one by one through ObjectManager.
    /// </summary>
    public List<tblObject> SelectedObjectList
    {
        get
        {
            selectedObjectList = new List<tblObject>();

            foreach (var uId in CurrentState.SelectedObjects)
            {
                if (ObjectList != null)
                {
                    var tempObj = ObjectList.FirstOrDefault(x => x.pkId == uId);

                    if (tempObj != null)
                        selectedObjectList.Add(tempObj);

                    else
                    {
                        var tmpObj = om.RetriveObject(uId);
                        selectedObjectList.Add(tmpObj);
                    }
                }
            }

            return selectedObjectList;
        }
    }

    bool? _IsOwnerSchema = null;

    /// <summary>
    /// The result is cached in _IsOwnerSchema, so it is computed once per control instance however
    /// often the cell helpers ask.
    /// </summary>
    public bool IsOwnerSchema()
    {
        if (_IsOwnerSchema != null)
            return _IsOwnerSchema.Value;

        // A user level of 500 or more makes the user an owner; a null level fails the comparison
        // and falls through to the owner-mapping check.
        int? userLevel = ((tblUsers)IxbeDex.CurrentUser.User).UserLevel;

        //if user has access to "Admin Taxi", sign owner.
        if (userLevel >= 500 && userLevel != null)
        {
            _IsOwnerSchema = true;
            return _IsOwnerSchema.Value;
        }

        // Otherwise the current user counts as owner only if some owner mapping of the current
        // schedule carries their pkId.
        if (OwnerList != null)
        {
            if (OwnerList.Count(u => u.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId) > 0)
            {
                _IsOwnerSchema = true;
                return _IsOwnerSchema.Value;
            }
        }

        _IsOwnerSchema = false;
        return _IsOwnerSchema.Value;
    }

    /// <summary>
    /// Loaded on first read; while CurrentSchema is null it stays null and the load is tried again
    /// on the next read.
    /// </summary>
    public List<tblSchemaOwnerMapping> OwnerList
    {
        get
        {
            if (_OwnerList == null && CurrentSchema != null)
                _OwnerList = sm.GetOwnersFromSchemaId(CurrentSchema.pkId);

            return _OwnerList;
        }
        set { _OwnerList = value; }
    }

    public string GetEmptySchemaMsg()
    {
        // Only owners see the hint to add objects to the schedule and then place shifts on them;
        // others get an empty string.
        if (IsOwnerSchema())
        {
            return "Börja med att lägga till objekt på schemat, och efter det lägg ut pass på objektet.<br />";
        }
        return "";
    }

    /// <summary>
    /// kollar om objekit id i raden redan finns, om inte så är det en ny rad vilket ger noll för räknarvariabeln RowCount
    /// </summary>
    public string SetRenderObjectId(string value)
    {
        // Counts consecutive calls with the same id. Starting from "", calls with A, A, B leave
        // RowCount at 0, 1 and 0. Returns "" so it can be evaluated inline.
        if (renderObjectId == value)
            RowCount++;
        else
            RowCount = 0;

        renderObjectId = value;

        return "";
    }

    /// <summary>
    /// Stores the date through CurrentDate, which also writes it to ViewState so it survives
    /// postbacks.
    /// </summary>
    public void SetDate(DateTime date)
    {
        CurrentDate = date;
    }

    public void SetDate(string date)
    {
        DateTime workingDate = DateTime.Now;

        // A failed TryParse sets workingDate to DateTime.MinValue; an empty string uses
        // GetMondayFromDate applied to now instead.
        if (!String.IsNullOrEmpty(date))
            DateTime.TryParse(date, out workingDate);
        else
            workingDate = GlobalFunctions.GetMondayFromDate(System.DateTime.Now);

        CurrentDate = workingDate;
    }

    List<tblEvent> _eventList;
    /// <summary>
    /// Loaded once per instance and cached, so StartDate and EndDate must already hold the month
    /// before the first read. Without a schedule the list stays empty; with one the events are
    /// ordered by their type's TimeStart.
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            if (_eventList == null)
            {

                _eventList = new List<tblEvent>();

                if (CurrentSchema != null)
                    _eventList = sm.GetObjectEventsAndFullInfoFromDateAndSchemaId(StartDate, EndDate, CurrentSchema.pkId).OrderBy(e => e.tblEventType.TimeStart).ToList();
            }
            return _eventList;
        }
    }

    List<tblObject> _objList;
    public List<tblObject> ObjectList
    {
        get
        {
            if (_objList == null)
            {
                _objList = new List<tblObject>();

                // Objects are taken from the loaded events, so only objects with an event this
                // month are listed here.
                _objList = EventList.Select(obj => obj.tblObject).Distinct().ToList();
            }
            return _objList;
        }
    }

    public DateTime _CurrentMonth;

    public DateTime CurrentMonth
    {
        get
        {
            // default(DateTime) marks "not computed"; the value becomes the 1st of the selected
            // month.
            if (_CurrentMonth == default(DateTime))
                _CurrentMonth = new DateTime(CurrentState.SelectedDateByMonth.Year, CurrentState.SelectedDateByMonth.Month, 1);

            return _CurrentMonth;
        }
        set { _CurrentMonth = value; }
    }

    tblSchema _CurrentSchema;

    public tblSchema CurrentSchema
    {
        get
        {
            if (_CurrentSchema == null)
                _CurrentSchema = CurrentState.CurrentTaxiSchema;

            return _CurrentSchema;
        }
        set { _CurrentSchema = value; }
    }

    DateTime _CurrentDate;

    public DateTime CurrentDate
    {
        get
        {
            // Year 1 marks an unset value. It is restored from ViewState if present, otherwise
            // DateTime.Now is used.
            if (_CurrentDate.Year == 1)
            {
                if (ViewState["currentDate"] != null)
                    _CurrentDate = (DateTime)ViewState["currentDate"];
                else
                    _CurrentDate = DateTime.Now;

            }

            return _CurrentDate;
        }
        set
        {
            _CurrentDate = value;
            ViewState["currentDate"] = value;
        }
    }


    public string GetContainerClass(object date)
    {
        DateTime currentDate = DateTime.Parse(date.ToString());

        var totalDayOfMonth = currentDate.Day;

        var divContainerClass = "divPassContainerToday";

        // A cell gets the "today" class only if its day number matches today and the selected
        // month string equals the current month's 1st as a short date string. Both must use the
        // same culture format for the match to succeed.
        if (totalDayOfMonth == DateTime.Now.Day && CurrentState.SelectedMonth == new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).ToShortDateString())
            divContainerClass = "divPassContainerToday";
        else
            divContainerClass = "divPassContainer";

        return divContainerClass;
    }

    /// <summary>
    /// Builds numDays header cells numbered from 1. Today's cell has class "thDay thDayToday" when
    /// the current month is selected, for example the 14th of the current month; the rest have
    /// "thDay".
    /// </summary>
    public string DrawDaysOfMonth()
    {
        var cssClass = "thDayToday";
        var totalDayOfMonth = DateTime.Now.Day;

        var inner = "";
        for (int num = 1; numDays >= num; num++)
        {
            if (num == totalDayOfMonth && CurrentState.SelectedMonth == new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).ToShortDateString())
                cssClass = " thDayToday";
            else
                cssClass = "";

            inner += "<th class=\"thDay" + cssClass + "\"> " + num + " </th>";
        }

        return inner;
    }

    /// <summary>
    /// Takes the event at the cursor from the list InnerEvents last built, skipping the
    /// placeholder, then advances the cursor. For a day with two events, successive calls give the
    /// first, the second, then null. InnerEvents must have run for the cell first. Returns "" for
    /// inline use.
    /// </summary>
    public string GetEventFromObjectIdAndDate()
    {
        currentEvent = null;
        currentEventType = null;

        if (EventList == null)
            return "Empty list";

        var tmpE = innerEventsList.Where(x => x.pkId != "-1").ToList();

        currentEvent = tmpE.Skip(currentEventIndex).FirstOrDefault();

        if (currentEvent != null)
        {
            currentEventType = currentEvent.tblEventType;
        }

        currentEventIndex++;

        return "";
    }

    public string GetDayOfMonth(object date)
    {
        // Also updates the shared currentDayOfMonth field that InnerEvents sets.
        currentDayOfMonth = DateTime.Parse(date.ToString()).Day;

        return currentDayOfMonth.ToString();
    }

    public string GetEventDate(object date)
    {
        return date.ToString();
    }


    #endregion

    public bool ShowCurrentDriver()
    {
        // True only after GetCurrentDriverAndEvent found a running event with at least one booked
        // user for the row.
        if (CurrentDriverAndEvent == null)
            return false;

        return true;
    }

    public tblEvent CurrentDriverAndEvent;

    /// <summary>
    /// Finds the first event of the object whose work period strictly contains the present moment,
    /// then reloads it with users and event type. It searches only EventList, so it finds nothing
    /// unless now lies within the displayed month's range.
    /// </summary>
    public string GetCurrentDriverAndEvent(string objectId)
    {
        tblEvent firstEvent = null;

        var tempEvent = EventList.Where(e => e.FkObjectId == objectId && e.WorkStartDateTime < DateTime.Now && e.WorkEndDateTime > DateTime.Now).FirstOrDefault();

        if (tempEvent != null)
            firstEvent = sm.RetriveEventWithEventUsersAndEventType(tempEvent.pkId);

        // An event without booked users is treated as having no current driver.
        if (firstEvent == null || firstEvent.tblEventUserMapping.Count == 0)
            CurrentDriverAndEvent = null;
        else
            CurrentDriverAndEvent = firstEvent;

        return "";
    }

    /// <summary>
    /// Reads the first booked user; GetCurrentDriverAndEvent only keeps events with at least one
    /// mapping.
    /// </summary>
    public string GetCurrentDriverFullName()
    {
        if (CurrentDriverAndEvent != null && CurrentDriverAndEvent.tblEventUserMapping != null)
        {
            return this.CurrentDriverAndEvent.tblEventUserMapping.FirstOrDefault().tblUsers.FullName;
        }

        return "";
    }

    public string GetCurrentDriverTaxiNumber()
    {
        if (CurrentDriverAndEvent != null && CurrentDriverAndEvent.tblEventUserMapping != null)
        {
            // Wraps the number in parentheses, so "12" becomes "(12)".
            return "(" + this.CurrentDriverAndEvent.tblEventUserMapping.FirstOrDefault().tblUsers.TaxiNumber + ")";
        }

        return "";
    }

    public string GetCurrentDriverId()
    {
        if (CurrentDriverAndEvent != null && CurrentDriverAndEvent.tblEventUserMapping != null)
        {
            return this.CurrentDriverAndEvent.tblEventUserMapping.FirstOrDefault().tblUsers.pkId;
        }

        return "";
    }

    /// <summary>
    /// Reads the type cached by GetEventFromObjectIdAndDate; with no current event or type the
    /// result is empty.
    /// </summary>
    public string GetEventTime()
    {
        string time = "";

        if (currentEvent != null)
            if (currentEventType != null)
                time = currentEventType.DisplayDateLable;

        return time;
    }

    /// <summary>
    /// Concatenates the type alias and one line per booked user with no separator after the alias:
    /// alias "A" and user "X" with number "7" give "AX( 7 )&lt;br /&gt;".
    /// </summary>
    public string GetEventDescription()
    {
        string title = "";

        if (currentEvent != null)
            if (currentEventType != null)
                if (!String.IsNullOrEmpty(currentEventType.Alias))
                    title += currentEventType.Alias;

        if (currentEvent != null)
            if (currentEvent.tblEventUserMapping != null)
                if (currentEvent.tblEventUserMapping.Count() > 0)
                {
                    foreach (var us in currentEvent.tblEventUserMapping)
                        title += GetUserDetailsForTooltip(us.tblUsers);
                }

        return title;
    }

    /// <summary>
    /// Builds one HTML line per user; the taxi number part is left out when empty.
    /// </summary>
    private string GetUserDetailsForTooltip(tblUsers usr)
    {
        string title = "";

        title += usr.FullName;

        if (!String.IsNullOrEmpty(usr.TaxiNumber))
            title += "( " + usr.TaxiNumber + " )";
        title += "<br />";

        return title;
    }

    public string GetEventDescription(string desc)
    {
        // Returns the text unchanged when it has any non-whitespace character, otherwise an empty
        // string.
        if (desc.Trim().Length > 0)
        {
            return desc;
        }

        return "";
    }

    /// <summary>
    /// " divBooked " when the booked users reach the type's userCount: with userCount 2, two
    /// mappings are booked and one is not. A null userCount never counts as booked.
    /// </summary>
    public string GetBookedUsersCssClass()
    {
        if (currentEvent != null)
            if (currentEvent.tblEventUserMapping != null)
                if (currentEvent.tblEventUserMapping.Count > 0)
                    if (currentEvent.tblEventUserMapping.Count >= currentEvent.tblEventType.userCount && currentEvent.tblEventType.userCount != null)
                        return " divBooked ";

        return " divNotBooked ";
    }

    /// <summary>
    /// Builds an inline style pointing at the image handler at 15×15. Arguments that are not
    /// strings, or are empty, fall back to the default colour and picture.
    /// </summary>
    public string GetBgImageCss(object c, object b)
    {
        string width = "15";
        string height = "15";

        string color = c as string;
        string picture = b as string;

        if (String.IsNullOrEmpty(color))
            color = "770e0e";

        if (String.IsNullOrEmpty(picture))
            picture = "bgE0.png";

        return String.Format("background-image:url(static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3});", color, picture, width, height);
    }

    /// <summary>
    /// Renders a 20×20 event image for the current cell. Without an event, or when the type's
    /// DisplayDate equals the empty-type constant, it returns a blank div of the same size so the
    /// cell layout holds.
    /// </summary>
    public string GetBgImage()
    {
        string width = "20";
        string height = "20";

        string test = "";

        if (currentEvent != null)
            if (currentEventType == null || currentEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
            {
                string color = "770e0e";
                string picture = "bgE0.png";

                string iconUrl = "";
                string ARG_TEXT = "?";
                // The event's Count is passed to the handler as lc; the text argument is fixed and
                // the description is sent empty.
                string tmpCount = currentEvent.Count.ToString();
                string desc = "";

                if (currentEventType != null)
                {
                    desc = "";

                    if (currentEventType.Color != null)
                        color = currentEventType.Color;

                    if (currentEventType.BgImage != null)
                        picture = currentEventType.BgImage;


                    // A full event switches to a fixed picture and colour: with Count 3, three
                    // mappings trigger it and two keep the type's own picture.
                    if (currentEvent.tblEventUserMapping.Count >= currentEvent.Count)
                    {
                        picture = "bgE4.png";
                        color = "999999";
                    }

                    if (currentEvent.tblEventUserMapping.Count != 0)
                    {
                        // Adds a user icon when the current user is among those booked on the
                        // event.
                        int index = (currentEvent.tblEventUserMapping.ToList() as List<tblEventUserMapping>).FindIndex(e => e.tblUsers.pkId == ((tblUsers)IxbeDex.CurrentUser.User).pkId);

                        if (index != -1)
                            iconUrl = "<img class=\"passIcon\" src=\"static/gfx/ico/user.png\">";
                    }

                }

                test = string.Format("<img src='static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3}&t={4}&s={5}&lc={6}' />{7}", color, picture, width, height, ARG_TEXT, desc, tmpCount, iconUrl);
                return test;
            }

        return string.Format("<div style='width:{0}px;height:{1}px;'></div>", width, height);
    }

    /// <summary>
    /// Empty when there is no current event or no mappings.
    /// </summary>
    public List<tblUsers> GetBookedUsersFromEvent()
    {
        //Event är förutsatt laddat i sidan.
        List<tblUsers> bookedBy = new List<tblUsers>();

        if (currentEvent != null)
            if (currentEvent.tblEventUserMapping != null)
            {
                foreach (var item in currentEvent.tblEventUserMapping)
                {
                    bookedBy.Add(item.tblUsers);
                }
            }

        return bookedBy;
    }

    public string GetCell(string pkId)
    {
        // Returns the cellPhone from the first extended record of the first booked user of the
        // current event; the pkId argument is not read.
        if (currentEvent != null)
            if (currentEvent.tblEventUserMapping != null)
                return currentEvent.tblEventUserMapping.FirstOrDefault().tblUsers.tblUsersExtended.FirstOrDefault().cellPhone;

        return "";
    }

    /// <summary>
    /// Owners can click every cell, including empty ones. Others can click only events that still
    /// have free places, meaning mappings fewer than Count; empty cells stay unclickable for them.
    /// </summary>
    public string GetClickablePassCSS()
    {
        string cssClass = "";

        if (currentEvent != null)
            cssClass = " clickablePass";

        if (currentEvent == null && IsOwnerSchema())
            cssClass = " clickablePass";

        if (currentEvent != null && !IsOwnerSchema() && currentEvent.tblEventUserMapping.Count >= currentEvent.Count)
            cssClass = "";

        return cssClass;
    }

    public string GetClickableObjectCSS()
    {
        string cssClass = "";

        // Only owners get clickable object names.
        if (IsOwnerSchema())
            cssClass = " clickableObject";

        return cssClass;
    }

    public string GetCurrentEventId()
    {
        // Empty string when the cell has no event, for example an empty day.
        if (currentEvent != null)
            return currentEvent.pkId;

        return "";
    }

    public string AddTooltipCssClass(string cssClass)
    {
        // The tooltip class is added only when both an event and its type are present, the same
        // condition under which GetEventDescription yields an alias.
        if (currentEvent != null && currentEventType != null)
            return cssClass + " tooltip";

        return cssClass;
    }

    public string AddTooltipCssClassCtx(string cssClass, string desc)
    {
        // Here the tooltip depends only on whether the passed description is non-empty.
        if (!String.IsNullOrEmpty(desc))
            return cssClass + " tooltip";

        return cssClass;
    }
}
