using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Transactions;
using System.Data.SqlTypes;

using Ixnerix.DataAccessLayer;
using System.Web.SessionState;
using System.Data.Entity;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.UrbanAirship;
using Ixnerix.BusinessObject;
using Ixnerix.Common;
using Ixnerix.BusinessObject.EventNotifier;
using Ixnerix.BusinessObject.Mail;


public partial class MethodProxy_Schema2 : Page, IRequiresSessionState
{
    /// <summary>
    /// These static instances are shared by all requests to this page.
    /// </summary>
    public static UserManger um = new UserManger();
    public static SchemaManager Schema = SchemaManager.Instance;
    /// <summary>
    /// Mapping type id for a booking request, compared in MatchEventMappingToCurrentuser.
    /// </summary>
    private const String RequestBoking = "4D3C4EFD-EED2-476D-880E-D318DCE58C4A";
    private static readonly UrbanAirshipManager uam = new UrbanAirshipManager();

    /// <summary>
    /// Result sent to the browser after a schedule change. Each list collects one kind of conflict,
    /// as date, user and description rows.
    /// </summary>
    public class RepeaterReturnObject
    {
       public string status;
       public List<DoubleBookEventList> DoubleBooked = new List<DoubleBookEventList>();
       public List<OverstaffedEventList> Overstaffed = new List<OverstaffedEventList>();
       public List<ShemaHourLimitedEventsList> HoursLimited= new List<ShemaHourLimitedEventsList>();
       public List<CompetenceEventsList> Competence = new List<CompetenceEventsList>();
       
    }

    /// <summary>
    /// Result of moving events to another user, listing the conflicts found.
    /// </summary>
    public class MoveEventsToUserReturnObject
    {
        public string status;
        public List<OvertimeEventList> Overtime = new List<OvertimeEventList>();
        public List<AbsenceEventsList> Absence = new List<AbsenceEventsList>();
        public List<CompetenceEventsList> Competence = new List<CompetenceEventsList>();
        public List<DoubleBookEventList> DoubleBooked = new List<DoubleBookEventList>();
    }

    public class MessageReturnObject
    {
        public string Message;
        public List<string> ReturnMessageList = new List<string>();
    }

    public class OvertimeEventList
    {
        public string date;
        public string user;
        public string desc;
    }
    
    public class AbsenceEventsList
    {
        public string date;
        public string user;
        public string desc;
    }

    public class CompetenceEventsList
    {
        public string date;
        public string user;
        public string desc;
    }

    public class DoubleBookEventList
    {
        public string date;
        public string user;
        public string desc;
    }
    
    public class OverstaffedEventList
    {
        public string date;
        public string user;
        public string desc;
    }

    public class ShemaHourLimitedEventsList
    {
        public string date;
        public string user;
        public string desc;
    }

    public class EventDates
    {
       public TimeSpan breakStartTime;
       public DateTime dStart;
       public DateTime dEnd;
       public TimeSpan startTime;
       public TimeSpan endTime;
    }

    public class EventClassRow
    {
        public string fkEventClassType {get;set;}
        public string startTime {get;set;}
        public string endTime {get;set;}
        public string factor {get;set;}
        public string exportClassDespiteAbsence { get; set; }
    }

    public class EventListFromNewAction
    {
      public List<EventListFromNewActionRow> rows;

    }
    /// <summary>
    /// One event row posted from the browser. The short names are kept because they must match the
    /// posted field names.
    /// </summary>
    public class EventListFromNewActionRow
    {
        public string ei { get; set; }
        public string et { get; set; }
        public string ui { get; set; }
        public string date { get; set; }
    }

    /// <summary>
    /// Absence form fields as posted by the browser. Every value arrives as a string and must be
    /// parsed by the caller.
    /// </summary>
    public class AbsenceInputFromWeb
    {
        public string eventId { get; set; }
        public string hfHadOriginEvent { get; set; }
        public string selAbsence { get; set; }
        public string selAbsenceType { get; set; }
        public string hfAbsenceName { get; set; }
        public string dp_dpStart { get; set; }
        public string dp_dpStop { get; set; }
        public string tpAbsenceStartTime_hf { get; set; }
        public string tpAbsenceEndTime_hf { get; set; }
        public string hbCurrentUserDate { get; set; }
        public string hbCurrentUserId { get; set; }
        public string hfEventTypeTimeEnd { get; set; }
        public string hfEventTypeTimeStart { get; set; }
        public string hfEventBreakInMinutes { get; set; }
        public string cbCreateNeedFromAbsence { get; set; }
        public string cbDeleteOriginalNeed { get; set; }
        public string hfCreateNewAbsenceEvents { get; set; }
        public string hfCreateNewAbsenceEventsOnEmpty { get; set; }
    }

