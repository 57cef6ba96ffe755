/*
 * Drives a schedule page user control: it resolves which schema the current user sees, works out
 * what the user may do with it, and exposes text values and lookups for the markup to render.
 * Permission and schema data are read lazily and kept in nullable fields, so each is fetched at
 * most once per control instance. CurrentSchema resolves first from the shared CurrentState, and
 * otherwise from the first schema the user may view, which is then written back to CurrentState.
 * Page_Load uses these results to switch placeholders on or off and to bind the event type list.
 * The SchemaSetup cookie supplies per-user display flags, read once and then cached.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using MELVALIN.Serialize;

public partial class ctrl_schema_ctrlSchemaType3 : System.Web.UI.UserControl
{
    // Setting ids and codes the schedule host reads. ArrangeEventTypesBy is Constants.CompanySettings'
    // EventTemplateSortOrder; the other three are company-setting ids 45-47 of the settings table.
    private enum SettingsType
    {
        ArrangeEventTypesBy = Constants.CompanySettings.EventTemplateSortOrder,
        HideSortRadio = 45,
        OpenSearchersAfterWeekMonthChange = 46,
        DefaultShowOtherUserSchemasAsNone = 47
    }
    /// <summary>
    /// Values the company's event template sort setting may hold; EventTypeList maps each one to an
    /// ordering, and any other value falls back to the Time ordering.
    /// </summary>
    private enum SortOptionsSettings { Time = 1, sortorder = 2, Alphabetic = 3, ColorandTime = 4 }
    private static class UserStatic
    {
        /// <summary>
        /// Levels at or above Developer count as owner of every schema and every economy, whatever
        /// the owner lists say.
        /// </summary>
        public enum UserLevel { User = Constants.UserLevel.User, CompanyAdmin = Constants.UserLevel.Administrator, Developer = 1000 }
    }
    private static class StatusStatic
    {
        public enum companyStatus { Active = Constants.CompanyStatus.AktivKund, Demo = Constants.CompanyStatus.Testar }
    }
    private static class SchemaState
    {
        /// <summary>
        /// Numbers compared with the value passed to GetSchemaSortOrder. Group is forced for plain
        /// users when the company setting applies; Event is the default when the schema has no sort
        /// order.
        /// </summary>
        public enum SortOrderRadio { Group = 1, Event = 2 }
        public enum SchemaType { Normal = Ixnerix.BusinessLogic.SchemaType.Normal }
    }
    private static class Event
    {
        public enum Classifications
        {
            dayOff = Constants.EventTypeClassification.HOLIDAY,
            dayInfo = Constants.EventTypeClassification.DAILY_MESSAGE,
            weekInfo = Constants.EventTypeClassification.DAILY_MESSAGE
        }
    }
    /// <summary>
    /// Static, so one instance is shared by every request and every instance of this control.
    /// </summary>
    public static UserManger um = new UserManger();
    /// <summary>
    /// Lower-cased file name of the requested page; set only when the request has a referrer.
    /// </summary>
    public string RawUrl;

    /// <summary>
    /// Start date written for the page in yyyy/MM/dd form; stays empty when no schema exists.
    /// </summary>
    public string StartDate = "";

    private SchemaManager sm = SchemaManager.Instance;

    private List<tblEventType> _eventTypeList;


    /// <summary>
    /// Permission flags kept as lower-case text ("true" or "false") so they can be written into the
    /// page as they are.
    /// </summary>
    public string IsOwnerOfSchema = "false";
    public string IsOwnerOfEconomy = "false";
    /// <summary>
    /// Holds the literal text "null" when the cookie has no image style, so the field always has
    /// text to write out.
    /// </summary>
    public string EventImageStyle = "null";
    public string SchemaTabBoxLeftPos = "190";
    public string DisplaySchemaTools = "block";
    readonly CompanyManager companyManager = CompanyManager.Instance;
    /// <summary>
    /// Pairs of hotkey character and event type id collected by GetHotKeyForEventType, serialized
    /// by HotkeyArray.
    /// </summary>
    public List<string[]> HotkeyDictionary = new List<string[]>();
    public string HotkeyClass = "";
    /// <summary>
    /// Hotkey of the previous GetHotKeyForEventType call, used to skip a repeated key for
    /// neighbouring event types.
    /// </summary>
    private string _currentString = "";

    /// <summary>
    /// Parts of an event type image link. The defaults are used as they stand when the event type
    /// has no colour or background image of its own.
    /// </summary>
    public class EventImageInfo
    {
        public string Time = "";
        public string Ico = "";
        public string Color = "770e0e";
        public string BgImage = "bgE0.png";
        public string Name = "";
        public string EventCount = "0";
    }

    /// <summary>
    /// When the user arrives from a different page, the stored user selection is dropped, but only
    /// for schemas that show staff without events. Comparing file names without extension makes
    /// "/Schema.aspx" and "/schema" count as the same page. Reading CurrentSchema here resolves the
    /// schema early, and it may also store a default schema in CurrentState.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        if(Request.UrlReferrer != null)
        {
            string temp = System.IO.Path.GetFileNameWithoutExtension(Request.UrlReferrer.LocalPath).ToLower();
            RawUrl = System.IO.Path.GetFileNameWithoutExtension(Request.RawUrl).ToLower();
            if (temp != RawUrl)
                if (CurrentSchema != null && CurrentSchema.ShowStaffWithoutEvents)
                    Session.Remove("SelectedUsers");
        }
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The literal text "?k=w&cid=" must appear in the URL, with k first in the query, for the
        // script placeholder to show.
        if(Request.RawUrl.Contains("?k=w&cid="))
            phFBScript.Visible = true;
        else
            phFBScript.Visible = false;
        
        EventImageStyle = GetEventImageStyleCookie();
        if (ShowMiniMenu())
            SchemaTabBoxLeftPos = "55";
        if (!ShowSchemaTools())
            DisplaySchemaTools = "none";



        // With a schema the full schedule is shown; without one only the no-schema placeholder is
        // shown, and permission handling is skipped.
        if (CurrentSchema != null)
        {
            // Compares against the literal 1. CurrentSchemaType is Normal unless a caller set it.
            if (CurrentSchemaType == 1)
            {
                ctrlContextMenuRegularSchema1.Visible = true;
                ctrlContextMenuRegularSchema1.IsOwnerSchema = IsOwnerSchema();
                ctrlContextMenuRegularSchema1.CanEditOwnEvents = CanEditOwnEvents();
            }

            phSchemaExist.Visible = true;
            phNoSchema.Visible = false;
            // Binding reads EventTypeList, which also applies the company's sort setting and may
            // put the day-off type first.
            LoadEventTypes();

            // Make sure we initially select ourselves for this schema
            if (CanEditOwnEvents() || CanUseStaffNeeds() || CanSeeStaffNeeds())
                CurrentState.SelectedUsers.Add(IxbeDex.CurrentUser.User.pkId);

            // These are computed after the user was added to SelectedUsers, but they do not depend
            // on that selection.
            IsOwnerOfSchema = IsOwnerSchema().ToString().ToLower();
            IsOwnerOfEconomy = IsOwnerEconomy().ToString().ToLower();
            SetVisibleItemsBasedOnPermissions();
            
            // The sort radio is hidden only for plain users. Administrators and higher still see
            // it when the company setting is on.
            if (companyManager.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)SettingsType.HideSortRadio))
            {
                if (IxbeDex.CurrentUser.User.UserLevel == (int)UserStatic.UserLevel.User)
                    divRadioSortOrder.Style.Add("display", "none");
            }

            // The invariant culture keeps the format from following the server culture. Without a
            // selected date, today's date is used.
            if (CurrentState.SelectedDate != default(DateTime))
                StartDate = CurrentState.SelectedDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture).Replace("-", "/");
            else
                StartDate = DateTime.Today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture).Replace("-", "/");
        }
        else
        {
            phSchemaExist.Visible = false;
            phNoSchema.Visible = true;
        }
        
        // Help is shown when there are no event types, which includes the null EventTypeList
        // returns when nothing remains after filtering.
        phNewEventTypeHelp.Visible = EventTypeList == null || !EventTypeList.Any();

        tblUsers userMan;
        if(CheckIfGuideShouldAutoStart(out userMan))
        {
            AutoStartGuide();
        }
    }
    private void AutoStartGuide()
    {
        phAutoStartGuide.Visible = true;
    }

    /// <summary>
    /// The guide starts only for company administrators and higher who have no SchemaSetup cookie
    /// yet and whose stored login count is below 2, such as 0 or 1. The user record is fetched
    /// first for every caller, even when the level check then fails.
    /// </summary>
    private bool CheckIfGuideShouldAutoStart(out tblUsers user)
    {
        user = um.RetriveUser(IxbeDex.CurrentUser.User.pkId, true);
        if (IxbeDex.CurrentUser.User.UserLevel >= (int)UserStatic.UserLevel.CompanyAdmin)
        {
            HttpCookie schedulerCookie = Request.Cookies["SchemaSetup"];
            if(schedulerCookie == null && user != null && user.LoginCount < 2)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Ownership or a permission flag decides each placeholder first. The DisplayMessages and
    /// company status branches below then turn some of them off, so these lines must come first or
    /// the later overrides would be lost.
    /// </summary>
    private void SetVisibleItemsBasedOnPermissions()
    {
        phContextAddUser.Visible         = ShowAddUserToSchemaButton;
        phContextWorkRequest.Visible     = ShowRequestButton;
        phEconomics.Visible              = ShowEconomy;
        phStaffNeeds.Visible             = ShowStaffNeeds;
        phUserWishSchema.Visible         = ShowUserWishSchema;
        phOtherSchemas.Visible           = IsOwnerSchema();
        phHoverCSS.Visible               = IsOwnerSchema();
        phToggleFullScreenMode.Visible   = !IsOwnerSchema();
        phFullScreenModeDisabled.Visible = IsOwnerSchema();
        phAdvancedSchemaTools.Visible    = IsOwnerSchema();
        // With messages off, every message-related item and several others swap to their disabled
        // variants, whether or not the user owns the schema.
        if (IxbeDex.CurrentCompany.DisplayMessages)
        {
            phContextSendMassMail.Visible = IsOwnerSchema();
        }
        else
        {
            phContextSendMassMail.Visible         = false;
            phContextSendMassMailDisabled.Visible = true;
            phContextWorkRequest.Visible          = false;
            phContextWorkRequestDisabled.Visible  = true;
            phAvailableEvents.Visible             = false;
            phAvailableEventsDisabled.Visible     = true;
            phPrint.Visible                       = false;
            phPrintDisabled.Visible               = true;
            phAdvancedOptions.Visible             = false;
            phAdvancedOptionsDisabled.Visible     = true;
        }

        // Only the disabled variant is switched on here; phEconomics already follows ShowEconomy,
        // which is false when economics are off.
        if (!IxbeDex.CurrentCompany.DisplayEconomics)
            phEconomicsDisabled.Visible           = true;

        // Check what status the company has - varing from demo to full payment
        switch (IxbeDex.CurrentCompany.GetCompany().status)
        {
            // Active and demo companies keep printing. Any other status disables print, which may
            // already be off from the messages branch.
            case (int)StatusStatic.companyStatus.Active:
            case (int)StatusStatic.companyStatus.Demo:
                break;
            default:
                phPrint.Visible = false;
                phPrintDisabled.Visible = true;
                break;
        }
    }

    /// <summary>
    /// Takes the start date from the SchemaSetup cookie by position: the subkey at index 10. It
    /// therefore depends on the order in which the client wrote the subkeys. An unparsable value
    /// gives the current time. Any exception is logged and gives today's date.
    /// </summary>
    private DateTime GetStartDateCookie()
    {
        try
        {
            HttpCookie schedulerCookie = Request.Cookies["SchemaSetup"];
            string tmp;
            if (schedulerCookie != null)
            {
                tmp = schedulerCookie.Values[10];
                DateTime tempDateTime;
                DateTime dateValue = DateTime.TryParse(tmp, out tempDateTime) ? tempDateTime : DateTime.Now;
                HttpContext.Current.Items["WeekDatepickerValue"] = tempDateTime;
                return dateValue;
            }
            // Without the cookie, the current time is formatted and parsed again, which yields the
            // current time to the second.
            tmp = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
            DateTime tempDateTimeDefault;
            DateTime dateValueDefault = DateTime.TryParse(tmp, out tempDateTimeDefault) ? tempDateTimeDefault : DateTime.Now;
            HttpContext.Current.Items["WeekDatepickerValue"] = tempDateTimeDefault;
            return dateValueDefault;
        }
        catch (Exception exc)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "CreateDateList", exc);
            return DateTime.Today;
        }
    }

    

    /// <summary>
    /// Passes the cookie start date, not today, to GlobalFunctions.GetMondayFromDate and formats
    /// the result with the current culture's short date pattern.
    /// </summary>
    public string GetMondayFromToday()
    {
        return GlobalFunctions.GetMondayFromDate(GetStartDateCookie()).ToShortDateString();
    }


    /// <summary>
    /// Holds only the pairs added by GetHotKeyForEventType calls made so far in this request.
    /// </summary>
    public string HotkeyArray
    {
        get
        {
            return JSON.SerializeJson(HotkeyDictionary);
        }
    }

    /// <summary>
    /// The hotkey is the first character of DisplayDate with its case flipped: "Morning" gives "m"
    /// and "morning" gives "M". Only the previous call's key is compared, so a key is skipped just
    /// when two neighbouring event types share it. Given "Meeting" right after "Morning", the
    /// second gets no data-hotkey attribute and HotkeyClass is cleared. HotkeyClass and
    /// _currentString describe only the latest call, and a null or empty DisplayDate leaves both as
    /// they were.
    /// </summary>
    public string GetHotKeyForEventType(tblEventType eventtype)
    {
        string hotkeyRow = "";
        if (!string.IsNullOrEmpty(eventtype.DisplayDate))
        {
            Char someChar = eventtype.DisplayDate[0];
            string tmphotkey;
            if (Char.IsUpper(someChar))
            {
                tmphotkey = someChar.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower();
            }
            else
            {
                tmphotkey = someChar.ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpper();
            }

            if (tmphotkey != _currentString)
            {
                hotkeyRow = "data-hotkey='" + tmphotkey + "'";
                HotkeyClass = " hasHotkey";
                HotkeyDictionary.Add( new string[] {tmphotkey, eventtype.pkId } );
            }
            else
            {
                HotkeyClass = "";
            }
            
            _currentString = tmphotkey;
        }
        return hotkeyRow;
    }

    public string ComponentSortArray
    {
        get
        {
            return JSON.SerializeJson(ComponentSortList());
        }
    }

    /// <summary>
    /// A company-specific component order wins when any exists, taken in SortOrder. Otherwise all
    /// components are used in their DefaultOrder. Both lists are loaded up front, although only one
    /// is used. On an exception the error is logged and "1", "2", "3" are returned.
    /// </summary>
    private List<string> ComponentSortList()
    {
        try
        {
            var sortList = new List<string>();

            var tblSchemaComponentOrders =
                companyManager.ListComponentOrderByCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId)
                    .OrderBy(e => e.SortOrder);
            var tblSchemaComponents =
                companyManager.ListSchemaComponent(IxbeDex.CurrentCompany.GetCompany().pkId).OrderBy(e => e.DefaultOrder);


            if (tblSchemaComponentOrders.Any())
            {
                foreach (var tblSchemaComponentOrder in tblSchemaComponentOrders)
                {
                    sortList.Add(tblSchemaComponentOrder.fkSchemaComponentId.ToString());
                }
            }
            else
            {
                foreach (var tblSchemaComponent in tblSchemaComponents)
                {
                    sortList.Add(tblSchemaComponent.pkId.ToString());
                }
            }
            return sortList;
        }
        catch (Exception exc)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), GetType().FullName, exc);
            return new List<string>() { "1", "2", "3" };
        }
    }

    /// <summary>
    /// Returns the company's setting for opening searchers after a week or month change. It returns
    /// true when the mappings are missing, the setting is absent or has no value, or the lookup
    /// throws.
    /// </summary>
    public bool UseDateFromCookie()
    {
        try
        {
            List<tblCompanySettingsMapping> companySettingMapping = companyManager.ListCompanySettingsMappingsByCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId);
            if (companySettingMapping == null)
                return true;

            //Activate the date from cookie, depending on the setting
            var settingsMapping = companySettingMapping.FirstOrDefault(e => e.fkSettingsId == (int)SettingsType.OpenSearchersAfterWeekMonthChange);
            if (settingsMapping != null)
                if (settingsMapping.val_bool != null)
                    return (bool)settingsMapping.val_bool;
            return true;
        }
        catch (Exception exc)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), GetType().FullName, exc);
            return true;
        }
    }



    private void LoadEventTypes()
    {
        repEventType.DataSource = EventTypeList;
        repEventType.DataBind();
    }

    /// <summary>
    /// The sort setting is read on every access, but the list is built once and then cached.
    /// Templates are filtered to active, non-empty-named, non-day-off types that belong to no
    /// schema or to the selected schema. When nothing remains, the cache stays null, the property
    /// returns null, and the day-off type is not added.
    /// </summary>
    public List<tblEventType> EventTypeList
    {
        get
        {
            int typeEventTypeSort = 0;
            tblCompanySettingsMapping EventTypeSortSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)SettingsType.ArrangeEventTypesBy);
            if(EventTypeSortSetting != null)
                if (EventTypeSortSetting.val_int != null) 
                    typeEventTypeSort = (int)EventTypeSortSetting.val_int;

            if (_eventTypeList == null)
            {
                var EventTypeList = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId);
                if (EventTypeList != null)
                {
                    EventTypeList = EventTypeList.Where(e => e.Name != Constants.EMPTY_EVENTTYPE_NAME && e.isActive && e.FkEventTypeClassificationId != (int)(Event.Classifications.dayOff) && (e.FkSchemaId == null || (e.FkSchemaId == CurrentState.SelectedSchema))).ToList();
                }
                // Day-off types were filtered out above, so this fetch is the only way a day-off
                // type reaches the list.
                tblEventType EventDayOff = sm.GetDayOffEventType(IxbeDex.CurrentUser.CompanyId);

                if (EventTypeList != null && EventTypeList.Any())
                {
                    switch (typeEventTypeSort)
                    {
                        case (int)SortOptionsSettings.Time:
                            _eventTypeList = EventTypeList.OrderBy(l => l.TimeStart).ThenBy(l => l.TimeEnd).ToList();
                            break;

                        case (int)SortOptionsSettings.sortorder:
                            // The sortorder option orders by TimeUnit.
                            _eventTypeList = EventTypeList.OrderBy(l => l.TimeUnit).ToList();
                            break;
                        case (int)SortOptionsSettings.Alphabetic:
                            _eventTypeList = EventTypeList.OrderBy(x => x.Name).ThenBy(l => l.DisplayDate).ToList();
                            break;
                        case (int)SortOptionsSettings.ColorandTime:
                            _eventTypeList = EventTypeList.OrderBy(l => l.Color).ThenBy(l => l.TimeStart).ToList();
                            break;
                        default:
                            _eventTypeList = EventTypeList.OrderBy(l => l.TimeStart).ThenBy(l => l.TimeEnd).ToList();
                            break;
                    }
                    
                    // Insert day off at the beginning if the schema supports day off as event type.
                    if (EventDayOff != null && CurrentSchema != null && CurrentSchema.DayOffAsEventTemplate)
                    {
                        _eventTypeList.Insert(0, EventDayOff);
                    }
                }
            }
            return _eventTypeList;
        }                               
    }

    public string GetCurrentUser()
    {
        return IxbeDex.CurrentUser.User.pkId;
    }

    /// <summary>
    /// Returns "checked" only for the radio whose number equals GetSortUserIndex. With index 1,
    /// passing 1 gives "checked" and passing 2 gives "".
    /// </summary>
    public string GetSchemaSortOrder(int num)
    {
        int userIndex = GetSortUserIndex();
        if(userIndex != num)
            return "";
        return "checked";
    }

    public string GetShowAllSchemaCookie()
    {
        if (!ShowAllSchemaCookie())
            return "";
        return "checked";
    }

  

    public string GetShowUserWishSchemaCookie()
    {
        if (!ShowUserWishSchemaCookie())
            return "";
        return "checked";
    }

    public string GetShowAvailableEventsCookie()
    {
        if (!ShowAvailableEventsCookie())
            return "";
        return "checked";
    }

    public string GetShowStaffNeedsCookie()
    {
        if (!ShowStaffNeedsCookie())
            return "";
        return "checked";
    }

    public string GetShowEconomyCookie()
    {
        if (!ShowEconomyCookie())
            return "";
        return "checked";
    }

    /// <summary>
    /// Unlike the other helpers, this writes the full attribute form checked="checked".
    /// </summary>
    public string GetShowCommentsCookie()
    {
        if (!ShowCommentsCookie())
            return "";
        return "checked=\"checked\"";
    }

    public string GetEventImageStyleCookie()
    {
        if (String.IsNullOrEmpty(EventImageStyleCookie()))
            return "null";
        return EventImageStyleCookie();
    }

    /// <summary>
    /// Fills eventDetails in place and returns it. Name is the HTML-decoded, then URL-encoded
    /// DisplayDate, and Time is the encoded DisplayDateLable when Name is set. The "time" style
    /// puts the label into Name, so "08:00-16:00" becomes "08%3a00-16%3a00". The "text" style
    /// clears Time.
    /// </summary>
    public EventImageInfo GetEventImageLinkForCurrentSchema(tblEventType eventType, bool includeCount, EventImageInfo eventDetails, string imageLinkStyle)
    {
        eventDetails.Name = HttpUtility.UrlEncode(HttpUtility.HtmlDecode(eventType.DisplayDate));
        if (!string.IsNullOrEmpty(eventType.Name))
            eventDetails.Time = HttpUtility.UrlEncode(eventType.DisplayDateLable);

        // An all-zero range and the daily-message classifications get no time text. The comparison
        // decodes Time first, because Time was stored URL-encoded.
        if (HttpUtility.UrlDecode(eventDetails.Time) == "00:00-00:00" ||
            eventType.FkEventTypeClassificationId == (int)(Event.Classifications.dayInfo) ||
            eventType.FkEventTypeClassificationId == (int)(Event.Classifications.weekInfo))
            eventDetails.Time = "";

        if (eventType.Color != null)
            eventDetails.Color = HttpUtility.UrlEncode(eventType.Color);

        if (eventType.BgImage != null)
            eventDetails.BgImage = HttpUtility.UrlEncode(eventType.BgImage);

        if (imageLinkStyle == "time")
            eventDetails.Name = HttpUtility.UrlEncode(eventType.DisplayDateLable);
        else if (imageLinkStyle == "text")
            eventDetails.Time = "";

        return eventDetails;
    }    

    /// <summary>
    /// Builds the query string for an event type image. With no colour or background image it gives
    /// "c=770e0e&amp;p=bgE0.png&amp;l=...&amp;t=...&amp;i=", and Ico stays empty because nothing
    /// here sets it. A null event type, or one whose DisplayDate is the empty-type name, gives an
    /// empty string.
    /// </summary>
    public string GetImageLinkForEventTypeList(tblEventType eventType)
    {
        string imageStyle = EventImageStyleCookie();

        EventImageInfo strings = new EventImageInfo();
        if (eventType != null && eventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
            strings = GetEventImageLinkForCurrentSchema(eventType, false, strings, imageStyle);
        else
            return "";

        return string.Format("c={0}&p={1}&l={2}&t={3}&i={4}", strings.Color, strings.BgImage, strings.Name, strings.Time, strings.Ico ) ;
    }

    #region Cookies are used to store components information
    private HttpCookie _schemaSettingsCookie;
    /// <summary>
    /// Read from the request once per control instance. Without a usable SchemaSetup cookie, an
    /// empty cookie is used, so every subkey lookup returns null and each flag falls back to its
    /// default.
    /// </summary>
    private HttpCookie SchemaSettingsCookie
    {
        get
        {
            if (_schemaSettingsCookie == null)
            {
                HttpCookie cookie = Request.Cookies["SchemaSetup"];
                if (cookie != null && cookie.Value != null)
                    _schemaSettingsCookie = cookie;
                else
                    _schemaSettingsCookie = new HttpCookie("SchemaSetup");
            }
            return _schemaSettingsCookie;
        }
    }

    #region Day preferences
    #region Day settings cookie
    private bool? _showSchemaTools;
    /// <summary>
    /// Tools are shown by default: a missing or empty subkey counts as on, and only a value other
    /// than "1" turns them off.
    /// </summary>
    public bool ShowSchemaTools()
    {
        if (_showSchemaTools == null)
        {
            string name = SchemaSettingsCookie["Tools"];
            var newValue = string.IsNullOrEmpty(name) || name == "1";
            _showSchemaTools = newValue;
        }
        return (bool)_showSchemaTools;
    }
    #endregion
    #region MiniMenu
    private bool? _showMiniMenu;
    /// <summary>
    /// This flag and the ones below default to off: only the exact value "1" turns them on.
    /// </summary>
    public bool ShowMiniMenu()
    {
        if (_showMiniMenu == null)
        {
            string name = SchemaSettingsCookie["Mini"];
            var newValue = !string.IsNullOrEmpty(name) && name == "1";
            _showMiniMenu = newValue;
        }
        return (bool) _showMiniMenu;
    }

    #endregion 
    #region User wish schema
    private bool? _showUserWishSchemaCookie;
    public bool ShowUserWishSchemaCookie()
    {
        if (_showUserWishSchemaCookie == null)
        {
            string name = SchemaSettingsCookie["Wish"];
            var newValue = !String.IsNullOrEmpty(name) && name == "1";
            _showUserWishSchemaCookie = newValue;
        }
        return (bool) _showUserWishSchemaCookie;
    }

    #endregion 
    #region Available events
    private bool? _showAvailableEventsCookie;
    public bool ShowAvailableEventsCookie()
    {
        if (_showAvailableEventsCookie == null)
        {
            bool eventsCookie = false;
            string name = SchemaSettingsCookie["Available"];

            if (!String.IsNullOrEmpty(name) && name == "1")
            {
               eventsCookie = true; 
            }

            _showAvailableEventsCookie = eventsCookie;
        }
        return (bool) _showAvailableEventsCookie;

    }

    #endregion 
    #region Needs
    private bool? _showStaffNeedsCookie;
    public bool ShowStaffNeedsCookie()
    {
        if (_showStaffNeedsCookie == null)
        {
            string name = SchemaSettingsCookie["Needs"];
            var newValue = !String.IsNullOrEmpty(name) && name == "1";
            _showStaffNeedsCookie = newValue;
        }
        return (bool)_showStaffNeedsCookie;
    }

    #endregion 
    #region Economy
    private bool? _showEconomyCookie;
    public bool ShowEconomyCookie()
    {
        if (_showEconomyCookie == null)
        {
            string name = SchemaSettingsCookie["Economy"];
            var newValue = !String.IsNullOrEmpty(name) && name == "1";
            _showEconomyCookie = newValue;
        }
        return (bool)_showEconomyCookie;
    }

    #endregion 
    #region Event image
    private string _eventImageStyleCookie;
    /// <summary>
    /// Only a non-empty style is cached, so while the subkey is missing each call reads the cookie
    /// again and returns null.
    /// </summary>
    public string EventImageStyleCookie()
    {
        if (String.IsNullOrEmpty(_eventImageStyleCookie))
        {
            string imageStyle = SchemaSettingsCookie["Image"];
            if (!String.IsNullOrEmpty(imageStyle))
                _eventImageStyleCookie = imageStyle;
        }
        return _eventImageStyleCookie;
    }

    #endregion 
    #region Show comments
    private bool? _showCommentsCookie;
    public bool ShowCommentsCookie()
    {
        if (_showCommentsCookie == null)
        {
            string cookieValue = SchemaSettingsCookie["Comment"];
            var newValue = !String.IsNullOrEmpty(cookieValue) && cookieValue == "1";
            _showCommentsCookie = newValue;
        }
        return (bool)_showCommentsCookie;
    }
    #endregion
    #endregion
    #region Schema preferences

    private int? _getSortUserIndex;
    /// <summary>
    /// Plain users of a company with the "show as none" setting always get Group. Everyone else
    /// gets the schema's SortOrderEnum, or Event when it has none. The result is cached, and this
    /// method reads CurrentSchema directly.
    /// </summary>
    public int GetSortUserIndex()
    {
        if (_getSortUserIndex == null)
        {
            //None or group
            bool schemaOrder = companyManager.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)SettingsType.DefaultShowOtherUserSchemasAsNone);
            if (IxbeDex.CurrentUser.User.UserLevel == (int) UserStatic.UserLevel.User && schemaOrder)
            {
                _getSortUserIndex = (int)SchemaState.SortOrderRadio.Group;
                return (int)_getSortUserIndex;
            }

            //Schema settings
            var sortOrder = (int)SchemaState.SortOrderRadio.Event;
            if (CurrentSchema.SortOrderEnum != null)
                sortOrder = (int) CurrentSchema.SortOrderEnum;
            _getSortUserIndex = sortOrder;
        }
        return (int) _getSortUserIndex;
    }




    private bool? _showAllSchemaCookie;
    public bool ShowAllSchemaCookie()
    {
        if (_showAllSchemaCookie == null)
        {
            string name = SchemaSettingsCookie["AllSchema"];
            var newValue = !String.IsNullOrEmpty(name) && name == "1";
            _showAllSchemaCookie = newValue;
        }
        return (bool) _showAllSchemaCookie;
    }

    #endregion 
    #endregion

    #region Permissions
    /// <summary>
    /// The lazy getters below compute their value on first read unless a caller set one through the
    /// setter first; after that, the stored value is returned.
    /// </summary>
    public bool ShowOtherSchemas
    {
        get
        {
            // Other schemas are shown only to owners who also have the AllSchema cookie flag on.
            if (_showOtherSchemas == null)
                if(IsOwnerSchema() && ShowAllSchemaCookie())
                    _showOtherSchemas = true;
                else
                    _showOtherSchemas = false;
            return (bool)_showOtherSchemas;
        }
        set
        {
            _showOtherSchemas = value;
        }
    }

    public bool ShowUserWishSchema
    {
        get
        {
            if (_showUserWishSchema == null)
                    _showUserWishSchema = IsOwnerSchema();
            return (bool)_showUserWishSchema;
        }
        set
        {
            _showUserWishSchema = value;
        }
    }

    public bool ShowStaffNeeds
    {
        get
        {
            // Owners always see staff needs; other users need the use or see permission.
            if (_showStaffNeeds == null)
                if(IsOwnerSchema() || CanUseStaffNeeds() || CanSeeStaffNeeds())
                    _showStaffNeeds = true;
                else
                    _showStaffNeeds = false;
            return (bool)_showStaffNeeds;
        }
        set
        {
            _showStaffNeeds = value;
        }
    }
    
    public bool ShowEconomy
    {
        get
        {
            // When the company hides economics, the value is forced to false on every read,
            // replacing anything set through the setter.
            if (IxbeDex.CurrentCompany.DisplayEconomics)
            {
                if (_showEconomy == null)
                    _showEconomy = IsOwnerEconomy();
            }
            else
            {
                _showEconomy = false;
            }

            return (bool)_showEconomy;
        }
        set
        {
            _showEconomy = value;
        }
    }
    public bool ShowAddUserToSchemaButton
    {
        get
        {
            if (_showAddUserToSchemaButton == null)
                _showAddUserToSchemaButton = IsOwnerSchema();
            return (bool)_showAddUserToSchemaButton;
        }
        set
        {
            _showAddUserToSchemaButton = value;
        }
    }

    public bool ShowRequestButton
    {
        get
        {
            // Works like ShowEconomy: with messages off, every read forces false over any value
            // set earlier.
            if (IxbeDex.CurrentCompany.DisplayMessages)
            {
                if (_showRequestButton == null)
                    _showRequestButton = IsOwnerSchema();
            }
            else
            {
                _showRequestButton = false;
            }
            return (bool)_showRequestButton;
        }
        set
        {
            _showRequestButton = value;
        }
    }

    /// <summary>
    /// This helper and the ones below return a CSS display value, "block" or "none", for the
    /// markup.
    /// </summary>
    public string IsSchemaOwnerDisplay()
    {
        if (IsOwnerSchema() || CanEditOwnEvents())
            return "block";
        return "none";
    }
    public string IsRealSchemaOwnerDisplay()
    {
        if (IsOwnerSchema())
            return "block";
        return "none";
    }
    public string IsSchemaOwnerDisplayAbs()
    {
        if (IsOwnerSchema())
            return "block";
        return "none";
    }
    public string IsEconomyOwnerDisplay()
    {
        if (IsOwnerEconomy())
            return "block";
        return "none";
    }

    public string CanUseStaffNeedsDisplay()
    {
        if (CanUseStaffNeeds())
            return "block";
        return "none";
    }

    public string CanUseEventTypesDisplay()
    {
        if (IsOwnerSchema() || CanEditOwnEvents())
            return "block";
        return "none";
    }


    // private variables
    private bool? _showOtherSchemas;
    private bool? _showUserWishSchema;
    private bool? _showStaffNeeds;
    private bool? _showEconomy;
    private bool? _showAddUserToSchemaButton;
    private bool? _showRequestButton;

    private bool? _isOwnerSchema;
    /// <summary>
    /// Developers and higher are owners without a lookup. Everyone else must appear in OwnerList
    /// for the current schema, and with no schema OwnerList is null, so the result is false. The
    /// result is cached for the control's lifetime.
    /// </summary>
    public bool IsOwnerSchema()
    {
        if (_isOwnerSchema != null)
            return (bool)_isOwnerSchema;
        if (IxbeDex.CurrentUser.User.UserLevel >= (int)UserStatic.UserLevel.Developer)
        {
            _isOwnerSchema = true;
            return (bool)_isOwnerSchema;
        }

        if (OwnerList != null)
            if (OwnerList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId) > 0)
            {
                _isOwnerSchema = true;
                return (bool)_isOwnerSchema;
            }
        _isOwnerSchema = false;
        return (bool)_isOwnerSchema;
    }

    private bool? _isOwnerEconomy;
    /// <summary>
    /// Economy access needs a row in the owner status list for this user with CanSeeEconomy set,
    /// unless the user is at Developer level or higher.
    /// </summary>
    public bool IsOwnerEconomy()
    {
        if (_isOwnerEconomy != null)
            return (bool)_isOwnerEconomy;
        if (IxbeDex.CurrentUser.User.UserLevel >= (int)UserStatic.UserLevel.Developer)
        {
            _isOwnerEconomy = true;
            return (bool)_isOwnerEconomy;
        }

        if (OwnerStatusList != null)
            if (OwnerStatusList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanSeeEconomy == true) > 0)
            {
                _isOwnerEconomy = true;
                return (bool)_isOwnerEconomy;
            }

        _isOwnerEconomy = false;
        return (bool)_isOwnerEconomy;

    }

    private bool? _canUseStaffNeeds;
    /// <summary>
    /// Returns false for schema owners, which is why callers pair it with IsOwnerSchema. Non-owners
    /// get true from their status row's flag, or when the schema's type text equals the Needs value
    /// as a number string.
    /// </summary>
    public bool CanUseStaffNeeds()
    {
        if (_canUseStaffNeeds != null)
            return (bool)_canUseStaffNeeds;

        if (IsOwnerSchema())
        {
            _canUseStaffNeeds = false;
            return (bool)_canUseStaffNeeds;
        }

        if (OwnerStatusList != null)
            if (OwnerStatusList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanUseStaffNeeds == true) > 0)
            {
                _canUseStaffNeeds = true;
                return (bool)_canUseStaffNeeds;
            }

        if (CurrentSchema != null && CurrentSchema.FkSchemaType == ((int)Ixnerix.BusinessLogic.SchemaType.Needs).ToString())
        {
            _canUseStaffNeeds = true;
            return (bool)_canUseStaffNeeds;
        }

        _canUseStaffNeeds = false;
        return (bool)_canUseStaffNeeds;
    }


    private bool? _canSeeStaffNeeds;
    /// <summary>
    /// Depends only on the status row flag. Unlike CanUseStaffNeeds it has no owner shortcut and no
    /// schema type rule, and it is false when no schema exists.
    /// </summary>
    public bool CanSeeStaffNeeds()
    {
        if (_canSeeStaffNeeds != null)
            return (bool)_canSeeStaffNeeds;

        if (OwnerStatusList != null)
            if (OwnerStatusList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanSeeStaffNeeds == true) > 0)
            {
                _canSeeStaffNeeds = true;
                return (bool)_canSeeStaffNeeds;
            }

        _canSeeStaffNeeds = false;
        return (bool)_canSeeStaffNeeds;
    }

    private bool? _CanStaffNeedsQueue;
    public bool CanStaffNeedsQueue()
    {
        if (_CanStaffNeedsQueue != null)
            return (bool)_CanStaffNeedsQueue;

        if (OwnerStatusList != null)
            if (OwnerStatusList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanNeedEventQueue == true) > 0)
            {
                _CanStaffNeedsQueue = true;
                return (bool)_CanStaffNeedsQueue;
            }

        _CanStaffNeedsQueue = false;
        return (bool)_CanStaffNeedsQueue;
    }

    private bool? _CanMoveOwnEventToNeeds;
    public bool CanMoveOwnEventToNeeds()
    {
        if (_CanMoveOwnEventToNeeds != null)
            return (bool)_CanMoveOwnEventToNeeds;

        if (OwnerStatusList != null)
            if (OwnerStatusList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanMoveOwnEventToNeeds == true) > 0)
            {
                _CanMoveOwnEventToNeeds = true;
                return (bool)_CanMoveOwnEventToNeeds;
            }

        _CanMoveOwnEventToNeeds = false;
        return (bool)_CanMoveOwnEventToNeeds;
    }

    private bool? _canEditOwnEvents;
    /// <summary>
    /// Owners get false here, so display helpers combine it with IsOwnerSchema to cover both
    /// groups.
    /// </summary>
    public bool CanEditOwnEvents()
    {
        if (_canEditOwnEvents != null)
            return (bool)_canEditOwnEvents;

        if (IsOwnerSchema())
        {
            _canEditOwnEvents = false;
            return (bool)_canEditOwnEvents;
        }

        if (OwnerStatusList != null)
            if (OwnerStatusList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanEditOwnEvents == true) > 0)
            {
                _canEditOwnEvents = true;
                return (bool)_canEditOwnEvents;
            }

        _canEditOwnEvents = false;
        return (bool)_canEditOwnEvents;
    }
    #endregion

    #region Properties

    private List<tblSchemaOwnerMapping> _ownerList;
    /// <summary>
    /// Stays null while there is no current schema, so ownership checks fall through to false until
    /// a schema exists.
    /// </summary>
    public List<tblSchemaOwnerMapping> OwnerList
    {
        get
        {
            if (_ownerList == null)
                if (CurrentSchema != null)
                    _ownerList = sm.GetOwnersFromSchemaId(CurrentSchema.pkId);
            return _ownerList;
        }
        set { _ownerList = value; }
    }

    private List<tblSchemaOwnerMapping> _ownerStatusList;
    /// <summary>
    /// A second list fetched separately from OwnerList. It carries the per-user permission flags
    /// that the Can... methods and IsOwnerEconomy read.
    /// </summary>
    public List<tblSchemaOwnerMapping> OwnerStatusList
    {
        get
        {
            if (_ownerStatusList == null)
                if (CurrentSchema != null)
                    _ownerStatusList = sm.GetOwnerStatusFromSchemaId(CurrentSchema.pkId);
            return _ownerStatusList;
        }
        set { _ownerStatusList = value; }
    }

    // private variables
    private int? _currentSchemaType;
    public int CurrentSchemaType
    {
        get
        {
            if (_currentSchemaType == null)
                _currentSchemaType = (int)SchemaState.SchemaType.Normal;
            return (int)_currentSchemaType;
        }
        set
        {
            _currentSchemaType = value;
        }
    }

    private tblSchema _currentSchema;
    /// <summary>
    /// Order of lookup: cached field, then CurrentState, then the first schema the user may view. A
    /// schema found that last way is written back to CurrentState with its id as SelectedSchema, so
    /// later requests reuse it. Returns null when the user may view no schema.
    /// </summary>
    public tblSchema CurrentSchema
    {
        get
        {
            if (_currentSchema != null)
                return _currentSchema;
            if (CurrentState.CurrentSchema != null)
                _currentSchema = CurrentState.CurrentSchema;
            else
            {
                _currentSchema = FullList.FirstOrDefault();
                if (_currentSchema != null)
                {
                    CurrentState.CurrentSchema = _currentSchema;
                    CurrentState.SelectedSchema = _currentSchema.pkId;
                }
            }
            return _currentSchema;
        }
        set { _currentSchema = value; }
    }

    private List<tblSchema> _schemaList;
    public List<tblSchema> SchemaList
    {
        get
        {
            // Only enabled, public schemas of the user's company are kept, and every visibility
            // check below works from this list.
            if (_schemaList == null)
                _schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).Where(e => e.IsEnabled && e.IsPublic).ToList();
            return _schemaList;
        }
        set { _schemaList = value; }
    }

    /// <summary>
    /// Developers and users allowed to view all schemas get every schema from SchemaList. Others
    /// get their view-mapped schemas and then the schemas they own. Both come as the same objects
    /// from SchemaList, so Distinct removes a schema that is both mapped and owned. Mapping order
    /// comes first in the result, and that order decides which schema CurrentSchema picks by
    /// default.
    /// </summary>
    private List<tblSchema> CheckSchemaList()
    {
        List<tblSchema> list = new List<tblSchema>();
        if (IxbeDex.CurrentUser.User.UserLevel >= (int)UserStatic.UserLevel.Developer || (IxbeDex.CurrentUser.User.canViewAllSchema != null && (bool)IxbeDex.CurrentUser.User.canViewAllSchema))
            list = SchemaList;
        else
        {
            if (IxbeDex.CurrentUser.User.UserSchemaViewMapping != null && IxbeDex.CurrentUser.User.UserSchemaViewMapping.Count > 0)
            {
                foreach (tblUserSchemaViewMapping svm in IxbeDex.CurrentUser.User.UserSchemaViewMapping)
                {
                    var schema = SchemaList.FirstOrDefault(e => e.pkId == svm.FkSchemaId);
                    if (schema != null)
                        list.Add(schema);
                }
            }

            list.AddRange(SchemaList.Where(schema => IxbeDex.CurrentUser.IsOwnerSchema(schema.pkId)));

        }
        return list.Distinct().ToList();
    }
    private List<tblSchema> _fullList;
    public List<tblSchema> FullList
    {
        get
        {
            if (_fullList == null)
                _fullList = CheckSchemaList();
            return _fullList;
        }
    }
    #endregion
}
