/*
 * Page methods called from the scheduling web client, each returning a small string, flag or
 * anonymous object used to draw one cell or event in a schema grid. Read-only helpers derive
 * holiday names, red-day CSS suffixes, minute offsets, labels and icons from a tblEvent. The
 * GetLink overloads pass an event to one of two EventImageInfo builders, chosen by whether it
 * belongs to CurrentState.CurrentSchema, and join the URL-encoded result into a query string. The
 * remaining methods create or update events and event types through AddEvent, SchemaManager and
 * the Create*FromEventInfo helpers, and return "ok"-prefixed strings or a message text for the
 * client to check.
 */
using System;
using System.Transactions;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Salary;
using System.Web.Services;
using System.Web.SessionState;


public partial class MethodProxy_Schema2 : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Looks up date in the SwedishHolidays calendar for its year, with the Julafton and Nyårsafton
    /// keys added when missing, and takes the first key whose value equals date exactly. A time of
    /// day on date prevents any match. Then, if eventData has an event of the fixed event type id
    /// with OB entries, the names of its isHoliday entries replace the calendar name. With two or
    /// more such entries, the one with the latest StartDate wins. If none of its entries are
    /// holidays, the result becomes empty even when the calendar matched.
    /// </summary>
    [WebMethod]
    public static string GetHolidayName(DateTime date, List<tblEvent> eventData)
    {
        string holidayName = "";
        var dict = SwedishHolidays.GetHolidays(date.Year);
        // Add throws on a duplicate key and DateTime throws on an out-of-range year, so any
        // failure here gives an empty name instead of a partial lookup.
        try
        {
            if (!dict.ContainsKey("Julafton")) dict.Add("Julafton", new DateTime(date.Year, 12, 24));
            if (!dict.ContainsKey("Nyårsafton")) dict.Add("Nyårsafton", new DateTime(date.Year, 12, 31));

        }
        catch
        {
            return holidayName;
        }
        

        if (dict.ContainsValue(date))
        {
            // Two holidays on one date would both match; FirstOrDefault keeps whichever the
            // dictionary yields first.
            holidayName = dict.Where(a => a.Value == date).FirstOrDefault().Key;
        }

        if(eventData != null && eventData.Any())
        {
            var cEvent = eventData.Where(x => x.FkEventTypeId == "3522B264-CC7A-43E8-98CD-8E9D8ED9E03E").FirstOrDefault();
            if(cEvent != null && cEvent.OB != null && cEvent.OB.Count > 0)
            {
                List<EventOB> holidays = cEvent.OB.Where(e => e.isHoliday == true).ToList();

            if (holidays.Count() > 1)
                holidayName = holidays.OrderByDescending(e => e.StartDate).Select(e => e.holidayName).FirstOrDefault();
            else
                holidayName = holidays.Select(e => e.holidayName).FirstOrDefault();
            }

        }

        

        // Null from the FirstOrDefault calls above is normalised, so callers only ever receive a
        // string.
        if (string.IsNullOrEmpty(holidayName))
            holidayName = "";

        return holidayName;
    }

    /// <summary>
    /// Returns a CSS class suffix with a leading space so it can be appended to an existing class
    /// attribute. The cases are checked in order: today, then Sunday, then a calendar holiday. A
    /// Sunday that is also a holiday therefore gets " redDay", and today always gets " today". Any
    /// other date gets an empty string.
    /// </summary>
    [WebMethod]
    public static string GetRedDays(DateTime date)
    {
        int dayofWeekInt = (int)date.DayOfWeek;
        bool isHoliday = false;

        Dictionary<string, DateTime> holidayDict = SwedishHolidays.GetHolidays(date.Year);


        if (holidayDict.ContainsValue(date))
            isHoliday = true;

        // Comparing formatted yyyy-MM-dd strings checks only the calendar day, so a date carrying
        // a time of day still counts as today.
        if (date.ToString("yyyy-MM-dd") == DateTime.Today.ToString("yyyy-MM-dd"))
            return " today";
        else
            if (dayofWeekInt == (int)DayOfWeek.Sunday)
                return " redDay";
            else
                if (isHoliday)
                    return " isHoliday";

        return "";
    }
    [WebMethod]
    public static string GetStaffNeedsStatus(List<tblEvent> eventList, List<tblEvent> staffNeedsEventList, DateTime dateStart, DateTime dateEnd)
    {
        return "Behov";
    }

    /// <summary>
    /// Only events whose schema id equals the current schema's pkId may be dragged in the client.
    /// Null events and events from other schemas get "no-drag".
    /// </summary>
    [WebMethod]
    public static string GetEventSchemaStatus(tblEvent _event)
    {
        string eventSchemaStatus = "no-drag";
        if (_event != null)
        {
            if (_event.FkSchemaId == CurrentState.CurrentSchema.pkId)
                eventSchemaStatus = "drag";
        }

        return eventSchemaStatus;
    }

    /// <summary>
    /// Returns info about break on times
    /// </summary>
    [WebMethod]
    public static string GetBreakFromEvent(tblEvent _event)
    {
        // The label stays empty unless both break times are set. For a break from 12:00 to 12:30
        // it reads "Rast: 12:00 - 12:30".
        string breakLabel = "";

        // Break from event
        if (_event != null && _event.BreakStartDateTime.HasValue && _event.BreakEndDateTime.HasValue)

            breakLabel += "Rast: " + _event.BreakStartDateTime.Value.ToString("HH:mm") + " - " + _event.BreakEndDateTime.Value.ToString("HH:mm");

        return breakLabel;
    }

    /// <summary>
    /// Gives the whole shift length in minutes, which may include a fraction. A shift from 08:00 to
    /// 16:30 returns "510". A shift that ends past midnight still comes out right, because both
    /// full DateTimes are subtracted.
    /// </summary>
    [WebMethod]
    public static string GetMinutesFromEvent(tblEvent _event)
    {
        return (_event.WorkEndDateTime - _event.WorkStartDateTime).TotalMinutes.ToString();
    }

    /// <summary>
    /// Gives the minutes from midnight to the shift start. For the second part of a split event,
    /// which lies on the next day, one full day (1440) is added so the client places it after the
    /// first day. A 01:30 start returns "90", or "1530" when split.
    /// </summary>
    [WebMethod]
    public static string GetMinutesFromDayStartForEvent(tblEvent _event)
    {
        string minutesFromDayStart = _event.WorkStartDateTime.TimeOfDay.TotalMinutes.ToString();
        if (_event.IsEventSplitAndLastPartOnNextDay)
            minutesFromDayStart = (int.Parse(minutesFromDayStart) + 1440).ToString();

        return minutesFromDayStart;
    }

    /// <summary>
    /// Gives "0" when the shift starts and ends on the same date. Otherwise it subtracts an hour
    /// and the end time's minute-of-day from startHour's minute-of-day. With startHour 06:00 and an
    /// end at 02:00 that is 360 - 60 - 120 = 180.
    /// </summary>
    [WebMethod]
    public static string GetMinutesToDayEndForEvent(tblEvent _event, DateTime startHour)
    {
        string getMinutesToDayForEvent = "0";
        if (_event.WorkStartDateTime.Date != _event.WorkEndDateTime.Date)
            getMinutesToDayForEvent = (startHour.TimeOfDay.TotalMinutes - 60 - _event.WorkEndDateTime.TimeOfDay.TotalMinutes).ToString();

        return getMinutesToDayForEvent;
    }

    /// <summary>
    /// An attested event shows the lock icon even when it also has staff time. "staff" appears only
    /// for unattested events with staff time.
    /// </summary>
    [WebMethod]
    public static string GetIconStatus(tblEvent _event)
    {
        if (_event.IsAttested)
            return "lock";
        else if (_event.HasStaffTime)
            return "staff";

        return "";
    }

    /// <summary>
    /// Same as GetComment except the alias is HTML-encoded, for direct insertion into markup. An
    /// event without an alias gives an empty string.
    /// </summary>
    [WebMethod]
    public static string GetEncodedComment(tblEvent _event)
    {
        string returnComment = "";
        if (_event != null)
            if (!string.IsNullOrEmpty(_event.tblEventType.Alias))
                returnComment = HttpUtility.HtmlEncode(_event.tblEventType.Alias);

        return returnComment;
    }

    [WebMethod]
    public static string GetComment(tblEvent _event)
    {
        string returnComment = "";
        if (_event != null)
            if (!string.IsNullOrEmpty(_event.tblEventType.Alias))
                returnComment = _event.tblEventType.Alias;

        return returnComment;
    }

    /// <summary>
    /// Events whose type DisplayDate equals the empty-event-type constant get no time label. Other
    /// events get the type's combined date label and name, HTML-encoded.
    /// </summary>
    [WebMethod]
    public static string GetTimeLabel(tblEvent _event)
    {
        string returnTimeLabel = "";
        if (_event != null)
            if (_event.tblEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
                returnTimeLabel = HttpUtility.HtmlEncode(_event.tblEventType.DisplayDateLableAndName);

        return returnTimeLabel;
    }

    /// <summary>
    /// Filters the list to events of one event type and returns their primary keys, in list order.
    /// </summary>
    private static string[] GetEventIdArrayString(IEnumerable<tblEvent> staffNeedsEventList, string eventTypeId)
    {
        return staffNeedsEventList.Where(ev => ev.FkEventTypeId == eventTypeId).Select(ev => ev.pkId).ToArray();
    }

    /// <summary>
    /// Builds the per-user row object for the client. The user name is sent only when it starts
    /// with an underscore; otherwise username is empty. The availability list is a deferred LINQ
    /// query: GetAvalibelStatus runs on each of the user's events only when the object is
    /// enumerated, for example during serialization.
    /// </summary>
    private static object GetUser(tblUsers user, IEnumerable<tblEvent> avalibleEventList, List<UserSortOrder> sortOrderList)
    {
        string userName = "";
        if (user.UserName.StartsWith("_"))
            userName = user.UserName;
        
        return new
                    {
                        id = user.pkId,
                        fullname = user.FullName,
                        list = avalibleEventList.Where(av => av.tblUsers.pkId == user.pkId).Select(av => GetAvalibelStatus(av)),
                        username = userName,
                        groupName = user.tblEmployeeGroup.name,
                        sortOrder = GetUserSortOrder(user, sortOrderList),
                    };


    }

    /// <summary>
    /// Returns -1 to put the logged-in user first, but only when the company's CurrentUserOnTop
    /// setting is true and that user is an administrator. Otherwise it returns the user's entry in
    /// sortOrderList, or 0 when there is none. Any exception, including a null sortOrderList, is
    /// logged and also gives 0.
    /// </summary>
    private static int GetUserSortOrder(tblUsers user, List<UserSortOrder> sortOrderList)
    {
        try
        {
            var s = sortOrderList.FirstOrDefault(c => c.userId == user.pkId);

            // The company setting is read again on every call, once per user row.
            tblCompanySettingsMapping settings = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.CurrentUserOnTop);  // Coworker next to schema owner in schemas
            string currentLoggedOnUserId = IxbeDex.CurrentUser.User.pkId;

            if(settings != null && settings.val_bool != null && settings.val_bool.Value == true && user.UserLevel == (int)Constants.UserLevel.Administrator && user.pkId == currentLoggedOnUserId)
            {
                return -1;
            }

            if (s != null)
                return sortOrderList != null && sortOrderList.Count > 0 ? s.sortOrder : 0;
            else
                return 0;
        }
        catch(Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), "MethodProxy_Schema2", "SortOrder", ex);

            return 0;
        }
    }

    /// <summary>
    /// Maps an availability or request event to the label, colour, title, date and id the client
    /// shows. Classification 8 gets green with the time label, 7 gets red with the time label, 6
    /// gets only the display date, and anything else gets an empty label. An event whose type has
    /// no classification still returns its title, date and id, with an empty label and colour.
    /// </summary>
    [WebMethod]
    public static object GetAvalibelStatus(tblEvent item)
    {
        string label = "";
        string eventColor = "";
        if (item != null)
        {
            string eventId = item.pkId;
            tblEventType itemEventType = item.tblEventType;
            var startDate = item.dateStart;
            // In a custom date format "/" stands for the culture's date separator. Under a culture
            // that uses "-" the string comes out dashed, and the Replace turns it back into
            // slashes.
            string date = startDate.ToString("yyyy/MM/dd").Replace("-", "/");

            if (itemEventType != null)
            {
                if (itemEventType.tblEventTypeClassification != null)
                {
                    switch (itemEventType.tblEventTypeClassification.pkId)
                    {
                        //// Approved request
                        case 8:
                            eventColor = "#59AB77";
                            label = itemEventType.DisplayDateLable;
                            // "00:00-00:00" means the type has no times set, so the plain display
                            // date is shown instead of a zero range.
                            if (label == "00:00-00:00")
                                label = itemEventType.DisplayDate;
                            break;
                        //// NOT Approved request
                        case 7:
                            eventColor = "#AB5959";
                            label = itemEventType.DisplayDateLable;
                            if (label == "00:00-00:00")
                                label = itemEventType.DisplayDate;
                            break;
                        //// User avalible event
                        case 6:
                            label = itemEventType.DisplayDate;
                            break;
                        default:
                            label = "";
                            break;
                    }
                }
                
                string title = itemEventType.Alias;
                string data = itemEventType.DisplayDateLable + " " + title;

                return new
                {
                    label = label,
                    color = eventColor,
                    title = data,
                    requestDate = date,
                    eventId = eventId,
                };
            }
        }
        // Null events, and events without an event type, get an object of the same shape with
        // empty fields, so the client can read it the same way.
        return new
        {
            label = label,
            color = eventColor,
            title = "",
            requestDate = "",
            eventId = "",
        };
       
    }

    /// <summary>
    /// Returns the station name of the event's schema, or an empty string when the schema or its
    /// station is missing.
    /// </summary>
    [WebMethod]
    public static string GetStation(tblEvent _event)
    {
        if (_event.tblSchema != null && _event.tblSchema.tblStation != null)
            return _event.tblSchema.tblStation.name;

        return "";
    }

    [WebMethod]
    public static string GetSchema(tblEvent _event)
    {
        if (_event.tblSchema != null)
            return _event.tblSchema.name;
        else
            return "";
    }

    /// <summary>
    /// Only the first absence linked to the event is reported, by its absence name.
    /// </summary>
    [WebMethod]
    public static string GetAbsence(tblEvent _event)
    {
        if (_event.tblEventAbsence.Any())
        {
            tblEventAbsence item = _event.tblEventAbsence.FirstOrDefault();

            if (item != null)
                return item.tblAbsence.absenceName;            
        }

        return "";
    }

    /// <summary>
    /// Asks SchemaManager for the booking status of this event type on the event's start date, for
    /// the logged-in user and the event's schema. Events without a type give "0".
    /// </summary>
    [WebMethod]
    public static string GetBookingStatus(tblEvent ev)
    {
        if (ev.tblEventType != null)
        {
            String userId = IxbeDex.CurrentUser.User.pkId;
            String schemaId = ev.FkSchemaId;
            return SchemaManager.Instance.GetBookingStatus(ev.tblEventType.pkId, ev.dateStart, userId, schemaId);
        }

        return "0";
    }

    /// <summary>
    /// Turns the work-request mapping type id stored for the event into a short code for the
    /// client. Unknown ids, and a null event, give an empty string.
    /// </summary>
    [WebMethod]
    public static string GetWorkRequestMappingTypeToShort(tblEvent ev)
    {
        if (ev != null)
        {
            string evPkid = ev.pkId;
            string evRequestType = SchemaManager.Instance.GetWorkRequestMappingType(evPkid);

            switch (evRequestType)
            {
                case RequestBoking:
                    return "rb";
                case "30DA314F-4FCD-4411-B194-A4116E0F437B":
                    return "rc";
                case "38D29FAB-6BF1-4088-94AF-F3165CB3ECF1":
                    return "rsbu";
                case "6FED107D-EE0D-4F42-9B46-B32FE8BFE245":
                    return "rbtbi";
                case "7B1B82A9-E8D1-425B-A185-5AADE0969A48":
                    return "rbq";
                case "1194B30F-A597-4EFD-8785-3393AD9AF72C":
                    return "rge";
                default:
                    return "";
            }
        }

        return "";
    }

    /// <summary>
    /// Fills eventDetails for an event in the schema being viewed. Text that ends up in GetLink's
    /// query string is URL-encoded. Absence events that are not classification 2 get an "(F) "
    /// prefix, the absence background and the "abs" icon. A type background image later replaces
    /// that background only when the event has no absence rows. Attestation then overrides the
    /// icon: "lock" if attested, otherwise "week" when staff time exists. imageLinkStyle "time"
    /// puts the time range in the main label, and "text" clears the time label.
    /// </summary>
    [WebMethod]
    public static EventImageInfo GetEventImageLinkForCurrentSchema(tblEvent _event, bool includeCount, EventImageInfo eventDetails, string imageLinkStyle)
    {
        #region Event is Absence
        if (_event.Absence.isSet && _event.tblEventType.tblEventTypeClassification.pkId != 2)
        {
            // DisplayDate is HTML-decoded before URL-encoding, so entities stored in it are not
            // encoded twice in the link.
            eventDetails.label = "(F) " + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblEventType.DisplayDate));
            eventDetails.bgImage = "bgE3.png";
            eventDetails.ico = "abs";
        }
        else
        {
            eventDetails.label = HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblEventType.DisplayDate));
        }
        #endregion

        #region Event is NOT Absence, set Timelabel

        if (!string.IsNullOrEmpty(_event.tblEventType.Name))
        {
            eventDetails.timeLabel = _event.tblEventType.DisplayDateLable;
        }

        #endregion

        #region Event is NOT Timelabel, DO NOT show Timelabel

        // The time label is cleared when no times are set, and for time-off or timer-created
        // classifications, where a time range is not shown.
        if (eventDetails.timeLabel == "00:00-00:00"  // No timestamps set
            || _event.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF
            || _event.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED)
        {
            eventDetails.timeLabel = "";
        }
        #endregion

        #region Event SubLabel

        // Events in the current schema never carry a schema or station sub-label.
        eventDetails.subLabel = "";

        #endregion

        #region Event Color

        if (_event.tblEventType.Color != null)
            eventDetails.color = HttpUtility.UrlEncode(_event.tblEventType.Color);

        #endregion

        #region Event BgImage

        if (_event.tblEventType.BgImage != null && _event.tblEventAbsence.Count < 1)
            eventDetails.bgImage = HttpUtility.UrlEncode(_event.tblEventType.BgImage);

        #endregion

        #region Event Attest

        if (_event.IsAttested)
            eventDetails.ico = "lock";
        else
            if (!_event.IsAttested && _event.HasStaffTime)
                eventDetails.ico = "week";

        #endregion

        #region Event imagelink style

        if (imageLinkStyle == "time")
        {
            eventDetails.label = _event.tblEventType.DisplayDateLable;
        }
        else
        if (imageLinkStyle == "text")
        {
            eventDetails.timeLabel = "";
        }
        #endregion

        return eventDetails;
    }

    /// <summary>
    /// Builds the display data for an event from another schema. Its colour is always grey, so it
    /// stands apart from the schema being viewed. Its sub-label names where it comes from: just the
    /// schema name when it equals the station name, otherwise "station/schema". The absence prefix,
    /// time-label clearing, background image and icon rules follow
    /// GetEventImageLinkForCurrentSchema, but the absence test uses tblEventAbsence rows and no
    /// "abs" icon is set.
    /// </summary>
    [WebMethod]
    public static EventImageInfo GetEventImageLinkForOtherSchemaThanCurrent(tblEvent _event, bool includeCount, EventImageInfo eventDetails, string imageLinkStyle)
    {
        eventDetails.color = "aaaaaa";
        string stationName = "";

        if (_event.tblSchema.tblStation != null)
            if (_event.tblSchema.tblStation.name == _event.tblSchema.name)
                stationName += HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblSchema.name));
            else
                stationName += HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblSchema.tblStation.name)) + "/" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblSchema.name));
        else
            stationName += HttpUtility.UrlEncode(HttpUtility.HtmlDecode(""));

        eventDetails.subLabel = stationName;

        #region Event is Absence and not a Time event.

        if (_event.tblEventAbsence.Count > 0 && _event.tblEventType.tblEventTypeClassification.pkId != 2)
        {
            eventDetails.label = "(F) " + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblEventType.DisplayDate));
            eventDetails.bgImage = "bgE3.png";
        }
        else
        {
            eventDetails.label = HttpUtility.UrlEncode(HttpUtility.HtmlDecode(_event.tblEventType.DisplayDate));
        }

        #endregion

        #region Event is Timedisplay and timedisplay is set

        if (!string.IsNullOrEmpty(_event.tblEventType.Name))
            eventDetails.timeLabel = HttpUtility.UrlEncode(_event.tblEventType.DisplayDateLable);

        #endregion

        #region Event is NOT Timelabel and no timeLabel is set OR Timelabel has 00:00-00:00

        // The time label was URL-encoded above, so it is decoded before comparing it with the zero
        // range.
        if (HttpUtility.UrlDecode(eventDetails.timeLabel) == "00:00-00:00"
            || _event.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF
            || _event.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.STAFF_TIMER_CREATED)
        {
            eventDetails.timeLabel = "";
        }

        #endregion

        #region Event Bg Image
        if (_event.tblEventType.BgImage != null && _event.tblEventAbsence.Count < 1)
            eventDetails.bgImage = HttpUtility.UrlEncode(_event.tblEventType.BgImage);

        #endregion

        #region Attestering

        if (_event.IsAttested)
            eventDetails.ico = "lock";
        else
            if (!_event.IsAttested && _event.HasStaffTime)
                eventDetails.ico = "week";

        #endregion

        #region Event imagelink style

        if (imageLinkStyle == "time")
        {
            eventDetails.label = HttpUtility.UrlEncode(_event.tblEventType.DisplayDateLable);
        }
        else
        if (imageLinkStyle == "text")
        {
            eventDetails.timeLabel = "";
        }
        #endregion

        return eventDetails;
    }

    /// <summary>
    /// Client-facing overload that shows both the label and the time label.
    /// </summary>
    [WebMethod]
    public static string GetLink(tblEvent _event, bool includeCount)
    {
        return GetLink(_event, includeCount, "both");
    }

    /// <summary>
    /// Returns "" for a null event or one with the empty-event-type display date. Otherwise it
    /// picks the builder by schema: no schema or the current schema uses the current-schema
    /// builder, and any other schema uses the other-schema builder. The result is a query string
    /// with c colour, p background, l label, t time label, s sub-label and i icon, plus lc for the
    /// event count when includeCount is true.
    /// </summary>
    public static string GetLink(tblEvent _event, bool includeCount, string imageLinkStyle)
    {
        EventImageInfo eventDetails = new EventImageInfo();

        #region Event is Existing and not TimeLabel

        if (_event != null && _event.tblEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
        {
            #region Current schema
            if (_event.tblSchema == null || _event.tblSchema.pkId == CurrentState.CurrentSchema.pkId)
                eventDetails = GetEventImageLinkForCurrentSchema(_event, includeCount, eventDetails, imageLinkStyle);
            #endregion
            #region Different Schema
            else
            if (_event.tblSchema != null && _event.tblSchema.pkId != CurrentState.CurrentSchema.pkId)
                eventDetails = GetEventImageLinkForOtherSchemaThanCurrent(_event, includeCount, eventDetails, imageLinkStyle);
            #endregion
        }
        else
        {
            return "";
        }
        #endregion

        // A Count of 0 is shown as "1", so a single event always shows a count of at least one.
        // The invariant culture keeps the digits free of culture-specific formatting.
        eventDetails.eventCount = _event.Count == 0 ? "1" : _event.Count.ToString(CultureInfo.InvariantCulture);

        #region Construction

        if (includeCount)
            return string.Format("c={0}&p={1}&l={2}&t={3}&s={4}&i={5}&lc={6}", eventDetails.color, eventDetails.bgImage, eventDetails.label, eventDetails.timeLabel, eventDetails.subLabel, eventDetails.ico, eventDetails.eventCount);
        return string.Format("c={0}&p={1}&l={2}&t={3}&s={4}&i={5}", eventDetails.color, eventDetails.bgImage, eventDetails.label, eventDetails.timeLabel, eventDetails.subLabel, eventDetails.ico);
        #endregion
    }

    /// <summary>
    /// Same as the three-argument GetLink, but for need events it can add qc, the queue count from
    /// NeedEventListQueues, to the query string. In that case lc is always included, whatever
    /// includeCount is. An empty queue falls through to the normal output.
    /// </summary>
    public static string GetLink(tblEvent _event, bool includeCount, string imageLinkStyle, bool isNeed, tblUsers user)
    {
        EventImageInfo eventDetails = new EventImageInfo();

        #region Event is Existing and not TimeLabel

        if (_event != null && _event.tblEventType.DisplayDate != Constants.EMPTY_EVENTTYPE_NAME)
        {
            #region Current schema
            if (_event.tblSchema == null || _event.tblSchema.pkId == CurrentState.CurrentSchema.pkId)
                eventDetails = GetEventImageLinkForCurrentSchema(_event, includeCount, eventDetails, imageLinkStyle);
            #endregion
            #region Different Schema
            else
                if (_event.tblSchema != null && _event.tblSchema.pkId != CurrentState.CurrentSchema.pkId)
                    eventDetails = GetEventImageLinkForOtherSchemaThanCurrent(_event, includeCount, eventDetails, imageLinkStyle);
            #endregion
        }
        else
        {
            return "";
        }
        #endregion

        #region Construction

        eventDetails.eventCount = _event.Count == 0 ? "1" : _event.Count.ToString(CultureInfo.InvariantCulture);

        if (isNeed)
        {
            List<pNeedEventListQueues_Result> eventQue = EventDB.Instance.NeedEventListQueues(_event.FkEventTypeId, _event.dateStart, _event.FkSchemaId);
            var eventQueCount = eventQue.Count;

            if (eventQue.Count > 0)
            {
                // Handle user visibility
                if (user.UserLevel <= (int)Constants.UserLevel.Administrator)
                {
                    foreach(var item in eventQue)
                    {
                        if (item.fkUserId == user.pkId) {
                            // User has booked
                            eventQueCount = 1;
                            break;
                        } else
                        {
                            // If they do not find user then continue with value 0
                            eventQueCount = 0;
                        }
                    }
                }
                return string.Format("c={0}&p={1}&l={2}&t={3}&s={4}&i={5}&lc={6}&qc={7}", eventDetails.color, eventDetails.bgImage, eventDetails.label, eventDetails.timeLabel, eventDetails.subLabel, eventDetails.ico, eventDetails.eventCount, eventQueCount);
            }
        }

        eventDetails.eventCount = _event.Count == 0 ? "1" : _event.Count.ToString(CultureInfo.InvariantCulture);


        if (includeCount)
            return string.Format("c={0}&p={1}&l={2}&t={3}&s={4}&i={5}&lc={6}", eventDetails.color, eventDetails.bgImage, eventDetails.label, eventDetails.timeLabel, eventDetails.subLabel, eventDetails.ico, eventDetails.eventCount);
        return string.Format("c={0}&p={1}&l={2}&t={3}&s={4}&i={5}", eventDetails.color, eventDetails.bgImage, eventDetails.label, eventDetails.timeLabel, eventDetails.subLabel, eventDetails.ico);
        #endregion
    }


    /// <summary>
    /// Parses both dates, then tries to add one event of the given type per day, both ends
    /// included, into the company's available schema. Each success writes a log entry. Once the
    /// dates parse, the reply is "ok" even if no available schema exists or some days fail. Only a
    /// date that cannot be parsed returns the error text.
    /// </summary>
    [WebMethod]
    public static string AddMultipleEventsToAvaliableSchema(string eventTypeId, string startDate, string endDate, string userId)
    {
        DateTime _start = DateTime.Now;
        DateTime _stop = DateTime.Now;

        if (DateTime.TryParse(startDate, out _start) && DateTime.TryParse(endDate, out _stop))
        {
            SchemaManager sManager = SchemaManager.Instance;
            tblSchema usedSchema = sManager.GetAvailableSchema(IxbeDex.CurrentUser.CompanyId);

            if (usedSchema != null)
            {
                string schemaPkId = usedSchema.pkId;

                // A start after the end makes the loop run zero times.
                for (DateTime d = _start; d <= _stop; d = d.AddDays(1))
                {
                    tblEvent eventReturn = new tblEvent();
                    string newEventId = "";
                    string returnMessage = "";

                    if (AddEvent(eventTypeId, d.ToShortDateString(), userId, 0, schemaPkId, ref newEventId, ref eventReturn, ref returnMessage, false))
                    {
                        string csLogEntry = String.Format("{0} har lagt till ett nytt pass till önskeschema ({1}) ", IxbeDex.CurrentUser.User.FullName, eventReturn.FkEventTypeId);
                        EventLogManager.Instance.AddLogInsert(csLogEntry, "");
                    }
                }
            }

            return "ok";
        }
        return "Kunde inte tolka datumen på din begäran.";
    }

    /// <summary>
    /// Adds one event at the given grid row into the company's available schema and logs it.
    /// Replies "ok" on success, a fixed failure text when AddEvent refuses, and a separate message
    /// when no available schema exists.
    /// </summary>
    [WebMethod]
    public static string AddEventToAvaliableSchema(string eventTypeId, string date, string userId, int row)
    {
        SchemaManager sManager = SchemaManager.Instance;
        tblEvent eventReturn = new tblEvent();

        string newEventId = "";
        string returnMessage = "";

        tblSchema usedSchema = sManager.GetAvailableSchema(IxbeDex.CurrentUser.CompanyId);

        if (usedSchema != null)
        {
            string schemaPkId = usedSchema.pkId;


            if (AddEvent(eventTypeId, date, userId, row, schemaPkId, ref returnMessage, ref eventReturn, ref newEventId, false))
            {
                string csLogEntry = String.Format("{0} har lagt till ett nytt pass till önskeschema ({1}) ", IxbeDex.CurrentUser.User.FullName, eventReturn.FkEventTypeId);
                EventLogManager.Instance.AddLogInsert(csLogEntry, "");
                return "ok";
            }

            return "Passet kunde inte läggas till.";

        }
        return "Önskeschema kan ej hittas. Vänligen kontakta support@planner.example";
    }

    /// <summary>
    /// Adds an event into CurrentState.SelectedSchema, then reloads it by its new id so the logged
    /// record is the stored one. Success returns "ok_" plus the new id; CreateEventTypeAndEvent
    /// relies on that prefix to pull the id out. On failure it returns AddEvent's message, or a
    /// generic text when that is empty.
    /// </summary>
    [WebMethod]
    public static string CreateEvent(string cEventTypePkId, SchemaManager.EventInfoFromWeb eventInfo, tblEventType cEventType, bool checkDoubleBooking)
    {
        tblEvent eventReturn = new tblEvent();
        string resultMessage = "";
        string newEventPkid = "";

        //// Save to new EventType
        if (AddEvent(cEventTypePkId, eventInfo.date, eventInfo.userId, eventInfo.row, CurrentState.SelectedSchema, ref newEventPkid, ref eventReturn, ref resultMessage, checkDoubleBooking))
        {
            eventReturn = SchemaManager.Instance.RetriveEvent(newEventPkid);
            Ixnerix.BusinessLogic.LogManager.LogEvent(eventReturn, false);

            return "ok_" + newEventPkid;
        }

        if (string.IsNullOrEmpty(resultMessage))
            return "Passet kunde inte sparas av okänd anledning";
        else
            return resultMessage;
    }

    /// <summary>
    /// Like CreateEvent, but on success returns the bare new id. It logs the event object AddEvent
    /// returned, and only when that object has a pkId.
    /// </summary>
    [WebMethod]
    public static string CreateEventAndReturnEventId(string cEventTypePkId, SchemaManager.EventInfoFromWeb eventInfo, tblEventType cEventType, bool checkDoubleBooking)
    {
        tblEvent eventReturn = new tblEvent();
        string resultMessage = "";
        string newEventPkid = "";

        //// Save to new EventType
        if (AddEvent(cEventTypePkId, eventInfo.date, eventInfo.userId, eventInfo.row, CurrentState.SelectedSchema, ref newEventPkid, ref eventReturn, ref resultMessage, checkDoubleBooking))
        {
            if (eventReturn.pkId != null)
                Ixnerix.BusinessLogic.LogManager.LogEvent(eventReturn, false);

            return newEventPkid;
        }

        if (string.IsNullOrEmpty(resultMessage))
            return "Passet kunde inte sparas av okänd anledning";
        else
            return resultMessage;
    }

    /// <summary>
    /// Runs CheckEventRequirements before any change and returns its message when it fails. Next it
    /// changes the event's type, returning the update's message, or a fixed text if that is empty.
    /// Only after both succeed, and only when changeUpcomingEvents is set, are later events of the
    /// same type in the repeat series updated. Their outcome does not change the "ok" reply.
    /// </summary>
    [WebMethod]
    public static string UpdateEventAndEventType(string cEventTypePkId, tblEvent cEvent, SchemaManager.EventInfoFromWeb eventInfo, bool checkDoubleBooking)
    {
        string mess = "";

        if (SchemaManager.Instance.CheckEventRequirements(cEvent, ref mess, null, cEventTypePkId))
        {
            if (!SchemaManager.Instance.UpdateEventChangeEventType(cEvent, cEventTypePkId, checkDoubleBooking, ref mess))
            {
                if (string.IsNullOrEmpty(mess))
                    return "Passet kunde inte uppdateras.";
                else
                    return mess;
            }
        }
        else
        {
            return mess;
        }

        if (eventInfo.changeUpcomingEvents)
        {
            SchemaManager.Instance.UpdateEventsWithSameEventTypeInRepeater(cEvent, cEventTypePkId, IxbeDex.CurrentUser.CompanyId, checkDoubleBooking, ref mess);
        }

        return "ok";
    }

    /// <summary>
    /// Sets the accountable foreign keys on the type and creates it for the current company. On
    /// success it adds the competence, class and addon mappings under the new id. The reply is "ok
    /// " plus the id, with a space instead of CreateEvent's underscore.
    /// </summary>
    [WebMethod]
    public static string CreateEventType(tblEventType cEventType, SchemaManager.EventInfoFromWeb eventInfo)
    {
        SchemaManager sManager = SchemaManager.Instance;

        string newEventTypePkId = "";

        sManager.SetAccountableFKs(eventInfo.hfAccountable,cEventType);

        if (sManager.CreateEventType(cEventType, IxbeDex.CurrentUser.CompanyId, ref newEventTypePkId))
        {
            // Create CompentenceMapping
            CreateCompetencesFromEventInfo(newEventTypePkId, eventInfo);
            CreateEventClassesFromEventInfo(newEventTypePkId, eventInfo);
            CreateEventAddonsFromEventInfo(newEventTypePkId, eventInfo);
            
            return "ok " + newEventTypePkId;
        }
        else
            return "Kunde inte skapa passmallen";
    }

    /// <summary>
    /// Creates a new event type. An event with an empty pkId is then created with it; any other
    /// event is switched to it through UpdateEventAndEventType. Class mappings are made only once
    /// an event id is known: after a successful create for new events, or before the update for
    /// existing ones. If the event type cannot be created, the reply is a failure message and no
    /// event is touched.
    /// </summary>
    [WebMethod]
    public static string CreateEventTypeAndEvent(tblEventType cEventType, tblEvent cEvent, SchemaManager.EventInfoFromWeb eventInfo, bool checkDoubleBooking)
    {
        SchemaManager sManager = SchemaManager.Instance;

        string newEventTypePkId = "";
        string eventReturnMessage = "";

        sManager.SetAccountableFKs(eventInfo.hfAccountable, cEventType);

        if (sManager.CreateEventType(cEventType, IxbeDex.CurrentUser.CompanyId, ref newEventTypePkId))
        {
            // Create CompentenceMapping
            CreateCompetencesFromEventInfo(newEventTypePkId, eventInfo);
            CreateEventAddonsFromEventInfo(newEventTypePkId, eventInfo);

            if (string.IsNullOrEmpty(cEvent.pkId))
            {
                eventReturnMessage = CreateEvent(newEventTypePkId, eventInfo, cEventType, checkDoubleBooking);
                // CreateEvent marks success with an "ok_" prefix. Stripping it gives the new event
                // id, which is stored on eventInfo before the class mappings are created from it.
                if (eventReturnMessage.Contains("ok"))
                {
                    eventInfo.eventId = eventReturnMessage.Replace("ok_","");
                    // Create CompetenceClassMapping
                    CreateEventClassesFromEventInfo(newEventTypePkId, eventInfo);
                }
            }
            else
            {
                // Create CompetenceClassMapping
                CreateEventClassesFromEventInfo(newEventTypePkId, eventInfo);

                eventReturnMessage = UpdateEventAndEventType(newEventTypePkId, cEvent, eventInfo, checkDoubleBooking);
            }

            return eventReturnMessage;
        }
        
        return "Passet kunde inte uppdateras.";
    }
}