    /// <summary>
    /// The defaults are used when no other value is assigned: colour "770e0e", background
    /// "bgE0.png" and count "0".
    /// </summary>
    public class EventImageInfo
    {
        public string timeLabel = "";
        public string label = "";
        public string subLabel = "";
        public string ico = "";
        public string color = "770e0e";
        public string bgImage = "bgE0.png";
        public string eventCount = "0";
    }

    public class UserSortOrder
    {
        public int sortOrder = 0;
        public string userId = "";
        public string FirstName = "";
    }

    public class UserDate
    {
        public string ui { get; set; }
        public string date { get; set; }
        public string ei { get; set; }
        /// <summary>
        /// Event type
        /// </summary>
        public string et { get; set; }
    }

    private static bool IsNotMaintenanceEvent(Ixnerix.DataAccessLayer.tblEvent e)
    {
        // Classification 14 is treated as a maintenance event and filtered out. Every other
        // classification passes.
        return e.tblEventType.FkEventTypeClassificationId != 14;
    }

    private static bool MatchEventToCurrentJobbUser(tblEvent x)
    {
        return x.FkUserId == IxbeDex.CurrentCompany.CurrentRequestJobbUser();
    }

    private static bool MatchEventToCurrentSchemaOrOwnUser(tblEvent e)
    {
        // Events in the current schema are kept for everyone. Events in other schemas are kept
        // only when they belong to the signed-in user.
        if (e.FkSchemaId == CurrentState.CurrentSchema.pkId)
            return true;
        return e.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId;
    }

    private static bool HasEventNoTypeNoChange(tblEvent x)
    {
        // True when any mapping has no swap target, meaning the request is not a swap.
        return x.tblRequestEventMapping.Any(f => f.tblEventTargetForSwap == null);
    }

    private static string ToTblRequestEventMappingFkUserId(tblRequestEventMapping f)
    {
        return f.FkUserId;
    }

    private static bool HasEventForCurrentUser(tblEvent x)
    {
        // An event counts only when the current user's mapping has no swap target. Swap mappings
        // for the same user do not count.
        return x.tblRequestEventMapping.Any(f => f.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId && f.tblEventTargetForSwap == null);
    }

    private static bool MatchEventMappingToCurrentuser(tblRequestEventMapping y)
    {
        // A mapping passes when it belongs to the current user, or when it is not of the
        // booking-request mapping type. Mappings of other types therefore match every user.
        return (y.FkUserId != null && y.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId) || y.FkRequestEventMappingType != RequestBoking;
    }

    private static bool GetVisibleFilter(tblEvent f)
    {
        if (f.tblSchema.VisibleUntilDate == null)
            return true;
        // A schema with no VisibleUntilDate shows every event. Otherwise an event is shown only
        // when its start date is on or before that date, inclusive. The null branch of the ternary
        // is never reached because of the early return.
        return f.tblSchema.VisibleUntilDate == null ? false : f.dateStart.Date <= f.tblSchema.VisibleUntilDate.Value;
    }

    private static DateTime ToWorkStartDateTime(tblEvent e)
    {
        return e.WorkStartDateTime;
    }

    private static bool HasSchemaUserOrder(tblSchemaUsers e)
    {
        return e.tblSchemaUserOrder.FirstOrDefault() != null;
    }

    private static cd<tblSchemaUsers, tblSchemaUserOrder> ToSchemaUserWithOrder(tblSchemaUsers i)
    {
        // Picks the current user's own sort order for this schema user. The result is null when
        // that user has set none, and HasUserOrder then drops the pair.
        return new cd<tblSchemaUsers, tblSchemaUserOrder>(i, i.tblSchemaUserOrder.FirstOrDefault(e => e.fkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId));
    }

    private static bool HasUserOrder(cd<tblSchemaUsers, tblSchemaUserOrder> a)
    {
        return a.tblSchemaUserOrder != null;
    }

