/*
 * Declares the shared static managers and the nested data types that the rest of this partial page
 * class uses. The result types gather scheduling outcomes into per-category lists of date, user
 * and description rows. The input types receive values from the web page as strings. The helper
 * types carry event times, display settings and user ordering. The static fields are created once
 * per application domain, so every request handled by this class shares the same manager
 * instances.
 */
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


public partial class MethodProxy_Schema2 : Page, IRequiresSessionState
{
    /// <summary>
    /// Static, so one instance is shared by all requests and page objects rather than created per
    /// request.
    /// </summary>
    public static UserManger um = new UserManger();
    /// <summary>
    /// Read once when the type initializes, so every method in this class uses the same
    /// SchemaManager instance.
    /// </summary>
    public static SchemaManager Schema = SchemaManager.Instance;
    private const String RequestBoking = "4D3C4EFD-EED2-476D-880E-D318DCE58C4A";
    /// <summary>
    /// Created once and never reassigned; all calls that need this manager share it.
    /// </summary>
    private static readonly UrbanAirshipManager uam = new UrbanAirshipManager();

    /// <summary>
    /// Every list starts empty rather than null, so callers can add entries or count them without
    /// null checks; status is left null until it is set.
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
    /// Like RepeaterReturnObject, each list is created with the object, so an empty result has zero
    /// entries in each category rather than null lists.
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

    /// <summary>
    /// These row classes share the same three string fields; separate types keep each conflict
    /// category in its own typed list.
    /// </summary>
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

    /// <summary>
    /// No field is initialized, so unset TimeSpan values are zero and unset DateTime values are
    /// DateTime.MinValue.
    /// </summary>
    public class EventDates
    {
       public TimeSpan breakStartTime;
       public DateTime dStart;
       public DateTime dEnd;
       public TimeSpan startTime;
       public TimeSpan endTime;
    }

    /// <summary>
    /// Each value, including factor and the time fields, is a string, so any numeric or time
    /// meaning comes from parsing in the calling code.
    /// </summary>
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
      /// <summary>
      /// Not initialized, unlike the lists in the return objects, so it stays null until assigned.
      /// </summary>
      public List<EventListFromNewActionRow> rows;

    }
    public class EventListFromNewActionRow
    {
        public string ei { get; set; }
        public string et { get; set; }
        public string ui { get; set; }
        public string date { get; set; }
    }

    /// <summary>
    /// Every member is a string, including dates, times, break minutes and the checkbox and
    /// hidden-field flags. Any code that uses these values must parse them and handle empty or
    /// malformed text.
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
    /// Fields start with default text values, so a new instance can be used without setting every
    /// property first.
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
        /// <summary>
        /// Defaults to 0, so users whose sortOrder is never set all share the same order value.
        /// </summary>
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
}
