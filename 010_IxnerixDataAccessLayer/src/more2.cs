/*
 * Plain data holders for weekly time reporting (per-day hours, CPA events with reported, attested
 * and schema values, attestation results, user lists), plus equality comparers for the entity
 * types tblTimeReportEvent, tblEvent and tblUsers. The holder classes only carry values and
 * contain no logic. Each comparer reduces an entity to a single key, either its own or one reached
 * through a related object, so LINQ Distinct, GroupBy or hash-based collections can treat entities
 * with the same key as one. Every comparer follows the IEqualityComparer contract, so the hash it
 * returns must match its Equals.
 */
using System;
using System.Collections.Generic;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Holds seven WeekReportDay entries, day1 through day7, plus a selection string and a user id.
    /// Nothing here ties each dayN to a weekday or checks that the dates are consecutive.
    /// </summary>
    public class WeekReportList
    {    
        public WeekReportDay day1 { get; set; }
        public WeekReportDay day2 { get; set; }
        public WeekReportDay day3 { get; set; }
        public WeekReportDay day4 { get; set; }
        public WeekReportDay day5 { get; set; }
        public WeekReportDay day6 { get; set; }
        public WeekReportDay day7 { get; set; }
        public string select { get; set; }
        public string userid { get; set; }
    }

    public class ComboBoxList
    {
        public string CPA { get; set; }
        public string CPAName { get; set; }
    }

    /// <summary>
    /// Holds the same CPA and CPAName pair as ComboBoxList, plus hours, times and a date. All
    /// value-type members are nullable, so a missing value stays null instead of 0 or
    /// DateTime.MinValue.
    /// </summary>
    public class CPAList
    {
        public string CPA { get; set; }
        public string CPAName { get; set; }
        public int? totalHours { get; set; }
        public DateTime? startTime { get; set; }
        public DateTime? endTime { get; set; }
        public DateTime? date { get; set; }
    }

    public class CPAEvent
    {
        //Actual Event
        public string CPA { get; set; }
        public string CPAName { get; set; }
        public string eventId { get; set; } 
        public int? totalHours { get; set; }
        public DateTime? startTime { get; set; }
        public DateTime? endTime { get; set; }
        public DateTime? date { get; set; }
        public DateTime? staffTimeStart { get; set; }
        public DateTime? staffTimeEnd { get; set; }
        /// <summary>
        /// The attest values sit beside startTime, endTime and totalHours, so one object carries
        /// both the reported figures and the attested figures.
        /// </summary>
        public DateTime? attestStartTime { get; set; }
        public DateTime? attestEndTime { get; set; }
        public int? attestTotalHours { get; set; }

        //Schema Event
        public string schemaCPA { get; set; }
        public string schemaCPAName { get; set; }
        public int? schemaTotalHours { get; set; }
        public DateTime? schemaStartTime { get; set; }
        public DateTime? schemaEndTime { get; set; }
        public DateTime? schemaDate { get; set; }


        //General
        public string uid { get; set; }
        public string userName { get; set; }
        public bool isAttested { get; set; }
        public bool hasAbsence { get; set; }
    }

    /// <summary>
    /// Unlike WeekReportDayList, daystart and dayend are nullable here while date and dayhour are
    /// not, so an unset day still has a date and 0 hours.
    /// </summary>
    public class WeekReportDay
    {
        public string pkId { get; set; }
        public DateTime date { get; set; }
        public int dayhour { get; set; }
        public DateTime? daystart { get; set; }
        public DateTime? dayend { get; set; }
        public string userId { get; set; }
        public string CPA { get; set; }
    }

    public class WeekReportDayList
    {
        public DateTime date { get; set; }
        public int dayhour { get; set; }
        public DateTime daystart { get; set; }
        public DateTime dayend { get; set; }
    }

    public class tblTimeReportEventList
    {
        public tblTimeReportEvent evt { get; set; }        
    }
    /// <summary>
    /// The attested times and date are strings, not DateTime, so callers must format or parse them.
    /// MsgResult carries a message alongside the values.
    /// </summary>
    public class AttestReturnValues
    {
        public string eventID { get; set; }
        public string attStartTime { get; set; }
        public string attEndTime { get; set; }
        public string attDate { get; set; }
        public int attTotalHours { get; set; }
        public string MsgResult { get; set; }
    }
    public class TimeReportUserList
    {
        public string pkId { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string FullName { get; set; }
        public string Ico { get; set; }    
    }

    public class tblTimeReportEventListUser
    {
        public tblUsers usr { get; set; }
        public tblTimeReportEventList evtlist { get; set; }
    }
    /// <summary>
    /// Each day has three int? values: hours, start and end. total is its own property and is not
    /// computed here from day1 through day7.
    /// </summary>
    public class ReportedHours
    {
        public int? day1 { get; set; }
        public int? day1start { get; set; }
        public int? day1end { get; set; }

        public int? day2 { get; set; }
        public int? day2start { get; set; }
        public int? day2end { get; set; }

        public int? day3 { get; set; }
        public int? day3start { get; set; }
        public int? day3end { get; set; }

        public int? day4 { get; set; }
        public int? day4start { get; set; }
        public int? day4end { get; set; }

        public int? day5 { get; set; }
        public int? day5start { get; set; }
        public int? day5end { get; set; }

        public int? day6 { get; set; }
        public int? day6start { get; set; }
        public int? day6end { get; set; }

        public int? day7 { get; set; }
        public int? day7start { get; set; }
        public int? day7end { get; set; }
        public int? total { get; set; }
        public string CPA { get; set; }

        public string CPAF { get; set; }
    }

    public class AccountableIdComparer : IEqualityComparer<tblTimeReportEvent>
    {
        /// <summary>
        /// Only AccountableId is compared, so two events with the same AccountableId count as equal
        /// whatever their other fields hold.
        /// </summary>
        public bool Equals(tblTimeReportEvent a, tblTimeReportEvent b)
        {
            return a.AccountableId == b.AccountableId;
        }

        public int GetHashCode(tblTimeReportEvent obj)
        {
            // The hash is chosen in this order: AccountableId, then FkAbsenceId when AccountableId
            // is null, then 0. Example: AccountableId null and FkAbsenceId 5 gives the hash of 5;
            // with both null the hash is 0.
            if (obj.AccountableId != null)
                return obj.AccountableId.GetHashCode();
            else if (obj.FkAbsenceId.HasValue)
                return obj.FkAbsenceId.GetHashCode();
            else
                return 0;
        }
    }

    public class SchemaAccountableIdComparer : IEqualityComparer<tblEvent>
    {
        public bool Equals(tblEvent a, tblEvent b)
        {
            // Reaches through tblEventType on both events, so each one needs tblEventType set
            // before comparison.
            return a.tblEventType.AccountableId == b.tblEventType.AccountableId;
        }

        public int GetHashCode(tblEvent obj)
        {
            if (obj.tblEventType.AccountableId != null)
                return obj.tblEventType.AccountableId.GetHashCode();
            else
                return 0;
        }
    }

    public class CustomerIdComparer : IEqualityComparer<tblTimeReportEvent>
    {
        public bool Equals(tblTimeReportEvent a, tblTimeReportEvent b)
        {
            // Compares through tblCustomer, so both events must have tblCustomer set. Two events
            // whose customer pkId are both null count as equal.
            return a.tblCustomer.pkId == b.tblCustomer.pkId;
        }

        public int GetHashCode(tblTimeReportEvent obj)
        {
            if (obj.tblCustomer.pkId != null)
                return obj.tblCustomer.pkId.GetHashCode();
            else
                return 0;
        }
    }

    public class ProjectIdComparer : IEqualityComparer<tblTimeReportEvent>
    {
        public bool Equals(tblTimeReportEvent a, tblTimeReportEvent b)
        {
            return a.tblProject.pkId == b.tblProject.pkId;
        }

        /// <summary>
        /// There is no null branch here, so tblProject must be set on every event that is hashed.
        /// </summary>
        public int GetHashCode(tblTimeReportEvent obj)
        {
            return obj.tblProject.pkId.GetHashCode();
        }
    }

    public class ProjectActivityIdComparer : IEqualityComparer<tblTimeReportEvent>
    {
        public bool Equals(tblTimeReportEvent a, tblTimeReportEvent b)
        {
            return a.tblProjectActivity.pkId == b.tblProjectActivity.pkId;
        }

        /// <summary>
        /// Hashes through tblProjectActivity, so that relation must be set on every event passed
        /// in.
        /// </summary>
        public int GetHashCode(tblTimeReportEvent obj)
        {
            return obj.tblProjectActivity.pkId.GetHashCode();
        }
    }

    /// <summary>
    /// Groups time report events by their user, by comparing tblUsers.pkId on the event.
    /// UserIdComparer does the same for tblUsers objects directly.
    /// </summary>
    public class UserIdComparerForTimeReport : IEqualityComparer<tblTimeReportEvent>
    {
        public bool Equals(tblTimeReportEvent a, tblTimeReportEvent b)
        {
            return a.tblUsers.pkId == b.tblUsers.pkId;
        }

        public int GetHashCode(tblTimeReportEvent obj)
        {
            return obj.tblUsers.pkId.GetHashCode();
        }
    }

    public class UserIdComparer : IEqualityComparer<tblUsers>
    {
        public bool Equals(tblUsers a, tblUsers b)
        {
            return a.pkId == b.pkId;
        }

        /// <summary>
        /// Hashes pkId directly, so a tblUsers with a null pkId cannot be hashed here.
        /// </summary>
        public int GetHashCode(tblUsers obj)
        {
            return obj.pkId.GetHashCode();
        }
    }

    /// <summary>
    /// Groups tblEvent rows by user through tblUsers.pkId, so every event passed in needs tblUsers
    /// set.
    /// </summary>
    public class EventUserIdComparer : IEqualityComparer<tblEvent>
    {
        public bool Equals(tblEvent a, tblEvent b)
        {
            return a.tblUsers.pkId == b.tblUsers.pkId;
        }

        public int GetHashCode(tblEvent obj)
        {
            return obj.tblUsers.pkId.GetHashCode();
        }
    }
}