    private static UserSortOrder ToUserSortOrder(cd<tblSchemaUsers, tblSchemaUserOrder> a)
    {
        // Reads the user id and name through the order row's navigation, not the schema-user
        // argument.
        return new UserSortOrder
        {
            sortOrder = a.tblSchemaUserOrder.SortOrder,
            userId = a.tblSchemaUserOrder.tblSchemaUsers.tblUsers.pkId,
            FirstName = a.tblSchemaUserOrder.tblSchemaUsers.tblUsers.FirstName
        };
    }

    private static int ToSortOrder(UserSortOrder e)
    {
        return e.sortOrder;
    }

    private static string ToSchemaUserId(tblSchemaUsers e)
    {
        return e.tblUsers.pkId;
    }

    private static tblUsers ToAdminUser(tblEmployeeGroupSchemaViewMapping admin)
    {
        // Loads the admin's user record through the shared manager, passing true as the second
        // argument. Nulls are removed afterwards by IsNotNullUser.
        return um.RetriveUser(admin.fkUserId, true);
    }

    private static bool IsCurrentUser(tblUsers u)
    {
        return u.pkId == ((tblUsers)IxbeDex.CurrentUser.User).pkId;
    }

    private static bool IsCurrentUsersEvent(tblEvent e)
    {
        return e.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId;
    }

    private static bool IsNotNullUser(tblUsers x)
    {
        return x != null;
    }

    private static System.DateTime ToEventTime(tblEvent e)
    {
        return e.WorkStartDateTime;
    }

    private static System.DateTime ToEventTimeEndDate(tblEvent e)
    {
        return e.WorkEndDateTime;
    }

    private static cf<string, string, int, int, string, string, int, string, string, string, string> ToEventGroupKey(ce<string, string, string, int, int, string, int, string, string, string, string> evList)
    {
        // The key holds every summary field except the day of week, so events that differ only in
        // weekday fall into the same group.
        return new cf<string, string, int, int, string, string, int, string, string, string, string>(evList.uid, evList.id, evList.d, evList.c, evList.imgLink, evList.l, evList.h, evList.eE, evList.eL, evList.eS, evList.cpa);
    }

    private static System.DateTime ToDate(System.DateTime date)
    {
        return date;
    }

    private sealed class OvertimeFilter
    {
        public string pkUserId;
        public string eventId;

        public bool IsForUser(ListOvertimeByCompanyId_Result o)
        {
            return o.overtimeHistoryUserId == pkUserId;
        }

        public bool IsTriggeredByEvent(ListOvertimeByCompanyId_Result e)
        {
            // Keeps overtime rows for this event only when their trigger id is 2.
            if (e.fkEventId != eventId)
                return false;
            return e.fkTriggerId == 2;
        }
    }

    private sealed class DateFilter
    {
        public DateTime date;

        public bool IsTimeStampOnDate(KeyValuePair<string, DateTime> f)
        {
            // Exact DateTime equality is used, so a time-of-day part on either side prevents a
            // match.
            return f.Value == date;
        }

        public bool StartsOnDate(tblEvent e)
        {
            // Exact equality against dateStart, so date must carry the same time of day as the
            // event start.
            return e.dateStart == date;
        }
    }

    private sealed class EventTypeFilter
    {
        public string eventTypeId;

        public bool IsOfEventType(tblEvent ev)
        {
            return ev.FkEventTypeId == eventTypeId;
        }
    }

    private sealed class UserEventFilter
    {
        public tblUsers user;

        public bool IsUsersEvent(tblEvent av)
        {
            return av.FkUserId == user.pkId;
        }
    }

    private sealed class UserSortOrderFilter
    {
        public tblUsers user;

        public bool IsVisibleSortOrder(UserSortOrder l)
        {
            if (l.userId != user.pkId)
                return false;
            // The user must match, and user names starting with "_" are hidden from the sort list.
            return !user.UserName.StartsWith("_");
        }
    }

    private sealed class EventIdFilter
    {
        public tblEvent tblEvent;

        public bool MatchesEvent(tblEvent e)
        {
            return e.pkId == tblEvent.pkId;
        }

        public bool MatchesEventId(tblEvent e)
        {
            return e.pkId == tblEvent.pkId;
        }
    }

