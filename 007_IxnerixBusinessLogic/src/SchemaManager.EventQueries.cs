/*
 * Event queries and checks for the scheduling manager. Many public methods first look in
 * CacheManager under a key made of a method prefix, a company id and the arguments. On a miss they
 * read from the EventDB or RequestEventMappingDB singleton and store the result. DeleteCacheEvent
 * clears these entries by prefix, so any new cached query needs its prefix added to that list.
 * CheckAllEventRequirements uses the cached event lookup plus competence, double-booking and
 * hours-per-day checks to decide whether a user may take a shift, and reports the reason through a
 * ref string. Three methods read a user's events from yesterday through tomorrow and keep those
 * whose work times fall near the current time.
 */
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Web;
using System.Net.Http;
using System.Security.Cryptography;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.IdentityModel.Tokens;
using System.Net.NetworkInformation;
using System.Data.Entity;
using Ixnerix.Common;


namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Each check runs only when its flag is set, and msg is assigned by whichever step runs
        /// last: competence, then double booking, then the hours-per-day message. The method
        /// returns true, with msg "ok", only if every enabled check passes. Any exception is logged
        /// with the event and user ids and turns into a failure with a generic message, so callers
        /// only ever see false, never an exception.
        /// </summary>
        public bool CheckAllEventRequirements(string userId, string eventId, int category, bool chkCompetence, bool chkDoublebooking, bool chkSchemahours, ref string msg)
        {
            try
            {
                // Goes through the cached lookup, so the event type navigation used further down
                // is already loaded. A null result means the shift no longer exists.
                tblEvent event_ = SchemaManager.Instance.RetriveEventWithEventType(eventId);
                if (event_ == null)
                {
                    msg = "Kunde inte hitta passet. Det kan eventuellt redan blivit bokat eller tagits bort av schemaläggaren.";
                    return false;
                }

                // The user is needed for its company id when finding the dynamic system user, and
                // later for the competence and double-booking checks.
                tblUsers user = um.RetriveUser(userId, true);

                string eventIdConflict = "";
                bool hasCompetence = true;
                bool hasDoublebooking = false;
                bool hasProperTimeInterval = true;
                bool isDynamicEvent = false;
                // An event counts as dynamic when it is owned by this company's system user with
                // that exact user name. If the company has no such user, isDynamicEvent stays
                // false.
                var dynamicUser = um.RetriveSystemUserFromCompanyId(user.FkCompanyId).Where(u => u.UserName == "__StaffNeedsDynamicUser").ToList();

                if (dynamicUser.Count > 0)
                    isDynamicEvent = event_.FkUserId == dynamicUser[0].pkId;

                // Category 1 only accepts dynamic events. Any other event gets the same "not
                // found" message as a missing event.
                if (!isDynamicEvent && category == 1)
                {
                    msg = "Kunde inte hitta passet. Det kan eventuellt redan blivit bokat eller tagits bort av schemaläggaren.";
                    return false;
                }

                if (chkCompetence)
                {
                    // The competence check writes its own reason into msg through the ref
                    // parameter.
                    hasCompetence = CompetenceManager.UserHasEventCompetence(event_, user, event_.FkEventTypeId, ref msg);
                }

                if (chkDoublebooking)
                {
                    // This is a separate instance read from the database, not the cached object, so
                    // changing the user key below does not affect other callers.
                    tblEvent eventToBeChecked = EventDB.Instance.RetriveEventWithEventType(eventId);
                    // Points the copy's user reference at the candidate user, so the
                    // double-booking check treats the shift as already belonging to that user.
                    eventToBeChecked.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", user.pkId);
                    hasDoublebooking = EventDB.Instance.IsDoubleBooked(eventToBeChecked, ref eventIdConflict, ref msg);
                }

                if (chkSchemahours)
                {
                    // A null BreakInMinutes on the event type counts as no break.
                    int breakInMinutes = 0;
                    if (event_.tblEventType.BreakInMinutes != null)
                    {
                        breakInMinutes = event_.tblEventType.BreakInMinutes.Value;
                    }

                    // Passes the event date as a short date string, the event type's display
                    // times, the event's current owner id, the break length and the dynamic flag
                    // to the hours-per-day check.
                    hasProperTimeInterval = AllowShemaHours(event_.dateStart.ToShortDateString(), event_.tblEventType.DisplayEndTime, event_.tblEventType.DisplayStartTime,
                        event_.FkUserId, breakInMinutes, event_, isDynamicEvent, event_.FkSchemaId, event_.tblEventType.FkCompanyId);

                    if (!hasProperTimeInterval)
                    {
                        msg = "Passet överskrider gränsen för antal timmar/dag.";
                    }
                }

                // Competence and time interval default to true and double booking defaults to
                // false, so a check that was not requested never blocks the result.
                if (!hasCompetence || hasDoublebooking || !hasProperTimeInterval)
                {
                    return false;
                }
                msg = "ok";
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CheckEventRequirements", ex, new object[] { eventId, userId });
                msg = "Tekniskt fel. Försök igen eller kontakta support@booking.example";
                return false;
            }
        }

        /// <summary>
        /// Clears the cached event queries for the current company, because DeleteCacheEvent
        /// replaces an empty id with Util.CompanyId().
        /// </summary>
        public void PublicDeleteCacheEvent()
        {
            DeleteCacheEvent("");
        }

        /// <summary>
        /// Passing null or an empty string also clears the current company's entries.
        /// </summary>
        public void PublicDeleteCacheEvent(string companyId)
        {
            DeleteCacheEvent(companyId);
        }

        /// <summary>
        /// Every key removed here must match the way the query methods below build their keys. A
        /// method that caches under a prefix missing from this list keeps serving old data after
        /// events change.
        /// </summary>
        private void DeleteCacheEvent(string companyId = "")
        {
            if (string.IsNullOrEmpty(companyId))
            {
                companyId = Util.CompanyId();
            }
            // Some prefixes have no underscore after the name, so they must match the way those
            // keys are built.
            CacheManager.DeleteCacheStartsWith(new List<string>{
                "GetEventFromDateIdAndCompany_" + companyId,
                "RetriveEvent_" + companyId,
                "RetriveEventWithEventType_" + companyId,
                "RetriveEventWithEventUsersAndEventType_" + companyId,
                "RetrieveEventWithAllInfo_" + companyId,
                "RetriveEventWithRequestMapping_" + companyId,
                "GetEventFromDateIdAndSchema_" + companyId,
                "GetEventFromDateIdAndCompany_" + companyId,
                "GetEventFromDateIdAndUserId_" + companyId,
                "GetEventFromDateIdAndUserIdForSalary_" + companyId,
                "GetMappingEventIdFromUserId_" + companyId,
                "GetEventFromSchemaIdAndUserId_" + companyId,
                "GetEventFromDateIdAndUserIdOnlyAvaliableEventsBySchema_" + companyId,
                "GetEventFromDateIdOnlyAvaliableEvents_" + companyId,
                "GetEventFromDateIdAndUserIdInclAvaliableEvents_" + companyId,
                "GetEventFromDateIdAndCompanyForAttest_" + companyId,
                "GetEventFromDateIdAndCompanyForSalary_" + companyId,
                "GetObjectEventsAndFullInfoFromDateAndSchemaId_" + companyId,
                "GetObjectEventsFromDateAndCompanyId_" + companyId,
                "GetEventsFromDateIdAndCompanyAndSchemaType_" + companyId,
                "GetEventWithAbsenceFromDateIdAndSchemaId_" + companyId,
                "GetObListFromDateTimeAndUnionIdWithBreakCheckAndCacheCheck_" + companyId,
                "ListEventsForCalendarByUserIdAndDate" + companyId,
                "ListAllAvailableEventsForUser" + companyId,
                "GetUsersFromEventDateAndCompany_" + companyId,
                "GetEventsWithinAllowedDeviationBeforeNow_" + companyId,
                "GetEventsWithinAllowedDeviationAfterNow" + companyId,
                "GetEventFromDateIdAndFkUserMappingId_" + companyId
            });
        }

        public string GetWorkRequestMappingType(string eventId)
        {
            return RequestEventMappingDB.Instance.GetEventMappingIdFromEventId(eventId);
        }

        public tblRequestEventMapping GetRequestEventMappingFromCode(string requestCode)
        {
            return RequestEventMappingDB.Instance.GetRequestEventMappingFromCode(requestCode);
        }

        public List<ListEventsForCustomerByDate> ListAllEventsForCustomerAndDate(string customerId, DateTime startDate, DateTime endDate)
        {
            return EventDB.Instance.ListAllEventsForCustomerAndDate(customerId, startDate, endDate);
        }

        /// <summary>
        /// Caches the event under company id and event id. A null from the database, or a cached
        /// value of another type, makes the "as" cast return null, so the next call reads the
        /// database again.
        /// </summary>
        public tblEvent RetriveEvent(string eventId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "RetriveEvent_" + companyId + "_" + eventId;
            tblEvent objSelected = CacheManager.RetriveCache(cacheKey) as tblEvent;
            if (objSelected == null)
            {
                objSelected = EventDB.Instance.RetriveEvent(eventId);
                CacheManager.CreateCache(cacheKey, objSelected);
            }

            return objSelected;
        }

        public int GetEventTypeCountIfCustom(string eventTypeId)
        {
            return EventDB.Instance.GetEventTypeCountIfCustom(eventTypeId);
        }

        /// <summary>
        /// Follows the same cache-or-load pattern as RetriveEvent, under its own prefix.
        /// </summary>
        public tblEvent RetrieveEventWithAllInfo(string eventId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "RetrieveEventWithAllInfo_" + companyId + "_" + eventId;
            tblEvent objSelected = CacheManager.RetriveCache(cacheKey) as tblEvent;
            if (objSelected == null)
            {
                objSelected = EventDB.Instance.RetrieveEventWithAllInfo(eventId);
                CacheManager.CreateCache(cacheKey, objSelected);
            }

            return objSelected;
        }

        /// <summary>
        /// Used by CheckAllEventRequirements. Both that method and DeleteCacheEvent depend on this
        /// key prefix.
        /// </summary>
        public tblEvent RetriveEventWithEventType(string eventId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "RetriveEventWithEventType_" + companyId + "_" + eventId;
            tblEvent objSelected = CacheManager.RetriveCache(cacheKey) as tblEvent;
            if (objSelected == null)
            {
                objSelected = EventDB.Instance.RetriveEventWithEventType(eventId);
                CacheManager.CreateCache(cacheKey, objSelected);
            }

            return objSelected;
        }

        /// <summary>
        /// Same cache-or-load pattern, loading the event together with its users and event type.
        /// </summary>
        public tblEvent RetriveEventWithEventUsersAndEventType(string eventId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "RetriveEventWithEventUsersAndEventType_" + companyId + "_" + eventId;
            tblEvent objSelected = CacheManager.RetriveCache(cacheKey) as tblEvent;
            if (objSelected == null)
            {
                objSelected = EventDB.Instance.RetriveEventWithEventUsersAndEventType(eventId);
                CacheManager.CreateCache(cacheKey, objSelected);
            }

            return objSelected;
        }

        /// <summary>
        /// Same cache-or-load pattern, loading the event together with its request mapping.
        /// </summary>
        public tblEvent RetriveEventWithRequestMapping(string eventId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "RetriveEventWithRequestMapping_" + companyId + "_" + eventId;
            tblEvent objSelected = CacheManager.RetriveCache(cacheKey) as tblEvent;
            if (objSelected == null)
            {
                objSelected = EventDB.Instance.RetriveEventWithRequestMapping(eventId);
                CacheManager.CreateCache(cacheKey, objSelected);
            }

            return objSelected;
        }

        #region Lagt till för att schemadelen ska gå snabbare
        /// <summary>
        /// Not cached. Each call goes straight to EventDB with the given company id and Company
        /// object.
        /// </summary>
        public List<tblEvent> GetEventAndEventTypeAndUserFromDateAndCompany(DateTime dateStart, DateTime dateEnd, string companyId, Company currentCompany)
        {
            return EventDB.Instance.GetEventAndEventTypeAndUserFromDateAndCompany(dateStart, dateEnd, companyId, currentCompany);
        }
        #endregion

        /// <summary>
        /// The key includes both dates as strings, so only the exact same range hits the cache. The
        /// company part of the key comes from Util.CompanyId(), not from the schema.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndSchema(DateTime dateStart, DateTime dateEnd, string schemaId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "GetEventFromDateIdAndSchema_" + companyId + "_" + schemaId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> eventsGroup = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (eventsGroup == null)
            {
                eventsGroup = EventDB.Instance.GetEventFromDateIdAndSchema(dateStart, dateEnd, schemaId);
                CacheManager.CreateCache(cacheKey, eventsGroup);
            }
            // Distinct, using tblEvent's default equality, runs on every call after the cache
            // read. The cached list stays as loaded, and the caller gets a new list each time.
            if (eventsGroup != null)
                eventsGroup = eventsGroup.Distinct().ToList();
            return eventsGroup;
        }

        /// <summary>
        /// The key uses the CompanyId argument, not the current web company. Callers can therefore
        /// cache another company's range, and DeleteCacheEvent clears it only when given that id.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompany(DateTime dateStart, DateTime dateEnd, string CompanyId)
        {
            string cacheKey = "GetEventFromDateIdAndCompany_" + CompanyId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (events == null)
            {
                events = EventDB.Instance.GetEventFromDateIdAndCompany(dateStart, dateEnd, CompanyId).ToList();
                CacheManager.CreateCache(cacheKey, events);
            }

            return events;
        }

        /// <summary>
        /// The schema type id is part of the key, so each type over the same range is cached
        /// separately.
        /// </summary>
        public List<tblEvent> GetEventsFromDateIdAndCompanyAndSchemaType(DateTime dateStart, DateTime dateEnd, string CompanyId, int fkSchemaTypeId)
        {
            string cacheKey = "GetEventsFromDateIdAndCompanyAndSchemaType_" + CompanyId + "_" + fkSchemaTypeId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (events == null)
            {
                events = EventDB.Instance.GetEventsFromDateIdAndCompanyAndSchemaType(dateStart, dateEnd, CompanyId, fkSchemaTypeId);
                CacheManager.CreateCache(cacheKey, events);
            }

            return events;
        }

        /// <summary>
        /// Returns users, not events, under the same date-and-company key scheme.
        /// </summary>
        public List<tblUsers> GetUsersFromEventDateAndCompany(DateTime dateStart, DateTime dateEnd, string CompanyId)
        {
            string cacheKey = "GetUsersFromEventDateAndCompany_" + CompanyId + "_" + dateStart + "_" + dateEnd;
            List<tblUsers> events = CacheManager.RetriveCache(cacheKey) as List<tblUsers>;
            if (events == null)
            {
                events = EventDB.Instance.GetUsersFromEventDateAndCompany(dateStart, dateEnd, CompanyId);
                CacheManager.CreateCache(cacheKey, events);
            }

            return events;
        }

        /// <summary>
        /// Not cached. Every call reads the database.
        /// </summary>
        public List<tblUsers> GetEmployeesFromDateWithoutEmployeeNumber(DateTime dateStart, DateTime dateEnd, string CompanyId)
        {
            return EventDB.Instance.GetEmployeesFromDateWithoutEmployeeNumber(dateStart, dateEnd, CompanyId);
        }

        /// <summary>
        /// Same pattern as GetEventFromDateIdAndCompany, with its own prefix so salary results are
        /// kept apart.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompanyForSalary(DateTime dateStart, DateTime dateEnd, string CompanyId)
        {
            string cacheKey = "GetEventFromDateIdAndCompanyForSalary_" + CompanyId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> event_ = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (event_ == null)
            {
                event_ = EventDB.Instance.GetEventFromDateIdAndCompanyForSalary(dateStart, dateEnd, CompanyId);
                CacheManager.CreateCache(cacheKey, event_);
            }

            return event_;
        }

        /// <summary>
        /// Same pattern again, under the attest prefix.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompanyForAttest(DateTime dateStart, DateTime dateEnd, string CompanyId)
        {
            string cacheKey = "GetEventFromDateIdAndCompanyForAttest_" + CompanyId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> event_ = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (event_ == null)
            {
                event_ = EventDB.Instance.GetEventFromDateIdAndCompanyForAttest(dateStart, dateEnd, CompanyId);
                CacheManager.CreateCache(cacheKey, event_);
            }

            return event_;
        }


        /// <summary>
        /// Events are scoped to the company's available schema. If the company has none, an empty
        /// list comes back and no database read happens. The inclAvaliableEvents argument is not
        /// read in this body.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdInclAvaliableEvents(DateTime dateStart, DateTime dateEnd, string userId, bool inclAvaliableEvents)
        {
            string companyId = Util.CompanyId();
            tblSchema avaliableSchema = GetAvailableSchema(companyId);
            if (avaliableSchema != null)
            {
                string avaliableSchemaId = avaliableSchema.pkId;
                return EventDB.Instance.GetEventFromDateIdAndUserIdInclAvaliableEvents(dateStart, dateEnd, userId, avaliableSchemaId);
            }
            else
            {
                return new List<tblEvent>();
            }
        }

        /// <summary>
        /// Same available-schema lookup, returning only events in that schema for the given
        /// company. It is not cached.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdOnlyAvaliableEvents(DateTime dateStart, DateTime dateEnd, Company currentCompany)
        {
            string companyId = Util.CompanyId();
            tblSchema avaliableSchema = GetAvailableSchema(companyId);
            if (avaliableSchema != null)
            {
                string avaliableSchemaId = avaliableSchema.pkId;

                return EventDB.Instance.GetEventFromDateIdOnlyAvaliableEvents(dateStart, dateEnd, avaliableSchemaId, currentCompany);
            }
            else
            {
                return new List<tblEvent>();
            }
        }

        /// <summary>
        /// Reuses GetEventFromDateIdAndUserIdInclAvaliableEvents and then keeps only events whose
        /// FkSchemaId equals the available schema id. The schema is looked up once here and again
        /// inside that call.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdOnlyAvaliableEvents(DateTime dateStart, DateTime dateEnd, string userId)
        {
            string companyId = Util.CompanyId();
            tblSchema avaliableSchema = GetAvailableSchema(companyId);
            if (avaliableSchema != null)
            {
                string avaliableSchemaId = avaliableSchema.pkId;

                return GetEventFromDateIdAndUserIdInclAvaliableEvents(dateStart, dateEnd, userId, true).Where(e => e.FkSchemaId == avaliableSchemaId).ToList();
            }
            else
            {
                return new List<tblEvent>();
            }
        }

        /// <summary>
        /// Cached under company, schema and both dates, like GetEventFromDateIdAndSchema, but
        /// without the Distinct step.
        /// </summary>
        public List<tblEvent> GetEventWithAbsenceFromDateIdAndSchemaId(DateTime dateStart, DateTime dateEnd, string schemaId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "GetEventWithAbsenceFromDateIdAndSchemaId_" + companyId + "_" + schemaId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (events == null)
            {
                events = EventDB.Instance.GetEventWithAbsenceFromDateIdAndSchemaId(dateStart, dateEnd, schemaId);
                CacheManager.CreateCache(cacheKey, events);
            }

            return events;
        }

        /// <summary>
        /// Returns the user's events whose work start or end lies strictly between now minus the
        /// company's staff timer offset and now. The offset defaults to 5 minutes when there is no
        /// timer info or no value. Example: with offset 5 and now at 10:00, a shift starting at
        /// 09:58 is kept, and so is one ending at 09:57. A shift starting exactly at 10:00 is not.
        /// </summary>
        public List<tblEvent> GetEventsWithinAllowedDeviationBeforeNow(string userId, tblCompany company)
        {
            DateTime now = DateTime.Now;
            List<tblEvent> events = new List<tblEvent>();

            int numberOfMinutes = 5;

            tblCompanyStaffTimerInfo timeoffset = CompanyManager.Instance.GetStaffTimerInfo(Util.CompanyId());
            if (timeoffset != null)
            {
                if (timeoffset.staffTimerTimeOffset != null)
                {
                    numberOfMinutes = timeoffset.staffTimerTimeOffset.Value;
                }
            }

            DateTime lowerLimit = now.AddMinutes(-numberOfMinutes);
            DateTime upperLimit = now.AddMinutes(numberOfMinutes);

            string companyId = Util.CompanyId();
            // Both limits are in the key, so a cached list only matches another call with exactly
            // the same limit strings. In practice the result is reused only within that moment.
            string cacheKey = "GetEventsWithinAllowedDeviationBeforeNow_" + companyId + "_" + userId + "_" + lowerLimit + "_" + upperLimit;
            events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (events == null)
            {
                // Fetches yesterday through tomorrow. The event type's clock times are placed on
                // the event's own date before they are compared below.
                var eve = GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), userId).OrderBy(ev => ev.dateStart).ToList();
                events = new List<tblEvent>();
                foreach (tblEvent ev in eve)
                {

                    // Start is placed on the event's date, and a shift crossing midnight ends on
                    // the next day. TimeStart and TimeEnd must have values, or .Value throws.
                    DateTime evTimeStart = ev.WorkStartDateTime;
                    DateTime evTimeEnd = ev.WorkEndDateTime;
                    // An event is added once even when both its start and its end fall in the
                    // window, because the end is only tested through else-if.
                    if (evTimeStart > lowerLimit && evTimeStart < now)
                    {
                        events.Add(ev);
                    }
                    else if (evTimeEnd > lowerLimit && evTimeEnd < now)
                    {
                        events.Add(ev);
                    }
                }
                // An empty result is cached too, so a later call with the same limits reuses it
                // instead of scanning again.
                CacheManager.CreateCache(cacheKey, events);
            }
            return events;
        }

        /// <summary>
        /// Mirror of the "before now" method, but the window runs from now to now plus the offset,
        /// again with strict comparisons. Example: offset 5, now 10:00: a shift starting at 10:03
        /// or ending at 10:04 is kept, and one starting at 10:05 is not.
        /// </summary>
        public List<tblEvent> GetEventsWithinAllowedDeviationAfterNow(string userId, tblCompany company)
        {
            DateTime now = DateTime.Now;
            List<tblEvent> events = new List<tblEvent>();

            int numberOfMinutes = 5;

            tblCompanyStaffTimerInfo timeoffset = CompanyManager.Instance.GetStaffTimerInfo(Util.CompanyId());
            if (timeoffset != null)
            {
                if (timeoffset.staffTimerTimeOffset != null)
                {
                    numberOfMinutes = timeoffset.staffTimerTimeOffset.Value;
                }
            }

            DateTime lowerLimit = now.AddMinutes(-numberOfMinutes);
            DateTime upperLimit = now.AddMinutes(numberOfMinutes);

            string companyId = Util.CompanyId();
            // This prefix has no underscore before the company id, and DeleteCacheEvent lists it
            // the same way.
            string cacheKey = "GetEventsWithinAllowedDeviationAfterNow" + companyId + "_" + userId + "_" + lowerLimit + "_" + upperLimit;
            events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (events == null)
            {
                // Reads the same yesterday-to-tomorrow range as the "before now" method, so both
                // share the GetEventFromDateIdAndUserId cache entry.
                var eve = GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), userId).OrderBy(ev => ev.dateStart).ToList();
                events = new List<tblEvent>();
                foreach (tblEvent ev in eve)
                {

                    DateTime evTimeStart = ev.WorkStartDateTime;
                    DateTime evTimeEnd = ev.WorkEndDateTime;
                    // Same rule as before: the start test wins, and the end is checked only when
                    // the start is outside the window.
                    if (evTimeStart > now && evTimeStart < upperLimit)
                    {
                        events.Add(ev);
                    }
                    else if (evTimeEnd > now && evTimeEnd < upperLimit)
                    {
                        events.Add(ev);
                    }
                }
                CacheManager.CreateCache(cacheKey, events);
            }
            return events;
        }

        /// <summary>
        /// Returns at most one shift: the first, ordered by dateStart, whose clock times on the
        /// event's date surround now. The result is not cached, so every call reads the current state.
        /// </summary>
        public List<tblEvent> GetEventsCurrentScheduledEvent(string userId, tblCompany company)
        {
            // The filtering here is not cached, but the source list still comes through the
            // GetEventFromDateIdAndUserId cache.
            DateTime now = DateTime.Now;
            List<tblEvent> events = new List<tblEvent>();

            string companyId = Util.CompanyId();

            var eve = GetEventFromDateIdAndUserId(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), userId).OrderBy(ev => ev.dateStart).ToList();


            events = new List<tblEvent>();
            foreach (tblEvent ev in eve)
            {

                DateTime evTimeStart = ev.WorkStartDateTime;
                DateTime evTimeEnd = ev.WorkEndDateTime;
                // Both comparisons are strict, so a shift that starts or ends at exactly the
                // current time does not count. The break stops at the first match, so overlapping
                // shifts return only the earliest by dateStart.
                if (evTimeStart < now && evTimeEnd > now)
                {
                    events.Add(ev);
                    break;
                }
            }

            return events;
        }

        /// <summary>
        /// Cached per company, user and date range, like GetEventFromDateIdAndUserId, but loaded
        /// through the user-mapping query.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndFkUserMappingId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "GetEventFromDateIdAndFkUserMappingId_" + companyId + "_" + userId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;
            if (events == null)
            {
                events = EventDB.Instance.GetEventFromDateIdAndFkUserMappingId(dateStart, dateEnd, userId);
                CacheManager.CreateCache(cacheKey, events);
            }
            return events;
        }

        /// <summary>
        /// Unlike the other cached queries, a cached empty list is treated as a miss. Empty results
        /// are always read again from the database and stored again.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            string companyId = Util.CompanyId();
            string cacheKey = "GetEventFromDateIdAndUserId_" + companyId + "_" + userId + "_" + dateStart + "_" + dateEnd;
            List<tblEvent> events = CacheManager.RetriveCache(cacheKey) as List<tblEvent>;

            if (events == null || events.Any() == false)
            {
                events = EventDB.Instance.GetEventFromDateIdAndUserId(dateStart, dateEnd, userId);
                CacheManager.CreateCache(cacheKey, events);
            }

            return events;
        }

        #region Old code
        /// <summary>
        /// Lists every calendar day from start.Date through end.Date, both ends included, on which
        /// no event starts. Example: start Monday, end Wednesday, one event on Tuesday gives Monday
        /// and Wednesday. With no events, every day is returned. With start after end, the list is
        /// empty.
        /// </summary>
        private static List<DateTime> CheckForEmptyDates(List<tblEvent> events, DateTime start, DateTime end)
        {
            try
            {
                List<DateTime> dates = new List<DateTime>();

                for (DateTime date = start.Date; date.Date <= end.Date; date = date.AddDays(1))
                {
                    dates.Add(date);
                }

                foreach (tblEvent event_ in events)
                {
                    // Each date appears at most once, so a single Remove is enough. Several events
                    // on the same day do no extra work after the first one.
                    if (dates.Contains(event_.dateStart.Date))
                    {
                        dates.Remove(event_.dateStart.Date);
                    }
                }

                return dates;
            }
            catch (Exception e)
            {

                // Errors are logged with the event list and then reported as "no empty dates", not
                // thrown to the caller.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "CheckForEmptyDates", e, new object[] {
                    events
                });
                return new List<DateTime>();
            }
        }
        #endregion
    }
}
