/*
 * Code-behind for a context menu on a bookable-item schema that decides, during init, which menu
 * entries the current user sees, and supplies helper methods the markup calls while binding.
 * OnInit runs loadCurrentUserAccess, which asks IsOwnerSchema; that in turn reads OwnerList, which
 * reads CurrentSchema, which falls back to CurrentState.CurrentTaxiSchema. The ownership answer is
 * cached in _IsOwnerSchema, so values assigned to CurrentSchema or OwnerList after init do not
 * change which entries show. The image, description and tooltip helpers read the public fields
 * currentEvent and currentEventType, which nothing in this class assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;

public partial class ctrl_ContextMenu_ctrlContextMenuBookableItemSchema : System.Web.UI.UserControl
{
    /// <summary>
    /// Both fields stay null unless assigned from outside, and then GetBgImage returns a blank box
    /// and the description and tooltip helpers return empty or unchanged values.
    /// </summary>
    public Ixnerix.DataAccessLayer.tblEvent currentEvent;
    public Ixnerix.DataAccessLayer.tblEventType currentEventType;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Visibility is settled here, before Page_Load, so anything that sets CurrentSchema or
    /// OwnerList must do so before this point.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        loadCurrentUserAccess();
    }

    private void loadCurrentUserAccess()
    {
        currentUserId = IxbeDex.CurrentUser.User.pkId;

        // Every entry is hidden first, so only the branch below can turn one on; a non-owner ends
        // with just the book-self entry.
        DisplayUserBtnCreateEvent = false;
        DisplayUserBtnDelEvent = false;
        DisplayUserBtnEditEvent = false;
        DisplayUserBtnMsgSend = false;
        DisplayUserBtnUserBook = false;
        DisplayUserBtnUserInfo = false;
        DisplayUserBtnUserSwap = false;
        DisplayUserBtnUserUnBook = false;
        DisplayUserEventTypeSelector = false;
        DisplayUserBtnBookSelf = false;
        DisplayUserBtnUserEvents = false;

        if (IsOwnerSchema())
        {
            DisplayUserBtnCreateEvent = true;
            DisplayUserBtnDelEvent = true;
            DisplayUserBtnEditEvent = true;
            DisplayUserBtnMsgSend = true;
            DisplayUserBtnUserBook = true;
            DisplayUserBtnUserInfo = true;
            DisplayUserBtnUserSwap = true;
            DisplayUserBtnUserUnBook = true;
            DisplayUserEventTypeSelector = true;
            DisplayUserBtnUserBook = true;
            DisplayUserBtnBookSelf = true;
            DisplayUserBtnUserEvents = true;
            // Event types are loaded only for owners, so eventTypeList stays null for other users.
            LoadEventTypes();
        }
        else
        {
            DisplayUserBtnBookSelf = true;
        }
    }

    private List<tblEvent> _EventList = null;
    public List<tblEvent> EventList
    {
        get
        {
            // The getter replaces a null with a new empty list, so reads never return null, even
            // after EventList is set to null.
            if (_EventList == null) _EventList = new List<tblEvent>();
            return _EventList;
        }
        set { _EventList = value; }
    }

    private SchemaManager sm = SchemaManager.Instance;
    private string currentUserId = "";

    private tblSchema _CurrentSchema = null;
    public tblSchema CurrentSchema
    {
        get
        {
            // When the fallback is also null, nothing is stored and the fallback is read again on
            // each access.
            if (_CurrentSchema == null) _CurrentSchema = CurrentState.CurrentTaxiSchema;
            return _CurrentSchema;
        }
        set { _CurrentSchema = value; }
    }

    private List<tblSchemaOwnerMapping> _OwnerList = null;
    public List<tblSchemaOwnerMapping> OwnerList
    {
        get
        {
            // The owner list is fetched once per control instance, and only when a schema is
            // known; otherwise it stays null, which IsOwnerSchema treats as not an owner.
            if (_OwnerList == null && CurrentSchema != null)
                _OwnerList = sm.GetOwnersFromSchemaId(CurrentSchema.pkId);

            return _OwnerList;
        }
        set { _OwnerList = value; }
    }

    /// <summary>
    /// Null means ownership has not been worked out yet; after the first call it holds the answer
    /// for the life of the control.
    /// </summary>
    private bool? _IsOwnerSchema = null;

    /// <summary>
    /// A user level of 500 or more makes the user an owner outright; otherwise they are an owner
    /// only if some owner mapping has FkUserId equal to their pkId. For example, level 100 with no
    /// mapping for them gives false.
    /// </summary>
    public bool IsOwnerSchema()
    {
        if (_IsOwnerSchema.HasValue) return _IsOwnerSchema.Value;

        if (IxbeDex.CurrentUser.User.UserLevel >= 500 && IxbeDex.CurrentUser.User.UserLevel != null)
        {
            _IsOwnerSchema = true;
            return _IsOwnerSchema.Value;
        }

        if (OwnerList != null)
            if (OwnerList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId) > 0)
            {
                _IsOwnerSchema = true;
                return _IsOwnerSchema.Value;
            }

        _IsOwnerSchema = false;
        return _IsOwnerSchema.Value;
    }

    public List<tblEventType> eventTypeList;

    private void LoadEventTypes()
    {
        // Keeps company event type templates that are active, are not named
        // Constants.EMPTY_EVENTTYPE_NAME, and are classified as bookable-item events.
        eventTypeList = (from e in sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId)
                         where ((e.Name != Constants.EMPTY_EVENTTYPE_NAME && e.isActive) && e.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT)
                         select e).ToList();

        // This runs after the owner branch has made the selector visible, so an empty result hides
        // it again.
        if (eventTypeList.Count == 0) divEventTypeSelector.Visible = false;

        // The repeater shows the types ordered by DisplayDate, earliest first.
        repEventType.DataSource = (from x in eventTypeList orderby x.DisplayDate ascending select x);
        repEventType.DataBind();
    }

    #region Button Visibility
    //User
    public bool DisplayUserBtnBookSelf
    {
        // Each property reads and writes Visible on a control from the markup; in Web Forms the
        // getter also reports false when a parent control is hidden.
        get { return liBookSelf.Visible; }
        set { liBookSelf.Visible = value; }
    }

    public bool DisplayUserBtnUserSwap
    {
        get { return liSwitchDriver.Visible; }
        set { liSwitchDriver.Visible = value; }
    }

    public bool DisplayUserBtnUserInfo
    {
        get { return liInfoDriver.Visible; }
        set { liInfoDriver.Visible = value; }
    }

    public bool DisplayUserBtnUserEvents
    {
        get { return liDriverEvents.Visible; }
        set { liDriverEvents.Visible = value; }
    }

    public bool DisplayUserBtnUserBook
    {
        get { return liBookDriver.Visible; }
        set { liBookDriver.Visible = value; }
    }

    public bool DisplayUserBtnUserUnBook
    {
        get { return liRemoveDriver.Visible; }
        set { liRemoveDriver.Visible = value; }
    }

    public bool DisplayUserBtnMsgSend
    {
        get { return liSendMsg.Visible; }
        set { liSendMsg.Visible = value; }
    }

    public bool DisplayUserBtnDelEvent
    {
        get { return liDelEvent.Visible; }
        set { liDelEvent.Visible = value; }
    }

    public bool DisplayUserBtnCreateEvent
    {
        get { return liCreateEvent.Visible; }
        set { liCreateEvent.Visible = value; }
    }

    public bool DisplayUserBtnEditEvent
    {
        get { return liEditEvent.Visible; }
        set { liEditEvent.Visible = value; }
    }

    public bool DisplayUserEventTypeSelector
    {
        // This one targets a div rather than a list item, and LoadEventTypes may hide it again
        // after it is set.
        get { return divEventTypeSelector.Visible; }
        set { divEventTypeSelector.Visible = value; }

    }
    #endregion

    /// <summary>
    /// The arguments are taken as object and cast with as, so a null or non-string value falls back
    /// to the default colour or image. The size is fixed at 15 by 15.
    /// </summary>
    public string GetBgImageCss(object c, object b)
    {
        string width = "15";
        string height = "15";

        string color = c as string;
        string backgroundImage = b as string;

        if (String.IsNullOrEmpty(color)) color = "770e0e";
        if (String.IsNullOrEmpty(backgroundImage)) backgroundImage = "bgE0.png";

        return string.Format("background-image:url(static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3});", color, backgroundImage, width, height);
    }

    public string GetBgImage()
    {
        string width = "20";
        string height = "20";
        // An image is produced only when there is a current event and either it has no event type
        // or that type's DisplayDate differs from Constants.EMPTY_EVENTTYPE_NAME. In every other
        // case an empty div of the same 20 by 20 size is returned.
        if (currentEvent != null && (currentEventType == null || currentEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME))
        {
            string color = "770e0e";
            string backgroundImage = "bgE0.png";
            string text = "?";
            string suffix = "";
            // The text parameter is always "?", the suffix is always empty, and lc carries the
            // event's Count; for example, Count 3 gives lc=3.
            string count = currentEvent.Count.ToString();
            if (currentEventType != null)
            {
                suffix = "";
                // Colour and image come from the event type only where it sets them; otherwise the
                // defaults above stay.
                if (currentEventType.Color != null) color = currentEventType.Color;
                if (currentEventType.BgImage != null) backgroundImage = currentEventType.BgImage;
            }
            return string.Format("<img src='static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3}&t={4}&s={5}&lc={6}' />"
                , color, backgroundImage, width, height, text, suffix, count);
        }
        else
            return string.Format("<div style='width:{0}px;height:{1}px;'></div>", width, height);

    }
    public string GetEventDescription(string desc)
    {
        // The original string is returned untrimmed; null or whitespace-only input gives an empty
        // string.
        if (desc != null && desc.Trim().Length > 0)
            return desc;

        return "";
    }
    public string GetEventDescription()
    {
        // The alias is returned only when both an event and its type are set and the alias is
        // non-empty.
        if (currentEvent != null && currentEventType != null)
            if (!String.IsNullOrEmpty(currentEventType.Alias))
                return currentEventType.Alias;

        return "";
    }

    public string AddTooltipCssClass(string cssClass)
    {
        // This uses the same test as GetEventDescription(), so the tooltip class appears exactly
        // when that method returns a description.
        if (currentEvent != null && currentEventType != null)
            if (!String.IsNullOrEmpty(currentEventType.Alias))
                return cssClass + " tooltip";

        return cssClass;
    }
    public string AddTooltipCssClassCtx(string cssClass, string desc)
    {
        // Unlike GetEventDescription(string), a whitespace-only description still counts here and
        // adds the tooltip class.
        if (!String.IsNullOrEmpty(desc))
            return cssClass + " tooltip";

        return cssClass;
    }
}