    private sealed class CompetenceFilter
    {
        public string competenceId;

        public bool HasCompetence(tblUserCompetence c)
        {
            // int.Parse throws if competenceId is null or not numeric, so callers must pass a
            // numeric id. A row must match the id and also have hasCompetence set.
            if (c.fkCompetenceId != int.Parse(competenceId))
                return false;
            return c.hasCompetence;
        }
    }

    private sealed class RequiredCompetenceFilter
    {
        public string competenceId;

        public bool HasRequiredCompetence(tblUserCompetence c)
        {
            if (c.fkCompetenceId != int.Parse(competenceId))
                return false;
            return c.hasCompetence;
        }
    }

    private sealed class EventDisplayBuilder
    {
        public DateTime earliestEventStartHour;

        public bz<string, string, string, string, string, string, string, string, string, string, string, int, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string> ToEventDisplay(tblEvent ev)
        {
            // As with the week day, the month and ISO week labels are filled only when the event
            // starts on a Monday. The minutes to day end are measured against the earliest event
            // start hour held by this builder, so that field must be set before projecting.
            return new bz<string, string, string, string, string, string, string, string, string, string, string, int, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string>(ev.dateStart.DayOfWeek == DayOfWeek.Monday ? ev.dateStart.ToString("MMM") : "", ev.dateStart.DayOfWeek == DayOfWeek.Monday ? GlobalFunctions.getISOWeek(ev.dateStart) : "", ev.dateStart.ToShortDateString(), ev.FkUserId, ev.dateStart.ToString("dd"), ev.dateStart.ToString("ddd"), GetRedDays(ev.dateStart), ev.FkEventTypeId, ev.pkId, ev.fkOriginalNeedEventId, GetLink(ev, true), ev.Count, GetComment(ev), GetEncodedComment(ev), GetTimeLabel(ev), GetEventSchemaStatus(ev), ev.tblEventAbsence.Count, GetAbsence(ev), GetStation(ev), GetSchema(ev), ev.tblEventType.FkEventTypeClassificationId.ToString(), GetIconStatus(ev), GetBreakFromEvent(ev), GetMinutesFromEvent(ev), GetMinutesFromDayStartForEvent(ev), GetMinutesToDayEndForEvent(ev, earliestEventStartHour), GetCustomerForEvent(ev));
        }
    }

    private sealed class SchemaDisplayContext
    {
        public bool includeNeeds;
        public bool includeWorkRequest;
        public tblCompany currentCompany;
        public DateTime validTo;
        public tblSchema currentSchema;
        public string imageLinkStyle;

        public bool IsFromOtherSchema(tblEvent x)
        {
            // True for events from any schema other than the current one.
            return x.FkSchemaId != currentSchema.pkId;
        }

        public bool IsDynamicNeedInSchema(tblEvent x)
        {
            // Dynamic staff needs are events owned by the company's dynamic-needs user. Only those
            // in the current schema are kept.
            if (x.FkUserId != IxbeDex.CurrentCompany.CurrentStaffNeedsDynamicUser())
                return false;
            return x.FkSchemaId == currentSchema.pkId;
        }

        public bool IsInCurrentSchema(tblEvent e)
        {
            return e.FkSchemaId == currentSchema.pkId;
        }
    }

    private sealed partial class SchemaDisplayData
    {
        public SchemaDisplayContext context;
        public List<tblEvent> avalibleEventList;
        public List<tblEvent> eventData;
        public List<tblSchemaMessage> messageData;
        public List<tblEvent> jobRequests;
        public List<tblEvent> staffNeedsEventList;
        public List<tblEvent> staffNeedsDynamicList;
        public Dictionary<string, List<string>> tempDictionary;
        public List<UserSortOrder> sortOrderList;
        public tblUsers user;
        public List<tblUsers> userList;
        public double earliestMinutesFromMidnight;
        public double latestMinutesFromStart;
        public DateTime earliestEventStartHour;

        public bool IsVisibleUser(tblUsers e)
        {
            // A user from another employee group is visible only when UserLevel has the value 500.
            // A null level fails both checks. A user in the same group is always visible.
            if (e.FkEmployeeGroup != user.FkEmployeeGroup)
            {
                var num = e.UserLevel;
                if (num.GetValueOrDefault() != 500)
                    return false;
                return num.HasValue;
            }
            return true;
        }

