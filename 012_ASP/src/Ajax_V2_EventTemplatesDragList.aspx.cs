/*
 * Binds a repeater to the company's active event type templates, leaving out the empty placeholder
 * type, bookable-item types and types tied to another schema, sorted by DisplayDate.
 * GetHotKeyForEventType keeps state across calls in _currentString, HotkeyClass and
 * HotkeyDictionary, so its results depend on being called once per type in that sorted order, and
 * HotkeyArray only reflects calls made before it is read. GetImageLinkForEventTypeList builds a
 * query string of colour, background image, name and time for a type, shaped by the "Image" value
 * of the SchemaSetup cookie.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventTemplatesDragList : System.Web.UI.Page
{
    /// <summary>
    /// Created on first use and kept for the rest of this page instance.
    /// </summary>
    private HttpCookie _schemaSettingsCookie;
    string _eventImageStyleCookie;
    private void LoadEventTypes()
    {
        // Populate template dragable list
        List<tblEventType> eventTypeList = SchemaManager.Instance.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(e => e.Name != Constants.EMPTY_EVENTTYPE_NAME && e.isActive == true && e.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT && (e.FkSchemaId == null || e.FkSchemaId == CurrentState.SelectedSchema)).OrderBy(x => x.DisplayDate).ToList();
        repEventType.DataSource = eventTypeList;
        repEventType.DataBind();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LoadEventTypes();
    }

    private HttpCookie SchemaSettingsCookie
    {
        get
        {
            if (_schemaSettingsCookie == null)
            {
                var getSCookie = Request.Cookies["SchemaSetup"];

                // Without the request cookie a new empty one is used, so every setting read from
                // it is null; it is not added to the response here.
                if (getSCookie != null && getSCookie.Value != null)
                    _schemaSettingsCookie = getSCookie;
                else
                    _schemaSettingsCookie = new HttpCookie("SchemaSetup");
            }
            return _schemaSettingsCookie;
        }
    }

    public string EventImageStyleCookie()
    {
        // Only a non-empty setting is cached, so an empty one is looked up again on each call.
        if (string.IsNullOrEmpty(_eventImageStyleCookie))
        {
            string schemaImageSetting = SchemaSettingsCookie["Image"];
            if( !string.IsNullOrEmpty(schemaImageSetting))
                _eventImageStyleCookie = schemaImageSetting;
        }
        return _eventImageStyleCookie;
    }

    public string HotkeyArray
    {
        get
        {
            string output = "";

            // Serializes the collected pairs of hotkey letter and event type id.
            output = MELVALIN.Serialize.JSON.SerializeJson(HotkeyDictionary);

            return output;
        }
    }

    /// <summary>
    /// Overwritten by every GetHotKeyForEventType call, so it describes only the most recent type.
    /// </summary>
    public string HotkeyClass = "";

    public List<string[]> HotkeyDictionary = new List<string[]>();
    /// <summary>
    /// Holds the previous type's hotkey letter so consecutive types with the same letter get only
    /// one hotkey.
    /// </summary>
    private string _currentString = "";


    public string GetHotKeyForEventType(tblEventType eventtype)
    {
        var output = "";
        if (!string.IsNullOrEmpty(eventtype.DisplayDate))
        {
            // The first character's case is flipped: with sorted names "Apple", "Avocado", "Berry"
            // the keys are "a", none, "b", since Avocado repeats "a"; "apple" would give "A", a
            // different key.
            char c = eventtype.DisplayDate.FirstOrDefault();
            string currentString;
            if (char.IsUpper(c))
                currentString = c.ToString(CultureInfo.InvariantCulture).ToLower();
            else
                currentString = c.ToString(CultureInfo.InvariantCulture).ToUpper();

            if (currentString != _currentString)
            {
                // Returns an HTML attribute fragment in single quotes, or an empty string when no
                // hotkey is assigned.
                output = "data-hotkey='" + currentString + "'";
                HotkeyClass = " hasHotkey";
                HotkeyDictionary.Add(new[] { currentString, eventtype.pkId });
            }
            else
            {
                HotkeyClass = "";
            }

            _currentString = currentString;
        }

        return output;
    }

    /// <summary>
    /// Default values used when an event type has no colour or background image; the count stays
    /// "0" and Ico empty unless a caller changes them.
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

    public EventImageInfo GetEventImageLinkForCurrentSchema(tblEventType eventType, bool includeCount, EventImageInfo eventDetails, string imageLinkStyle)
    {
        // The name is HTML-decoded and then URL-encoded so it can go into a query-string value.
        eventDetails.Name = HttpUtility.UrlEncode(HttpUtility.HtmlDecode(eventType.DisplayDate));

        // Time comes from the label only when the type has a Name.
        if (!string.IsNullOrEmpty(eventType.Name))
            eventDetails.Time = HttpUtility.UrlEncode(eventType.DisplayDateLable);

        // The comparison uses the decoded time because Time is stored URL-encoded; a "00:00-00:00"
        // range, time-off and staff-timer types show no time.
        if (HttpUtility.UrlDecode(eventDetails.Time) == "00:00-00:00" || eventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF || eventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED)
            eventDetails.Time = "";

        if (eventType.Color != null)
            eventDetails.Color = HttpUtility.UrlEncode(eventType.Color);

        if (eventType.BgImage != null)
            eventDetails.BgImage = HttpUtility.UrlEncode(eventType.BgImage);

        // Style "time" shows the label as the name, "text" drops the time, and any other value
        // keeps both.
        if (imageLinkStyle == "time")
        {
            eventDetails.Name = HttpUtility.UrlEncode(eventType.DisplayDateLable);
        }
        else if (imageLinkStyle == "text")
        {
            eventDetails.Time = "";
        }

        return eventDetails;
    }

    public string GetImageLinkForEventTypeList(tblEventType eventType)
    {
        var schemaImageSetting = EventImageStyleCookie();        
        var output = "";
        var eventDetails = new EventImageInfo();

        // Null types and the empty placeholder type give an empty string.
        if (eventType != null && eventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
        {
            eventDetails = GetEventImageLinkForCurrentSchema(eventType, false, eventDetails, schemaImageSetting);
        }
        else
        {
            return "";    
        }

        // Ico is never set on this path, so "i=" is always empty; e.g. colour ff0000, default
        // image, name Day and no time give "c=ff0000&p=bgE0.png&l=Day&t=&i=".
        output = "c=" + eventDetails.Color + "&p=" + eventDetails.BgImage + "&l=" + eventDetails.Name + "&t=" + eventDetails.Time + "&i=" + eventDetails.Ico;

        return output;
    }
}
