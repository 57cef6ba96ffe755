/*
 * Records attested working times for a scheduled event and keeps the event's times, break, classes
 * and addons in line with them. CreateOrUpdateAttestTimes is the entry point: an empty attestId
 * takes the create path, and any other value takes the update path. Each path finds or creates the
 * event and validates the break from the web input. It then either builds a new custom event type
 * and moves the event onto it, or keeps the current type, before writing the attested row through
 * AttestTimesDB. Reads are cached under keys of the form method name plus company id, and every
 * write first deletes those keys by prefix. After a successful write, company settings decide
 * whether flex balance and overtime are adjusted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Ixnerix.Common;

namespace Ixnerix.BusinessLogic
{
    public class AttestedTimes
    {
        /// <summary>
        /// Raw input from the web client: every value arrives as a string and is parsed only where
        /// it is used, so malformed values surface as error messages or skipped rows rather than at
        /// binding.
        /// </summary>
        public class AttestEventInfoFromWeb
        {
            public string eId { get; set; }
            public string sTime { get; set; }
            public string eTime { get; set; }
            public string uId { get; set; }
            public string com { get; set; }
            public string aId { get; set; }
            public string osTime { get; set; }
            public string oeTime { get; set; }
            /// <summary>
            /// Used as the schema id when a new event has to be created for the attestation.
            /// </summary>
            public string schemaId { get; set; }
            public string date { get; set; }
            /// <summary>
            /// Linked to a newly created event through StaffTimer's UpdateEventFK; it is not read
            /// when the event already exists.
            /// </summary>
            public string stafftimerId { get; set; }
            /// <summary>
            /// Parsed with int.TryParse; null or empty means no break (0 minutes), and any
            /// non-integer text rejects the whole attestation.
            /// </summary>
            public string breakMinutes { get; set; }
            /// <summary>
            /// Parsed as a TimeSpan, but only required when breakMinutes is above zero; with a zero
            /// break an unparsable value is ignored.
            /// </summary>
            public string breakStartTime { get; set; }
            /// <summary>
            /// Merely being non-null forces a new event type on update, even when its rows list is
            /// empty.
            /// </summary>
            public EventClassFromWeb eventClass { get; set; }
            public EventAddonFromWeb eventAddon { get; set; }
        }

        public class EventClassFromWeb
        {
            /// <summary>
            /// A null or empty list means no event classes are created.
            /// </summary>
            public List<EventClassRow> rows;
        }
        public class EventAddonFromWeb {
            public List<EventAddonRow> rows;
        }
        public class EventClassRow
        {
            /// <summary>
            /// Parsed as an int; a row whose type, times or factor fail to parse is skipped
            /// silently.
            /// </summary>
            public string fkEventClassType { get; set; }
            public string startTime { get; set; }
            public string endTime { get; set; }
            /// <summary>
            /// A dot in this value is replaced by a comma before parsing, and the replaced text is
            /// written back into the row.
            /// </summary>
            public string factor { get; set; }
            public string export { get; set; }
        }
        public class EventAddonRow
        {
            /// <summary>
            /// Parsed with int.Parse, so non-numeric text throws and aborts the remaining addon
            /// rows; negative values are skipped.
            /// </summary>
            public string fkEventAddonType { get; set; }
            /// <summary>
            /// A dot is replaced by a comma and the result is stored back before decimal.Parse,
            /// which throws on invalid text.
            /// </summary>
            public string val_decimal { get; set; }
        }

        /// <summary>
        /// Clears the cache entries of the current user's company.
        /// </summary>
        private void DeleteCacheAttestedTimes()
        {
            DeleteCacheAttestedTimes(String.Empty);
        }

        /// <summary>
        /// Removes every cached entry whose key starts with one of these method prefixes for the
        /// company, including the attested-times keys built in GetAttestedTimesFromEventId and
        /// GetAttestedTimesHistoryFromEventId. An empty or null companyId falls back to
        /// Util.CompanyId().
        /// </summary>
        private void DeleteCacheAttestedTimes(string companyId)
        {
            if (string.IsNullOrEmpty(companyId))
                companyId = Util.CompanyId();

            CacheManager.DeleteCacheStartsWith(new List<string>() {
                "GetEventFromDateIdAndCompanyForAttest_" + companyId,
                "GetAttestedTimesFromEventId_" + companyId,
                "GetAttestedTimesHistoryFromEventId_" + companyId,
                "GetEventFromDateIdAndUserId_"+ companyId,
                "GetEventFromDateIdAndUserIdForSalary_" + companyId,
                "GetEventFromDateIdAndCompany_" + companyId,
                "RetriveEvent_" + companyId,
                "RetriveEventWithEventType_" + companyId,
                "RetriveEventWithEventUsersAndEventType_" + companyId,
                "RetrieveEventWithAllInfo_" + companyId,
                "RetriveEventWithRequestMapping_" + companyId,
                "GetEventFromDateIdAndSchema_" + companyId,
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
                });
        }

      
        /// <summary>
        /// Returns the event the attestation belongs to and writes its id into eventId. An event
        /// referenced by attTimes that still exists is reused as is. Otherwise a new custom event
        /// type and event are built from the attested times, which needs a current web user;
        /// without one, or if either create call fails, it returns null. It also sets
        /// attTimes.createdBy to the current user as a side effect.
        /// </summary>
        private tblEvent GetOrCreateEventForAttest(tblAttestedTimes attTimes, DateTime date, AttestEventInfoFromWeb eventInfo, string creatorUserId, ref string errorMessage, ref string eventId)
            {
            SchemaManager sManager = SchemaManager.Instance;
            tblEvent existingEvent = null;
            // attTimes.tblEvent is null on a first attestation, so a missing reference goes
            // straight to creating a new event.
            if (attTimes.tblEvent != null)
                existingEvent = sManager.RetriveEventWithEventType(attTimes.tblEvent.pkId);

            if (existingEvent == null)
            {
                //SKAPA ETT NYTT PASS 

                if (Util.RetriveCurrentWebUser() != null)
                    attTimes.createdBy = Util.RetriveCurrentWebUser().pkId;
                else
                    return null;

                //Skapa Egen EventType
                DateTime aTimeStart = date.Add(attTimes.attestedStartTime);
                // Both ends are placed on the same date first, and the next line corrects shifts
                // that cross midnight.
                DateTime aTimeEnd = date.Add(attTimes.attestedEndTime);
                // An end not after the start is treated as the next day: 22:00–06:00 gives 480
                // minutes, and equal times give a full 1440-minute day.
                if (aTimeEnd <= aTimeStart)
                    aTimeEnd = aTimeEnd.AddDays(1);

                tblEventType attestEventType = new tblEventType();
                attestEventType.TimeStart = attTimes.attestedStartTime;
                attestEventType.TimeEnd = attTimes.attestedEndTime;
                attestEventType.Alias = "Skapat från attestering";
                attestEventType.IsCustom = true;
                attestEventType.Color = "990000";
                // Gross span in minutes; no break is subtracted here, because the break is applied
                // later by GenerateEventTypeForAttest.
                attestEventType.TimeUnit = (int)(aTimeEnd - aTimeStart).TotalMinutes;
                attestEventType.tblEventTypeClassification = new tblEventTypeClassification() { pkId = 10 };
                
                string eventTypeId = "";

                if (sManager.CreateEventType(attestEventType, Util.RetriveCurrentWebUser().CompanyId, ref eventTypeId))
                {
                    tblEvent newEvent = new tblEvent();
                    newEvent.Body = "normal";
                    newEvent.Subject = "normal";
                    newEvent.dateEnd = date.Date;
                    newEvent.dateStart = date.Date;
                    // Schema and owning user come from the web input, while the creator is the
                    // current web user.
                    newEvent.tblSchema = new tblSchema() { pkId = eventInfo.schemaId };
                    newEvent.tblEventType = new tblEventType() { pkId = eventTypeId };
                    newEvent.tblUsers = new tblUsers() { pkId = eventInfo.uId };                    
                    newEvent.tblUsersCreateBy = new tblUsers() { pkId = Util.RetriveCurrentWebUser().pkId };
                    newEvent.row = 0;
                    if (sManager.CreateEvent(newEvent, ref eventId, ref errorMessage, true))
                    {
                        // Links the new event to the StaffTimer entry sent by the client before
                        // the event is reloaded.
                        StaffTimer.Manager.Instance.UpdateEventFK(eventId, eventInfo.stafftimerId);                        
                        // Reloads through the same lookup used for existing events, so both
                        // branches hand back an event with its event type filled in.
                        return sManager.RetriveEventWithEventType(eventId);                        
                    }
                }
                return null;
            }
            else
            {
                eventId = existingEvent.pkId;
                return existingEvent;
            }
        }

        /// <summary>
        /// Creation path: assigns a new GUID as the attestation id (returned through attestId),
        /// stamps creation time and creator, gets or creates the event and checks the break. It
        /// then delegates to CreateAttestAndCheckEventType. Any exception is turned into a generic
        /// failure message.
        /// </summary>
        private bool CreateAttestTimes(tblAttestedTimes attTimes, DateTime date, AttestEventInfoFromWeb eventInfo, string creatorUserId, ref string attestId, ref string errorMessage, ref string eventId)
        {
            try
            {                
                attestId = Guid.NewGuid().ToString();
                attTimes.pkId = attestId;
                attTimes.createdDateTime = DateTime.Now;

                // Without a current web user nothing is created; the method returns false without
                // setting an error message.
                if (Util.RetriveCurrentWebUser() != null)
                    attTimes.createdBy = Util.RetriveCurrentWebUser().pkId;
                else
                    return false;

                //Lägg in addon och classtyperna
                tblEvent eventForAttest = GetOrCreateEventForAttest(attTimes, date.Date, eventInfo, creatorUserId, ref errorMessage, ref eventId);
                // A null here means GetOrCreateEventForAttest could not find or create the event,
                // and the method falls through to return false.
                if (eventForAttest != null)
                {
                    if (eventForAttest.tblEventType != null)
                    {
                        // The event type's break is copied into the original-break fields before
                        // the user's break overwrites the in-memory type below, so the planned
                        // break stays on record.
                        if (eventForAttest.tblEventType.BreakInMinutes.HasValue)
                        {
                            attTimes.originalBreakInMinutes = eventForAttest.tblEventType.BreakInMinutes.Value;
                        }
                        if (eventForAttest.tblEventType.BreakStartTime.HasValue)
                        {
                            attTimes.originalBreakStartTime = eventForAttest.tblEventType.BreakStartTime.Value;
                        }
                    }

                    if (eventForAttest != null)
                    {
                        if (eventForAttest.tblEventType != null)
                        {
                            int minutes;
                            // Empty break minutes count as 0, so a break start time is then
                            // optional: "" gives 0, "45" gives 45, and "4x" is rejected.
                            if (!string.IsNullOrEmpty(eventInfo.breakMinutes))
                            {
                                if (!int.TryParse(eventInfo.breakMinutes, out minutes))
                                {
                                    errorMessage = "Rastens antal minuter är inte korrekt inskrivna.";
                                    return false;
                                }
                            }
                            else
                            {
                                minutes = 0;
                            }
                            TimeSpan time;
                            // When parsing fails and minutes is 0, time stays at its default, but
                            // the else branch below clears the break start, so that value is never
                            // used.
                            if (!TimeSpan.TryParse(eventInfo.breakStartTime, out time) && minutes > 0)
                            {
                                errorMessage = "Rasten har inte en giltig starttid. Om rast antal minuter är större än 0 måste rasten ha en starttid.";
                                return false;
                            }
                            if (minutes > 0)
                            {
                                eventForAttest.tblEventType.BreakStartTime = time;
                                eventForAttest.tblEventType.BreakInMinutes = minutes;

                                var breakRange = new TimeRange(time, time.Add(new TimeSpan(0, minutes, 0)));
                                var wholeRange = new TimeRange(attTimes.attestedStartTime, attTimes.attestedEndTime);
                                // The break is accepted only when GetMatchingMinutes for the break
                                // range against the attested range returns exactly the break
                                // length; any other count is reported as a break placed partly or
                                // wholly outside the shift.
                                var result = TimeRange.GetMatchingMinutes(breakRange, wholeRange, false);
                                
                                    if (minutes != Convert.ToInt32(result))
                                    {
                                        // The in-memory type is reset to the shift start before
                                        // the error is returned; nothing has been saved yet at
                                        // this point.
                                        eventForAttest.tblEventType.BreakStartTime = eventForAttest.tblEventType.TimeStart.Value;
                                        errorMessage = "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";
                                        return false;
                                    }
                                eventForAttest.tblEventType.BreakStartTime = time;
                                eventForAttest.tblEventType.BreakInMinutes = minutes;
                            }
                            else
                            {
                                // Only the start is cleared in this path.
                                // GenerateEventTypeForAttest ignores BreakInMinutes when no start
                                // is set, so the shift length is not reduced.
                                eventForAttest.tblEventType.BreakStartTime = null;
                            }
                        }

                        // Replaced by a reference holding only the event id, which is what the
                        // attested row is stored against.
                        attTimes.tblEvent = new tblEvent() { pkId = eventForAttest.pkId };                        
                        return CreateAttestAndCheckEventType(eventForAttest, attTimes, eventInfo, creatorUserId, ref errorMessage);
                    }
                }
                return false;
            }
            catch
            {
                // Any exception in the steps above ends up here and returns false with a generic
                // retry message.
                errorMessage = "Det gick inte att attestera, försök igen senare.";
            }
            return false;
        }
        /// <summary>
        /// Returns the higher UserLevel of two users; a user that is not found or has no level
        /// counts as 0. For example, levels 2 and null give 2, and two missing users give 0.
        /// </summary>
        private int GetHighestUserLevelFromTwoUserIds(string createdByUserId, string modifiedByUserId)
        {
            int UserLevel = 0;
            UserManger uManager = new UserManger();
            var user1 = uManager.RetriveUser(createdByUserId, true);           
            var user2 = uManager.RetriveUser(modifiedByUserId, true);           
            if(user1 != null)
            {
                if(user1.UserLevel.HasValue)
                {
                    UserLevel = user1.UserLevel.Value;
                }
            }

            if(user2 != null)
            {
                if(user2.UserLevel.HasValue)
                {
                    if(user2.UserLevel.Value > UserLevel)
                    {
                        UserLevel = user2.UserLevel.Value;
                    }
                }
            }

            return UserLevel;
        }

        /// <summary>
        /// Update path: loads the existing attested row for the event and keeps its creator,
        /// creation time and original break. It refuses the change when the caller's level is lower
        /// than that of the creator or the last modifier. It then re-checks the break and delegates
        /// to UpdateAttestAndCheckEventType.
        /// </summary>
        private bool UpdateAttestTimes(tblAttestedTimes attTimes, DateTime date, AttestEventInfoFromWeb eventInfo, string creatorUserId, int? UserLevel, ref string attestId, ref string errorMessage, ref string eventId)
        {
            try
            {
                // attTimes.tblEvent must already be set by the caller. The cache was cleared in
                // CreateOrUpdateAttestTimes, so this read goes to the database.
                tblAttestedTimes oldAttTimes = GetAttestedTimesFromEventId(attTimes.tblEvent.pkId);
                attTimes.pkId = attestId;
                attTimes.createdBy = oldAttTimes.createdBy;
                attTimes.createdDateTime = oldAttTimes.createdDateTime;                
                attTimes.originalBreakInMinutes = oldAttTimes.originalBreakInMinutes;
                attTimes.originalBreakStartTime = oldAttTimes.originalBreakStartTime;

                var previouslyModifiedBy = oldAttTimes.modifiedBy;
                var CreatedBy = attTimes.createdBy;
                int ulevel = GetHighestUserLevelFromTwoUserIds(CreatedBy, previouslyModifiedBy);
                // A null UserLevel skips the check. Otherwise, a caller with level 1 is rejected
                // when the creator or the previous modifier has level 3, while an equal level is
                // allowed.
                if(UserLevel.HasValue && UserLevel.Value < ulevel)
                {
                    errorMessage = "Tiden har redan attesterats av användare med högre behörighet. Du kan inte justera attesteringen.";
                    return false;
                }
                tblEvent eventForAttest = GetOrCreateEventForAttest(attTimes, date.Date, eventInfo, creatorUserId, ref errorMessage, ref eventId);

                if (eventForAttest != null)
                {
                    bool updateEventType = false;
                    if (eventForAttest.tblEventType != null)
                    {
                        // Rastinformation
                        int minutes;
                        if (!string.IsNullOrEmpty(eventInfo.breakMinutes))
                        {
                            if (!int.TryParse(eventInfo.breakMinutes, out minutes))
                            {
                                errorMessage = "Rastens antal minuter är inte korrekt inskrivna.";
                                return false;
                            }
                        }
                        else
                        {
                            minutes = 0;
                        }
                        TimeSpan time;
                        if (!TimeSpan.TryParse(eventInfo.breakStartTime, out time) && minutes > 0)
                        {
                            errorMessage = "Rasten har inte en giltig starttid. Om rast antal minuter är större än 0 måste rasten ha en starttid.";
                            return false;
                        }
                        if (minutes > 0)
                        {
                            if ((eventForAttest.tblEventType.BreakStartTime.HasValue && eventForAttest.tblEventType.BreakStartTime.Value != time) || (eventForAttest.tblEventType.BreakInMinutes.HasValue && eventForAttest.tblEventType.BreakInMinutes.Value != minutes))
                            {
                                eventForAttest.tblEventType.BreakStartTime = time;
                                eventForAttest.tblEventType.BreakInMinutes = minutes;
                            }
                            var breakRange = new TimeRange(time, time.Add(new TimeSpan(0, minutes, 0)));
                            var wholeRange = new TimeRange(attTimes.attestedStartTime, attTimes.attestedEndTime);
                            var result = TimeRange.GetMatchingMinutes(breakRange, wholeRange, false);
                                if (minutes != Convert.ToInt32(result))
                                {
                                    eventForAttest.tblEventType.BreakStartTime = eventForAttest.tblEventType.TimeStart.Value;
                                    errorMessage = "Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.";
                                    return false;
                                }
                            eventForAttest.tblEventType.BreakStartTime = time;
                            eventForAttest.tblEventType.BreakInMinutes = minutes;
                            // Any positive break marks the update as needing a new event type,
                            // even when the break is unchanged.
                            updateEventType = true;
                        }
                        else
                        {
                            // A zero break clears both values, so the recalculated shift length
                            // subtracts nothing.
                            eventForAttest.tblEventType.BreakStartTime = null;
                            eventForAttest.tblEventType.BreakInMinutes = 0;
                        }
                    }
                    attTimes.tblEvent = new tblEvent() { pkId = eventForAttest.pkId };
                    return UpdateAttestAndCheckEventType(eventForAttest, attTimes, eventInfo, creatorUserId, ref errorMessage, updateEventType);
                }
                else
                {
                    // Reached when no current web user exists or the event could not be created.
                    errorMessage = "Kunde inte skapa pass då skapande användare inte kunde hittas";
                    return false;
                }
            }
            catch
            {
                // Exceptions, including those from the lookups above, end here with a generic
                // message.
                errorMessage = "Det gick inte att attestera, försök igen senare.";
            }
            return false;
        }

        /// <summary>
        /// Entry point for saving an attestation. It returns true only when the attested row was
        /// written; the flex and overtime follow-ups run after that and their results do not change
        /// the return value. attestId and eventId are filled in for the caller on creation.
        /// </summary>
        public bool CreateOrUpdateAttestTimes(tblAttestedTimes attTimes, DateTime date, AttestEventInfoFromWeb eventInfo, string creatorUserId, int? UserLevel, ref string attestId, ref string errorMessage, ref string eventId)
        {
            // Cleared up front so that the cached reads made during the update reflect the
            // database.
            DeleteCacheAttestedTimes();

            bool success;
            UserManger uManager = new UserManger();

            CompanyManager compManager = CompanyManager.Instance;
            SchemaManager sManager = SchemaManager.Instance;

            if (string.IsNullOrEmpty(attestId))
            {
                success = CreateAttestTimes(attTimes, date, eventInfo, creatorUserId, ref attestId, ref errorMessage, ref eventId);
            }
            else
            {
                success = UpdateAttestTimes(attTimes, date, eventInfo, creatorUserId, UserLevel, ref attestId, ref errorMessage, ref eventId);
            }

            if (success)
            {
                // Flex balance is adjusted only when this company setting exists and is explicitly
                // true, and the event's user has flex enabled.
                var csm = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(Util.CompanyId(), (int)Constants.CompanySettings.AttestAdjustFlexSaldo);

                if (csm != null)
                {
                    if (csm.val_bool.HasValue && csm.val_bool.Value)
                    {
                        // Both paths have replaced attTimes.tblEvent with a reference to the
                        // chosen event before succeeding, so its id is always set here.
                        var att = sManager.RetriveEvent(attTimes.tblEvent.pkId);
                        if (att != null)
                        {
                            var u = uManager.RetriveUser(att.FkUserId, true);
                            if (u != null && u.HasFlex)
                                new UserManger().CallFlexSaldo(attTimes, creatorUserId, 4);
                        }
                    }
                }

                var eventWithInfo = sManager.RetrieveEventWithAllInfo(eventId);
                // Only the first event class of the event's type decides the overtime handling
                // below.
                var eventClass = eventWithInfo.tblEventType.tblEventClass.FirstOrDefault();

                // With overtime enabled, an overtime/comp-time first class creates or updates the
                // overtime record, any other class removes it, and no class at all leaves it
                // untouched.
                if (compManager.GetCompanySettings<bool>(Util.CompanyId(), (int)Constants.CompanySettings.UseOvertime))
                {
                    if (eventClass != null)
                    {
                        if (eventClass.fkEventClassTypeId == (int)Constants.EventClassType.ÖvertidKomptid)
                            uManager.CreateOrUpdateOvertime(eventInfo.uId, eventId, eventClass, 1);
                        else
                            uManager.RemoveOvertimeByEvent(eventInfo.uId, eventId, 5);
                    }
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Rewrites the event's type in place to match the attested times and returns the same
        /// event. TimeUnit is the span in minutes minus the break, wrapping past midnight when the
        /// end is not after the start. For example, 22:00–06:00 with a 30-minute break gives 480 −
        /// 30 = 450.
        /// </summary>
        private tblEvent GenerateEventTypeForAttest(tblEvent attEvent, tblAttestedTimes attTimes)
        {
            attEvent.tblEventType.TimeStart = attTimes.attestedStartTime;
            attEvent.tblEventType.TimeEnd = attTimes.attestedEndTime;
            attEvent.tblEventType.IsCustom = true;
            int breakInMinutes = 0;
            // The break is subtracted only when it is positive and has a start time; a break with
            // minutes but a cleared start is ignored.
            if (attEvent.tblEventType.BreakInMinutes != null && attEvent.tblEventType.BreakInMinutes > 0
                && attEvent.tblEventType.BreakStartTime.HasValue)
            {
                breakInMinutes = attEvent.tblEventType.BreakInMinutes.Value;
            }
            if (attEvent.tblEventType.TimeEnd.Value > attEvent.tblEventType.TimeStart.Value)
                attEvent.tblEventType.TimeUnit = (int)(attEvent.tblEventType.TimeEnd.Value - attEvent.tblEventType.TimeStart.Value).TotalMinutes - breakInMinutes;
            else
                attEvent.tblEventType.TimeUnit = (int)(attEvent.tblEventType.TimeEnd.Value.Add(new TimeSpan(1, 0, 0, 0)) - attEvent.tblEventType.TimeStart.Value).TotalMinutes - breakInMinutes;
            return attEvent;
        }

        /// <summary>
        /// True when the attested start or end differs from the event type, or when the client sent
        /// any class or addon object at all, even an empty one.
        /// </summary>
        private bool CheckIfNeedUpdateEventType(tblEvent attEvent, tblAttestedTimes attTimes, AttestEventInfoFromWeb eventInfo)
        {
            //On Update only
            if(attEvent.tblEventType.TimeStart != attTimes.attestedStartTime
                || attEvent.tblEventType.TimeEnd != attTimes.attestedEndTime
                || eventInfo.eventClass != null 
                || eventInfo.eventAddon != null)
            {
                return true;
            }
            return false;
        }

        private static tblEventClass CreateEventClass(string fkEventTypeId, int fkEventClassTypeId, TimeSpan startTime, TimeSpan endTime, string creatorUserId, double factor, bool export)
        {
            return SchemaManager.Instance.CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, creatorUserId, factor, export);                             
        }

        /// <summary>
        /// Creates event classes on the given type from rows that parse fully and totals the
        /// weighted overtime of overtime/comp-time classes. That total and the event's current
        /// overtime are passed to CreateOrUpdateOvertimeSaldo. With no rows or no type id, nothing
        /// happens; the method returns true in every case.
        /// </summary>
        private static bool CreateEventClassesFromEventInfo(string fkEventTypeId, AttestEventInfoFromWeb eventInfo, string creatorUserId)
        {
            var uManager = new UserManger();
            int overtimeHours = 0;
            int overtimesaldo = 0;
            if (eventInfo.eventClass != null && eventInfo.eventClass.rows != null && eventInfo.eventClass.rows.Count > 0 && !string.IsNullOrEmpty(fkEventTypeId))
            {
                foreach (var row in eventInfo.eventClass.rows)
                {
                    string factor = row.factor;
                    // Dots are turned into commas, so "1.5" is parsed as "1,5" by Double.TryParse
                    // under the current culture.
                    if (factor.Contains("."))
                    {
                        string filter = factor.Replace(".", ",");
                        factor = filter;
                        row.factor = factor;
                    }
                    TimeSpan startTime;
                    TimeSpan endTime;
                    int fkEventClassType;
                    double factorD;
                    if (TimeSpan.TryParse(row.startTime, out startTime) && TimeSpan.TryParse(row.endTime, out endTime) && int.TryParse(row.fkEventClassType, out fkEventClassType) && Double.TryParse(row.factor, out factorD))
                    {
                       var cls = CreateEventClass(fkEventTypeId, fkEventClassType, startTime, endTime, creatorUserId, factorD, true);
                        if (cls != null && cls.fkEventClassTypeId == (int)Constants.EventClassType.ÖvertidKomptid)
                            overtimeHours += (int)(cls.factor * SchemaManager.Instance.ClassTimeUnit(cls.StartTime, cls.EndTime));
                    }
                }
                var eventWithInfo = SchemaManager.Instance.RetrieveEventWithAllInfo(eventInfo.eId);
                if (eventWithInfo != null)
                {
                    // The existing overtime is looked up only when the event from the input id can
                    // be loaded; otherwise 0 is passed.
                    overtimesaldo = SchemaManager.Instance.RetrieveOvertimeByEventId(eventInfo.eId);
                }


                uManager.CreateOrUpdateOvertimeSaldo(eventInfo.uId, eventInfo.eId, overtimeHours, overtimesaldo);

                return true;
            }
            return true;
        }

        /// <summary>
        /// Creates one addon per row on the given type, skipping negative addon types. A parse
        /// error is logged and returns false, and addons already created for earlier rows remain.
        /// The callers in this class ignore the result.
        /// </summary>
        public static bool CreateEventAddonsFromEventInfo(string fkEventTypeId, AttestEventInfoFromWeb eventInfo, string creatorUserId)
        {
            try
            {
                if (eventInfo.eventAddon != null && eventInfo.eventAddon.rows != null && eventInfo.eventAddon.rows.Count > 0 && !string.IsNullOrEmpty(fkEventTypeId))
                {
                    foreach (var row in eventInfo.eventAddon.rows)
                    {
                        int addonType = int.Parse(row.fkEventAddonType);
                        if (addonType < 0)
                            continue;

                        if (row.val_decimal.Contains("."))
                        {
                            string filter = row.val_decimal.Replace(".", ",");
                            row.val_decimal = filter;
                        }
                        decimal amount = decimal.Parse(row.val_decimal);
                        SchemaManager.Instance.CreateEventAddon(fkEventTypeId, addonType, amount, creatorUserId);
                    }
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "AttestedTimes", "CreateEventAddonsFromEventInfo", ex, fkEventTypeId, eventInfo, creatorUserId);
                return false;
            }
        }

        /// <summary>
        /// Used on first attestation: it always derives a new custom type from the attested times
        /// and moves the event onto it. It attaches classes and addons to that new type id and
        /// finally inserts the attested row. If either schema call fails, no row is written.
        /// </summary>
        private bool CreateAttestAndCheckEventType(tblEvent attEvent, tblAttestedTimes attTimes, AttestEventInfoFromWeb eventInfo, string creatorUserId, ref string errorMessage)
        {
            SchemaManager sManager = SchemaManager.Instance;
            string newEventTypeId = "";

            attEvent = GenerateEventTypeForAttest(attEvent, attTimes);

            if (sManager.CreateEventType(attEvent.tblEventType, Util.CompanyId(), ref newEventTypeId))
            {
                //Create new EventType from edited times
                if (sManager.UpdateEventChangeEventType(attEvent, newEventTypeId, ref errorMessage))
                {
                    //Event has been moved over to new EventType
                    CreateEventClassesFromEventInfo(newEventTypeId, eventInfo, creatorUserId);
                    CreateEventAddonsFromEventInfo(newEventTypeId, eventInfo, creatorUserId);
                    return CreateAttestedTimes(attTimes);
                }
            }
            return false;
        }
        /// <summary>
        /// Used on update: a new type is created when times changed, classes or addons were sent,
        /// or a break was set. Otherwise the event keeps its type and only the attested row is
        /// updated.
        /// </summary>
        private bool UpdateAttestAndCheckEventType(tblEvent attEvent, tblAttestedTimes attTimes, AttestEventInfoFromWeb eventInfo, string creatorUserId, ref string errorMessage, bool updatedBreak)
        {
            SchemaManager sManager = SchemaManager.Instance;
            string newEventTypeId = "";
            if (CheckIfNeedUpdateEventType(attEvent, attTimes, eventInfo) || updatedBreak)
            {
                #region If need updating breaks
                attEvent = GenerateEventTypeForAttest(attEvent, attTimes);

                if (sManager.CreateEventType(attEvent.tblEventType, Util.CompanyId(), ref newEventTypeId))
                {
                    //Create new EventType from edited times
                    if (sManager.UpdateEventChangeEventType(attEvent, newEventTypeId, ref errorMessage))
                    {
                        //Event has been moved over to new EventType
                        CreateEventAddonsFromEventInfo(newEventTypeId, eventInfo, creatorUserId);
                        CreateEventClassesFromEventInfo(newEventTypeId, eventInfo, creatorUserId);
                        return UpdateAttestedTimes(attTimes);
                    }
                }
                #endregion
            }
            else
            {
                #region If no need updating breaks
                // CheckIfNeedUpdateEventType returned false, so eventClass and eventAddon are both
                // null here and these calls return without creating anything.
                CreateEventAddonsFromEventInfo(attEvent.tblEventType.pkId, eventInfo, creatorUserId);
                CreateEventClassesFromEventInfo(attEvent.tblEventType.pkId, eventInfo, creatorUserId);
                return UpdateAttestedTimes(attTimes);
                #endregion
            }
            return false;

        }

        /// <summary>
        /// Cache-aside read keyed by company and event id. A null result is treated as a miss, so
        /// an event without an attested row is queried again on every call.
        /// </summary>
        public tblAttestedTimes GetAttestedTimesFromEventId(string eventId)
        {
            var key = "GetAttestedTimesFromEventId_" + Util.CompanyId() + "_" + eventId + "";
            var value = CacheManager.RetriveCache(key) as tblAttestedTimes;
            if (value == null)
            {
                value = AttestTimesDB.Instance.GetAttestedTimesFromEventId(eventId);
                CacheManager.CreateCache(key, value);
            }
            return value;
        }

        /// <summary>
        /// Same caching scheme as GetAttestedTimesFromEventId, under its own prefix, which
        /// DeleteCacheAttestedTimes also clears.
        /// </summary>
        public List<tblAttestedTimesHist> GetAttestedTimesHistoryFromEventId(string eventId)
        {
            var key = "GetAttestedTimesHistoryFromEventId_" + Util.CompanyId() + "_" + eventId + "";
            var value = CacheManager.RetriveCache(key) as List<tblAttestedTimesHist>;
            if (value == null)
            {
                value = AttestTimesDB.Instance.GetAttestedTimesHistoryFromEventId(eventId);
                CacheManager.CreateCache(key, value);
            }
            return value;
        }
        /// <summary>
        /// The cache is cleared before the insert, so later reads fetch the new row from the
        /// database.
        /// </summary>
        private bool CreateAttestedTimes(tblAttestedTimes newAtt)
        {
            DeleteCacheAttestedTimes();
            return AttestTimesDB.Instance.CreateAttestedTimes(newAtt);
        }
        /// <summary>
        /// Clears the cached attested and event lookups before writing the changed row, so the next
        /// read of this event reloads it.
        /// </summary>
        private bool UpdateAttestedTimes(tblAttestedTimes updateAtt)
        {
            DeleteCacheAttestedTimes();
            return AttestTimesDB.Instance.UpdateAttestedTimes(updateAtt);
        }
    }
}