        public tblUsers FindUserForEvent(tblEvent u)
        {
            // Returns null when the event's user is not in the loaded list.
            return userList.FirstOrDefault(x => x.pkId == u.FkUserId);
        }

        public object ToUser(tblUsers u)
        {
            return GetUser(u, avalibleEventList, sortOrderList);
        }

        public ce<string, string, string, int, int, string, int, string, string, string, string> ToEventSummary(tblEvent ev)
        {
            return new ce<string, string, string, int, int, string, int, string, string, string, string>(ev.FkUserId, ev.FkEventTypeId, GetLink(ev, false, context.imageLinkStyle), ev.Count, (int)ev.dateStart.DayOfWeek, GetTimeLabel(ev), ev.tblEventType.TimeUnit, GetMinutesFromEvent(ev), GetMinutesFromDayStartForEvent(ev), GetMinutesToDayEndForEvent(ev, earliestEventStartHour), GetCustomerForEvent(ev));
        }

        public cg<string, string, string[], int, int, string, string, string, string, string, string, string> ToGroupedSummary(IGrouping<cf<string, string, int, int, string, string, int, string, string, string, string>, ce<string, string, string, int, int, string, int, string, string, string, string>> g)
        {
            // The hour total multiplies the key's time unit by the group size. For example, 3
            // equal events of unit 120 give "360". The group size is also appended to the image
            // link as "&lc=".
            return new cg<string, string, string[], int, int, string, string, string, string, string, string, string>(g.Key.uid, g.Key.id, GetEventIdArrayString(staffNeedsEventList, g.Key.id), g.Key.d, g.Count(), g.Key.imgLink + "&lc=" + g.Count(), g.Key.l, (g.Key.h * g.Count()).ToString(), g.Key.eE, g.Key.eL, g.Key.eS, g.Key.cpa);
        }

        public cl<string, string, string, string, string, string, string, string, IEnumerable<ch<string, string, string, string, int, string, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string, IEnumerable<List<string>>>>, IEnumerable<ci<string, string, string, string, string, string, int, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string>>, IEnumerable<cj<string, string, string, string, string, string, string, int, string, string, string, string, int, int, string, string, string, string, string, string, string, string, string, string>>, IEnumerable<ck<int, string, DateTime>>, string, string, double, double> ToWeekDay(System.DateTime date)
        {
            // Builds one schedule day. The month and ISO week labels are filled only on Mondays,
            // so each week's heading appears once. The fourth field is "1" when the date falls
            // after the valid-to date. Requests, events, dynamic needs and messages are each
            // matched by calendar date only, so the time of day never affects which day an item
            // lands on.
            return new cl<string, string, string, string, string, string, string, string, IEnumerable<ch<string, string, string, string, int, string, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string, IEnumerable<List<string>>>>, IEnumerable<ci<string, string, string, string, string, string, int, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string>>, IEnumerable<cj<string, string, string, string, string, string, string, int, string, string, string, string, int, int, string, string, string, string, string, string, string, string, string, string>>, IEnumerable<ck<int, string, DateTime>>, string, string, double, double>(date.DayOfWeek == DayOfWeek.Monday ? date.ToString("MMM") : "", date.DayOfWeek == DayOfWeek.Monday ? GlobalFunctions.getISOWeek(date) : "", date.ToShortDateString(), date.Date > context.validTo.Date ? "1" : "", date.ToString("dd"), date.ToString("ddd"), GetHolidayName(date, eventData), GetRedDays(date), jobRequests.Where(e => e.dateStart.Date == date.Date).Select(e => new ch<string, string, string, string, int, string, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string, IEnumerable<List<string>>>(e.pkId.ToString(), e.FkUserId, date.ToShortDateString(), e.tblEventType.FkEventTypeClassificationId, GetEventType(e), GetLinkImage(e, false, context.imageLinkStyle).Replace("&amp;", "&"), e.tblEventType.pkId.ToString(), (e.tblRequestEventMapping.Any(f => f.RequestAccepted.GetValueOrDefault()) ? "accepted" : e.tblRequestEventMapping.Any(f => f.RequestRejected.GetValueOrDefault()) ? "denied" : "waiting"), e.WorkStartDateTime.ToString("HH:mm"), e.dateStart.ToString("HH:mm"), e.dateEnd.ToString("HH:mm"), e.WorkEndDateTime.Subtract(e.WorkStartDateTime).Minutes, e.WorkEndDateTime.Subtract(e.WorkStartDateTime).Hours, GetCustomerForEvent(e), GetWorkFlowText2(e), GetSwapInfo(e))), eventData.Where(e => e.dateStart.Date == date.Date).Select(e => new ci<string, string, string, string, string, string, int, string, string, string, string, int, string, string, string, string, string, string, string, string, string, string>(e.pkId.ToString(), e.tblEventType.Label, e.tblEventType.FkEventTypeClassificationId == 1000 ? GetAbsenceType(e) : "", e.tblEventType.pkId.ToString(), e.FkUserId, e.tblUsers.FirstName, e.tblUsers.tblEmployeeGroup.GroupImportID, GetLink(e, false, context.imageLinkStyle), e.dateStart.ToString("yyyy-MM-dd"), e.dateEnd.ToString("yyyy-MM-dd"), e.WorkStartDateTime.ToString("HH:mm"), e.WorkEndDateTime.Subtract(e.WorkStartDateTime).Minutes, e.WorkStartDateTime.Subtract(e.WorkStartDateTime.Date).Hours, e.tblEventType.FkEventTypeClassificationId == 1000 ? GetAbsenceType(e) : "", GetOriginalNeedEventLink(e, false, context.imageLinkStyle), GetEventNeedForUser(e), GetApprovedEventApproval(e), "", GetDayType(e), GetCustomerForEvent(e), GetSwapInfo(e), GetOriginalNeedId(e))), staffNeedsDynamicList.Where(e => e.dateStart.Date == date.Date).Select(e => new cj<string, string, string, string, string, string, string, int, string, string, string, string, int, int, string, string, string, string, string, string, string, string, string, string>(e.pkId.ToString(), e.tblEventType.Name, e.tblUsers.FirstName, e.tblEventType.pkId.ToString(), e.FkUserId, e.tblUsers.FirstName, e.tblUsers.tblEmployeeGroup.GroupImportID, GetLink(e, false, context.imageLinkStyle), e.dateStart.ToString("yyyy-MM-dd"), e.dateEnd.ToString("yyyy-MM-dd"), e.WorkStartDateTime.ToString("HH:mm"), e.WorkEndDateTime.Subtract(e.WorkStartDateTime).Minutes, e.WorkStartDateTime.Subtract(e.WorkStartDateTime.Date).Hours, e.Count, e.dynamicData, e.dynamicStyle, GetEventInformationFromStaffNeedDynamic(e), GetEventNeedForUser(e), GetApprovedEventApproval(e), GetAbsencePlanning(e), GetCustomerForEvent(e), GetSwapInfo(e), GetOriginalNeedId(e))), messageData.Where(m => m.date.Date == date.Date).Select(m => new ck<int, string, DateTime>(m.pkId, m.message, m.date)), SchemaManager.GetDateHours(eventData, date, true, context.includeNeeds, context.includeWorkRequest, context.currentSchema, context.currentCompany), GlobalFunctions.GetDisplayHoursAndMinutes(staffNeedsEventList.Where(x => x.dateStart.Date == date.Date && x.tblEventType.FkEventTypeClassificationId != (int)EventTypeClassification.MaintainenceAbsencePeriod).Sum(x => x.tblEventType.TimeUnit) + staffNeedsDynamicList.Where(x => x.dateStart.Date == date.Date && x.tblEventType.FkEventTypeClassificationId != (int)EventTypeClassification.MaintainenceAbsencePeriod).Sum(x => x.tblEventType.TimeUnit)).ToString() == "" ? "0" : GlobalFunctions.GetDisplayHoursAndMinutes(staffNeedsEventList.Where(x => x.dateStart.Date == date.Date && x.tblEventType.FkEventTypeClassificationId != (int)EventTypeClassification.MaintainenceAbsencePeriod).Sum(x => x.tblEventType.TimeUnit) + staffNeedsDynamicList.Where(x => x.dateStart.Date == date.Date && x.tblEventType.FkEventTypeClassificationId != (int)EventTypeClassification.MaintainenceAbsencePeriod).Sum(x => x.tblEventType.TimeUnit)).ToString(), earliestMinutesFromMidnight, latestMinutesFromStart);
        }
    }
}
