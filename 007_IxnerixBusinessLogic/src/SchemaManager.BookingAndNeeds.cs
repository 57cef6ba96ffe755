/*
 * Handles a user's place in an event queue, booking a user onto a bookable event, swap and
 * time-off approvals, and creating events with double-booking, requirement and overstaffing
 * checks. Most methods delegate persistence to singleton data classes such as EventDB.Instance,
 * and most writes call DeleteCacheEvent first so cached event data is reloaded. The largest flow
 * turns part of an existing event into a new "need" event. EventAndEventType builds an unsaved
 * event and custom event type for the requested time window. The type is saved, and
 * CreateEventFromAbsence attaches the references by key and saves the event. The source event is
 * then moved onto a clone of its type, and its competences, addons and event classes are copied or
 * split between the clone and the need's type.
 */
using Ixnerix.Common;
using static Ixnerix.Common.Constants;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using System.Web;
using Ixnerix.BusinessObject;
using tblSchema = Ixnerix.DataAccessLayer.tblSchema;
using TransactionOptions = System.Transactions.TransactionOptions;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Returns "0" when the user has no entry in the queues for this event type, date and
        /// schema, including when the queue list is null. Returns "1" when the user's entry has
        /// booked == 0 and "2" for any other booked value. If the user appears in several entries,
        /// the last matching entry decides.
        /// </summary>
        public string GetBookingStatus(string eventTypeId, DateTime eventDate, string usrPkId,string schemaId)
        {
            string result = "0" ; //no
            List<pNeedEventListQueues_Result> queues = EventDB.Instance.NeedEventListQueues(eventTypeId, eventDate,schemaId);
            if (queues != null)
                foreach (pNeedEventListQueues_Result queue in queues)
                    if (usrPkId == queue.fkUserId)
                    {
                        result = queue.booked == 0 ? "1" : "2";
                    }
            return result;
        }

        /// <summary>
        /// Delegates to EventDB. Any exception is written to the console and rethrown with
        /// "throw;", so the caller still sees the original exception and stack trace.
        /// </summary>
        public bool MoveQueueToEvent(string fromEventId, string toEventId)
        {
            try
            {
                return EventDB.Instance.MoveQueueToEvent(fromEventId, toEventId);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

      
        /// <summary>
        /// Same pattern as MoveQueueToEvent: the exception is printed to the console and then
        /// rethrown unchanged.
        /// </summary>
        public bool DeleteEventQueue(string eventId)
        {
            try
            {
                return EventDB.Instance.DeleteEventQueue(eventId);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        public List<tblEventClass> ListEventClassesForEvent(tblEvent currentEvent)
        {
            return EventDB.Instance.ListEventClassesForEvent(currentEvent);
        }

        /// <summary>
        /// Returns -100 when the user would be double booked, with the reason in doubleBookedText.
        /// Returns 0 when ObjectManger books the user, after marking the matching request mappings
        /// as booked. Returns 1 when that booking call returns false.
        /// </summary>
        public int BookUserToBookableEvent(string requestCode, string eventId, ref string doubleBookedText, string userId)
        {
            // This exception object is only passed to the error log below to satisfy its
            // signature; it is never thrown.
            var exception = new Exception();
            string exceptionText = "request code: " + requestCode + " eventId: " + eventId + " userId: " + userId;
            tblEvent ev = RetrieveEventWithAllInfo(eventId);
            // When the event cannot be loaded, an error entry carrying the request code, event id
            // and user id is written to the log.
            if (ev == null) {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "UpdateEvent", exception, exceptionText);
            }

            string doubleBookingParameters = "";
            // The double-booking check runs before the cache is cleared and before anything is
            // written, so a rejected booking changes no state.
            if (IsDoubledBookedByEventUserMapping(ev, userId, ref doubleBookingParameters, ref doubleBookedText))
                return -100;

            DeleteCacheEvent("");
            if (ObjectManger.Instance.BookUserToEvent(ev, userId))
            {
                if (ev.tblRequestEventMapping != null && (ev.tblRequestEventMapping.Count() > 0))
                {
                    // Chooses which request mappings to mark as booked. Suppose the event type's
                    // userCount is 3. With 2 users already mapped, 2 + 1 = 3, so every mapping on
                    // the event is marked. With 1 user mapped, 1 + 1 = 2, which is not 3, so only
                    // the mappings for this userId are marked.
                    var reqCodeList =
                        ev.tblEventType.userCount != ev.tblEventUserMapping.Count + 1
                            ? ev.tblRequestEventMapping.Where(x => x.FkUserId == userId).ToList()
                            : ev.tblRequestEventMapping.ToList();
                    if (reqCodeList != null)
                        foreach (var mapping in reqCodeList)
                        {
                            if (RequestEventMappingDB.Instance.SetRequestEventMappingAsBooked(mapping))
                            {
                                // The cached request-mapping entries for this company and event
                                // are removed by prefix, but only after a mapping update succeeds.
                                CacheManager.DeleteCacheStartsWith("RetriveEventWithRequestMapping_" + Util.CompanyId() + "_" + eventId);
                            }
                        }
                }

                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Looks up a request mapping by its code. Returns two anonymous objects only when the
        /// mapping has the give-event type: activity data first, then popup data. Returns null when
        /// the code is unknown or the mapping has another type.
        /// </summary>
        public List<object> GiveEventByRequest(string requestCode)
        {
            var mapping = RequestEventMappingDB.Instance.GetRequestEventMappingFromCode(requestCode);
            if (mapping != null)
            {
                um.RetriveUser(mapping.FkUserId, true);
                var ev = Instance.RetriveEvent(mapping.FkEventId);
                if (mapping.FkRequestEventMappingType == RequestEventMappingTypeId.RequestGiveEvent)
                {

                    // The date uses the current culture's short date format. The sameday, sameweek
                    // and parentfollow flags are fixed values and are not computed.
                    var activityResult = new
                    {
                        date = ev.dateStart.ToShortDateString(),
                        eventId = mapping.FkEventId,
                        userId = mapping.FkUserId,
                        sameday = false,
                        sameweek = false,
                        parentfollow = true

                    };

                    // parentUserId is the user who currently owns the event, not the user from the
                    // request mapping.
                    var popupResult = new
                    {
                        parentUserId = ev.FkUserId,
                        eventId = mapping.FkEventId
                    };

                    return new List<object>() {activityResult, popupResult};
                }
            }
            return null;

        }

        /// <summary>
        /// Tests a swap of owners between two events before handing it to EventDB. Returns the
        /// EventDB result when neither event would clash under its new owner. Otherwise returns -1
        /// and puts both clash texts into errorMessage.
        /// </summary>
        public int AllowSwapEventRequest(string sourceEventId, string targetEventId, string rCode, ref string errorMessage)
        {
            DeleteCacheEvent("");
           
            var sourceEvent = RetriveEvent(sourceEventId);
          
            var start = sourceEvent.dateStart;
            var end = sourceEvent.dateEnd;
            var sourceUserId = sourceEvent.FkUserId;
            var targetEvent = RetriveEvent(targetEventId);
            var start1 = targetEvent.dateStart;
            var end1 = targetEvent.dateEnd;
            var targetUserId = targetEvent.FkUserId;

            // Each event is re-pointed by entity key to the other event's user, so the
            // double-booking checks below see each event as if the swap had already happened.
            sourceEvent.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", targetUserId);
            targetEvent.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", sourceUserId);
            
          
            string param1 = "";
            string param2 = "";
            string doubbleBookingId1 = "";
            string doubbleBookingId2 = "";
            // The value is true when the event has no clash, or when the clash id reported is the
            // other event in the swap. That other event moves away in the same swap, so it is not
            // a real conflict.
            bool isDoubledBooked1 = !IsDoubledBooked(sourceEvent, ref doubbleBookingId1, ref param1) || doubbleBookingId1 == targetEvent.pkId;
            bool isDoubledBooked2 = !IsDoubledBooked(targetEvent, ref doubbleBookingId2, ref param2) || doubbleBookingId2 == sourceEvent.pkId;
            if (isDoubledBooked1 && isDoubledBooked2 )
            {

                return EventDB.Instance.AllowSwapEventRequest(sourceEventId, targetEventId, rCode);
            }
            // The two texts are joined with an HTML line break. A text stays empty for an event
            // that passed its check.
            errorMessage = param1 + "<br/>" + param2;
            return -1;
        }

        /// <summary>
        /// Clears the event cache, then lets EventDB process the time-off request identified by the
        /// code.
        /// </summary>
        public int AllowTimeOff(string requestCode)
        {
            DeleteCacheEvent("");
            return EventDB.Instance.AllowTimeOff(requestCode);
        }

        /// <summary>
        /// Any text produced by the checks is written into a local variable and discarded. Callers
        /// get back only the bool and pkid.
        /// </summary>
        public bool CreateEvent(tblEvent newEvent, ref string pkid, bool isDoubleBookCheck = true)
        {
            string overstaffedSchemaText = "";
           return CreateEvent(newEvent, ref pkid, ref overstaffedSchemaText, isDoubleBookCheck);
        }
        /// <summary>
        /// Passes canOverstaffSchema = true, so this overload never runs the overstaffing check.
        /// The overstaffing text is discarded.
        /// </summary>
        public bool CreateEvent(tblEvent newEvent, ref string pkid, ref string doubleBookingText,bool isDoubleBookCheck = true)
        {
            string overstaffedSchemaText = "";
            return CreateEvent(newEvent, ref pkid, ref doubleBookingText, isDoubleBookCheck,ref overstaffedSchemaText, true);
        }
        /// <summary>
        /// With isDoubleBookCheck set, the event is saved only if three things hold in order.
        /// First, IsDoubledBooked must return false. Second, CheckEventRequirements must return
        /// true. Third, either canOverstaffSchema is set or IsNotOverstaffed returns true. Any
        /// failure returns false and leaves the explanation in the ref strings. pkid is also the
        /// slot IsDoubledBooked writes its clash id into, so after a false return it may hold that
        /// id instead of a new key.
        /// </summary>
        public bool CreateEvent(tblEvent newEvent, ref string pkid, ref string doubleBookingText, bool isDoubleBookCheck, ref string overstaffedSchemaText , bool canOverstaffSchema)
        {

            if (isDoubleBookCheck)
            {
                // The second if has no braces and forms the whole body of the first, so
                // requirements are checked only for events that are not double booked.
                if (!IsDoubledBooked(newEvent, ref pkid, ref doubleBookingText))
                if(CheckEventRequirements(newEvent,ref doubleBookingText))
                {
                    if (canOverstaffSchema)
                    {
                        // The cache is cleared only just before the write, so an event rejected by
                        // any check leaves the cache as it was.
                        DeleteCacheEvent("");
                        return EventDB.Instance.CreateEvent(newEvent, ref pkid);
                    }
                    if (IsNotOverstaffed(newEvent, ref pkid, ref overstaffedSchemaText))
                    {
                        DeleteCacheEvent("");
                        return EventDB.Instance.CreateEvent(newEvent, ref pkid);
                    }
                }
                return false;
            }
            // Without the check flag, no double-booking, requirement or overstaffing test runs
            // before saving.
            DeleteCacheEvent("");
            return EventDB.Instance.CreateEvent(newEvent, ref pkid);
        }

        /// <summary>
        /// No double-booking check runs here. When the target schema's OverbemannaSchema flag is
        /// set, the overstaffing test is skipped as well. Any exception, including one from
        /// GetSchema, returns false and is not logged.
        /// </summary>
        public bool CreateEventOnOtherSchema(tblEvent newEvent, ref string pkid,ref string overstaffedSchemaText)
        {
            try
            {
                if (GetSchema(newEvent.FkSchemaId).OverbemannaSchema)
                {
                    DeleteCacheEvent("");
                    return EventDB.Instance.CreateEvent(newEvent, ref pkid);
                }
                if (IsNotOverstaffed(newEvent, ref pkid, ref overstaffedSchemaText))
                {
                    DeleteCacheEvent("");
                    return EventDB.Instance.CreateEvent(newEvent,ref pkid);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
           
        }


        /// <summary>
        /// Sets the type, schema, creator and owner references through EntityKeys built from the
        /// ids, so those entities do not have to be loaded first. The event is saved with no
        /// booking or staffing checks. The cache is cleared before the save, even when the save
        /// then fails.
        /// </summary>
        public bool CreateEventFromAbsence(tblEvent newEvent, ref string pkId, string typeId, string schemaId,string currentUserId, string schemaUserId)
        {
            try
            {
                    DeleteCacheEvent("");
                    newEvent.tblEventTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblEventType", "pkId", typeId);
                    newEvent.tblSchemaReference.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);
                    newEvent.tblUsersCreateByReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", currentUserId);
                    newEvent.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", schemaUserId);
                    return EventDB.Instance.CreateEvent(newEvent, ref pkId);
            }
            catch (Exception ex)
            {
                // Failures are logged against the current web user and returned as false, so
                // callers only ever see a bool.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),GetType().FullName, ex);
                return false;
            }
        }


      

        /// <summary>
        /// Forwards to the overload that reports overstaffing, and drops that text.
        /// </summary>
        public bool CreateEventForBookableItem(tblEvent newEvent, ref string pkid, bool isDoubleBookCheck)
        {
            string overstaffedSchemaText = "";
            return CreateEventForBookableItem(newEvent, ref pkid, ref overstaffedSchemaText, isDoubleBookCheck);
        }
      

        /// <summary>
        /// Both the company's event cache and its event-type cache are cleared, because a new event
        /// type is created. The id returned is used by the callers below as the id of the cloned
        /// type.
        /// </summary>
        public string ReplaceEventTypeWithClone(string eventId, string eventType)
        {
            DeleteCacheEvent(Util.CompanyId());
            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + Util.CompanyId());
            return EventDB.Instance.ReplaceEventTypeWithClone(eventId, eventType);

        }

        /// <summary>
        /// Creates a need event for startTime–endTime based on an existing event, owned by
        /// currentStaffNeedsDynamicUser and created by the current web user. If the source event
        /// type has event classes, competences or addons, the source event is first moved onto a
        /// clone of its type, and those items are copied or split between the clone and the new
        /// type. Returns true with newNeedId set. Returns false when a step fails or an exception
        /// is logged.
        /// </summary>
        public bool CreateNeedFromEvent(string eventId, string startTime, string endTime, string currentStaffNeedsDynamicUser,out string newNeedId, bool copyEventclass=true, BreakStartAndLength breakStartAndLength=null)
        {
            newNeedId = "";
            try
            {
                // An hour of "24" is rewritten to "00", keeping only the text between the first
                // and second colon. For example "24:15:00" becomes "00:15". A string shorter than
                // two characters throws here and ends in the catch block.
                if (startTime.Substring(0, 2) == "24")
                {
                    var split = startTime.Split(':');
                    startTime = "00:" + split[1];
                }
                if (endTime.Substring(0, 2) == "24")
                {
                    var split = endTime.Split(':');
                    endTime = "00:" + split[1];
                }

                // Item1 and Item2 are the unsaved event and custom type. Item3 is the source
                // event's schema id, which the new event is placed in.
                var eventAndEventType = EventAndEventType(eventId, startTime, endTime, breakStartAndLength);

                tblEvent newEvent = eventAndEventType.Item1;
                tblEventType newEventType = eventAndEventType.Item2;
                string schemaId = eventAndEventType.Item3;

                string newEventTypeId = "";
                string newNewEvent = "";

                // The type is saved first because the event is attached to the type's new id.
                if (CreateEventType(newEventType, Util.CompanyId(), ref newEventTypeId))
                {
                    newEventType.pkId = newEventTypeId;
                    if (
                        CreateEventFromAbsence(newEvent, ref newNewEvent, newEventTypeId, schemaId,
                            ((tblUsers) Util.RetriveCurrentWebUser()).pkId, currentStaffNeedsDynamicUser))
                    {
                        // Both events are reloaded with their types so that WorkStartDateTime and
                        // WorkEndDateTime can be compared and used to split classes.
                        var event1 = Instance.RetriveEventWithEventType(eventId);
                        var event1Start = event1.WorkStartDateTime;
                        var event1End = event1.WorkEndDateTime;
                        var event2 = Instance.RetriveEventWithEventType(newNewEvent);
                        var event2Start = event2.WorkStartDateTime;
                        var event2End = event2.WorkEndDateTime;

                        //Check if to copy eventClasses
                        var eventClasses = EventDB.Instance.ListEventClassesForEvent(event1);
                        var competences = CompetenceManager.ListEventTypeCompetences(event1.FkEventTypeId);
                        var addons = ListEventTypeAddons(event1.FkEventTypeId);
                        // Any one of the three kinds of data causes the source event to be moved
                        // onto a clone of its type before anything is copied or changed.
                        if (eventClasses.Count > 0 || competences.Any() || addons.Any())
                        {
                            var clonedEventTypeId = EventDB.Instance.ReplaceEventTypeWithClone(event1.pkId,
                                event1.FkEventTypeId);
                            if (competences.Any())
                            {
                                // Only competences marked requiresCompetence are passed on, as a
                                // comma-joined id list such as "a,b". The same list is added to
                                // the clone and to the need's type.
                                var ids = string.Join(",",
                                    competences.Where(l => l.requiresCompetence)
                                        .Select(l => l.fkCompetenceId));
                                CompetenceManager.AddCompetencesToEventType(clonedEventTypeId, ids);
                                CompetenceManager.AddCompetencesToEventType(event2.FkEventTypeId, ids);
                            }

                            if (addons.Any())
                            {
                                // Addons are copied from the source event's original type onto
                                // both the clone and the need's type.
                                CopyEventAddonToEvent(clonedEventTypeId, ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                    event1.tblEventType.pkId);
                                CopyEventAddonToEvent(event2.FkEventTypeId, ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                    event1.tblEventType.pkId);
                            }


                            if (eventClasses.Count > 0 & copyEventclass)
                            {
                                // Classes are copied from the original type onto the clone. The
                                // class list is then read again after the copy, and these are the
                                // classes moved or split below.
                                CopyEventClassToEvent(clonedEventTypeId, ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                    event1.tblEventType.pkId);
                                var clonedEventClasses = EventDB.Instance.ListEventClassesForEvent(event1);
                                // When the need covers exactly the same work interval, every class
                                // is copied to the need's type. The clone's classes are deleted
                                // only if that copy succeeds, so the classes move as a whole.
                                if (event1Start == event2Start && event1End == event2End)
                                {
                                    if (CopyEventClassToEvent(newEventTypeId, ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                        clonedEventTypeId))
                                    {
                                        foreach (var tblEventClass in clonedEventClasses)
                                        {
                                            EventClassDB.Instance.DeleteEventClass(tblEventClass.pkId);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (var tblEventClass in clonedEventClasses)
                                    {
                                        // The class is anchored on the source event's start date,
                                        // and its end is the start plus its length in minutes from
                                        // DateHelper.
                                        var eventClassStartDateTime =
                                            event1Start.Date.Add(tblEventClass.StartTime);
                                        var eventClassEndDateTime =
                                            eventClassStartDateTime.AddMinutes(
                                                DateHelper.GetTimeInMinutesFromTimeSpan(tblEventClass.StartTime,
                                                    tblEventClass.EndTime));

                                        // A class that would start before the event belongs to the
                                        // next day. For a 22:00–06:00 event, a 01:00–03:00 class
                                        // anchors at 01:00 on the start date, which is earlier
                                        // than 22:00, so it shifts to 01:00–03:00 on the next day.
                                        if (event1Start > eventClassStartDateTime)
                                        {
                                            eventClassStartDateTime = eventClassStartDateTime.AddHours(24);
                                            eventClassEndDateTime = eventClassEndDateTime.AddHours(24);
                                        }

                                        // The class is intersected with three intervals: the need,
                                        // the part of the source before the need starts, and the
                                        // part after the need ends. Example: source 08:00–16:00,
                                        // need 10:00–14:00, class 09:00–12:00. The need part is
                                        // 10:00–12:00, the earlier part is 09:00–10:00, and the
                                        // later part is empty.
                                        var onRequestedInterval = DateHelper.GetOverlappingDateTimes(eventClassStartDateTime,
                                            eventClassEndDateTime, event2Start, event2End);
                                        var onOldInterval = DateHelper.GetOverlappingDateTimes(eventClassStartDateTime,
                                            eventClassEndDateTime,
                                            event1Start, event2Start);
                                        var onRestOfOldInterval = DateHelper.GetOverlappingDateTimes(eventClassStartDateTime,
                                            eventClassEndDateTime, event2End, event1End);

                                        // Only a nonzero overlap with the need moves the class.
                                        // The need's type gets that piece and the clone's class is
                                        // deleted. Classes that do not touch the need stay on the
                                        // clone unchanged.
                                        if (onRequestedInterval != null && (onRequestedInterval[0] != onRequestedInterval[1]))
                                        {
                                            EventClassDB.Instance.CreateEventClass(event2.FkEventTypeId,
                                                int.Parse(tblEventClass.FkEventClassTypeId),
                                                onRequestedInterval[0].TimeOfDay, onRequestedInterval[1].TimeOfDay,
                                                ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                                tblEventClass.factor, tblEventClass.exportDespiteAbsence);

                                            EventClassDB.Instance.DeleteEventClass(tblEventClass.pkId);
                                        }

                                        // The leftover pieces are recreated on the clone only when
                                        // the class was split. Otherwise the clone's class still
                                        // exists and would be duplicated. In the example, the
                                        // clone ends up with 09:00–10:00 and the need with
                                        // 10:00–12:00.
                                        if (onOldInterval != null && (onOldInterval[0] != onOldInterval[1]) &&
                                            onRequestedInterval != null && (onRequestedInterval[0] != onRequestedInterval[1]))
                                        {
                                            EventClassDB.Instance.CreateEventClass(clonedEventTypeId,
                                                int.Parse(tblEventClass.FkEventClassTypeId),
                                                onOldInterval[0].TimeOfDay, onOldInterval[1].TimeOfDay,
                                                ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                                tblEventClass.factor, tblEventClass.exportDespiteAbsence);
                                        }

                                        if (onRestOfOldInterval != null && (onRestOfOldInterval[0] != onRestOfOldInterval[1]) &&
                                            onRequestedInterval != null && (onRequestedInterval[0] != onRequestedInterval[1]))
                                        {
                                            EventClassDB.Instance.CreateEventClass(clonedEventTypeId,
                                                int.Parse(tblEventClass.FkEventClassTypeId),
                                                onRestOfOldInterval[0].TimeOfDay, onRestOfOldInterval[1].TimeOfDay,
                                                ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                                                tblEventClass.factor, tblEventClass.exportDespiteAbsence);
                                        }
                                    }
                                }
                            }
                        }
                        // newNeedId is set only on this success path. Every failure leaves it as
                        // the empty string set at the start.
                        newNeedId = newNewEvent;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateNeedFromEvent", ex);
                return false;
            }
        }



        /// <summary>
        /// Does the same work as CreateNeedFromEvent, but uses the given userId, companyId and
        /// schemaId in place of the current web user context. Addons are not copied. Cloning
        /// happens only when the source has event classes and copyEventclass is true, so
        /// competences are copied only in that case too.
        /// </summary>
        public bool CreateNeedFromEventInApp(string eventId, string startTime, string endTime,
            string currentStaffNeedsDynamicUser, string userId, string companyId, string schemaId, out string newNeedId,
            bool copyEventclass = true, BreakStartAndLength breakStartAndLength = null)
        {
            newNeedId = "";
            try
            {
                // Same "24:mm" to "00:mm" rewrite as in CreateNeedFromEvent. Only the minutes
                // segment is kept.
                if (startTime.Substring(0, 2) == "24")
                {
                    var split = startTime.Split(':');
                    startTime = "00:" + split[1];
                }
                if (endTime.Substring(0, 2) == "24")
                {
                    var split = endTime.Split(':');
                    endTime = "00:" + split[1];
                }


                var eventAndEventType = EventAndEventTypeInApp(eventId, startTime, endTime, userId, schemaId,
                    breakStartAndLength);

                tblEvent newEvent = eventAndEventType.Item1;
                tblEventType newEventType = eventAndEventType.Item2;
                string newSchemaId = eventAndEventType.Item3;

                string newEventTypeId = "";
                string newNewEvent = "";

                // The type is saved for the given user and company before the event, which is
                // attached to it by id.
                if (CreateEventTypeInApp(newEventType, userId, companyId, ref newEventTypeId))
                {
                    newEventType.pkId = newEventTypeId;
                    if (CreateEventFromAbsence(newEvent, ref newNewEvent, newEventTypeId, newSchemaId, userId,
                        currentStaffNeedsDynamicUser))
                    {
                        var event1 = Instance.RetriveEventWithEventType(eventId);
                        var event1Start = event1.WorkStartDateTime;
                        var event1End = event1.WorkEndDateTime;
                        var event2 = Instance.RetriveEventWithEventType(newNewEvent);
                        var event2Start = event2.WorkStartDateTime;
                        var event2End = event2.WorkEndDateTime;

                        //Check if to copy eventClasses
                        var eventClasses = EventDB.Instance.ListEventClassesForEvent(event1);
                        var competences = CompetenceManager.ListEventTypeCompetences(event1.FkEventTypeId);

                        // Unlike the web version, competences or addons alone do not trigger
                        // cloning here.
                        if (eventClasses.Count > 0 & copyEventclass)
                        {
                            var clonedEventTypeId = EventDB.Instance.ReplaceEventTypeWithClone(event1.pkId,
                                event1.FkEventTypeId);
                            if (competences.Any())
                            {
                                var ids = string.Join(",",
                                    competences.Where(l => l.requiresCompetence)
                                        .Select(l => l.fkCompetenceId));
                                CompetenceManager.AddCompetencesToEventTypeInApp(clonedEventTypeId, ids,userId);
                                CompetenceManager.AddCompetencesToEventTypeInApp(event2.FkEventTypeId, ids,userId);
                            }

                            //Copy eventclasses to the original
                            CopyEventClassToEvent(clonedEventTypeId, userId,
                                event1.tblEventType.pkId);
                            var clonedEventClasses = EventDB.Instance.ListEventClassesForEvent(event1);
                            // An identical work interval moves all classes to the need's type. A
                            // different interval splits them, exactly as traced in
                            // CreateNeedFromEvent.
                            if (event1Start == event2Start && event1End == event2End)
                            {
                                if (CopyEventClassToEvent(newEventTypeId, userId,
                                    clonedEventTypeId))
                                {
                                    foreach (var tblEventClass in clonedEventClasses)
                                    {
                                        EventClassDB.Instance.DeleteEventClass(tblEventClass.pkId);
                                    }
                                }
                            }
                            else
                            {
                                foreach (var tblEventClass in clonedEventClasses)
                                {
                                    var eventClassStartDateTime =
                                        event1Start.Date.Add(tblEventClass.StartTime);
                                    var eventClassEndDateTime =
                                        eventClassStartDateTime.AddMinutes(
                                            DateHelper.GetTimeInMinutesFromTimeSpan(tblEventClass.StartTime,
                                                tblEventClass.EndTime));

                                    // Classes that start before the event on the anchor date are
                                    // treated as falling on the next day.
                                    if (event1Start > eventClassStartDateTime)
                                    {
                                        eventClassStartDateTime = eventClassStartDateTime.AddHours(24);
                                        eventClassEndDateTime = eventClassEndDateTime.AddHours(24);
                                    }

                                    var onRequestedInterval = DateHelper.GetOverlappingDateTimes(eventClassStartDateTime,
                                        eventClassEndDateTime, event2Start, event2End);
                                    var onOldInterval = DateHelper.GetOverlappingDateTimes(eventClassStartDateTime,
                                        eventClassEndDateTime,
                                        event1Start, event2Start);
                                    var onRestOfOldInterval = DateHelper.GetOverlappingDateTimes(eventClassStartDateTime,
                                        eventClassEndDateTime, event2End, event1End);

                                    // The need's type gets the overlapping piece and the clone's
                                    // class is deleted. The non-overlapping pieces are recreated
                                    // on the clone in the two checks below.
                                    if (onRequestedInterval != null && (onRequestedInterval[0] != onRequestedInterval[1]))
                                    {
                                        EventClassDB.Instance.CreateEventClass(event2.FkEventTypeId,
                                            int.Parse(tblEventClass.FkEventClassTypeId),
                                            onRequestedInterval[0].TimeOfDay, onRequestedInterval[1].TimeOfDay, userId,
                                            tblEventClass.factor, tblEventClass.exportDespiteAbsence);

                                        EventClassDB.Instance.DeleteEventClass(tblEventClass.pkId);
                                    }

                                    if (onOldInterval != null && (onOldInterval[0] != onOldInterval[1]) &&
                                        onRequestedInterval != null && (onRequestedInterval[0] != onRequestedInterval[1]))
                                    {
                                        EventClassDB.Instance.CreateEventClass(clonedEventTypeId,
                                            int.Parse(tblEventClass.FkEventClassTypeId),
                                            onOldInterval[0].TimeOfDay, onOldInterval[1].TimeOfDay, userId,
                                            tblEventClass.factor, tblEventClass.exportDespiteAbsence);
                                    }

                                    if (onRestOfOldInterval != null && (onRestOfOldInterval[0] != onRestOfOldInterval[1]) &&
                                        onRequestedInterval != null && (onRequestedInterval[0] != onRequestedInterval[1]))
                                    {
                                        EventClassDB.Instance.CreateEventClass(clonedEventTypeId,
                                            int.Parse(tblEventClass.FkEventClassTypeId),
                                            onRestOfOldInterval[0].TimeOfDay, onRestOfOldInterval[1].TimeOfDay, userId,
                                            tblEventClass.factor, tblEventClass.exportDespiteAbsence);
                                    }
                                }
                            }
                        }
                        newNeedId = newNewEvent;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // The error is logged against a WebUser built from the given company and user ids,
                // under the name "CreateNeedFromEvent".
                DBErrorLog.Log(new WebUser() {CompanyId = companyId, pkId = userId}, GetType().FullName,
                    "CreateNeedFromEvent", ex);
                return false;
            }
        }

        /// <summary>
        /// Builds, without saving, a new event and a custom, inactive event type for
        /// startTime–endTime on the source event's date. It works out the break, whether the window
        /// crosses midnight, the working minutes and the event date. Returns both objects together
        /// with the source event's schema id.
        /// </summary>
        public static Tuple<tblEvent, tblEventType, string> EventAndEventType(string eventId, string startTime, string endTime, BreakStartAndLength breakStartAndLength=null)
        {
            var currentEvent = Instance.RetriveEventWithEventType(eventId);
            var oldEvetType = currentEvent.tblEventType;
            var date = currentEvent.dateStart;
            bool acrossMidnight = false;

            var timeStart = TimeSpan.Parse(startTime);
            var timeEnd = TimeSpan.Parse(endTime);

            var timeStartDateTime = date.Date + timeStart;
            var timeEndDateTime = date.Date + timeEnd;
            // When the source type wraps midnight and the new start is not after the new end, the
            // end moves to the next day. Example: type 22:00–06:00 with new times 01:00–05:00
            // gives acrossMidnight = true and an end of 05:00 on the following day.
            if (oldEvetType.TimeStart >= oldEvetType.TimeEnd && timeStart <= timeEnd)
            {

                timeEndDateTime = timeEndDateTime.AddDays(1);
                acrossMidnight = true;
            }


            TimeSpan? breakStartTime = null;
            int breakInMinutes = 0;

            // A break passed in by the caller is used only when its length is greater than zero.
            if (breakStartAndLength != null && breakStartAndLength.LengthInMinutes>0)
            {
                breakStartTime = breakStartAndLength.StartTime;
                breakInMinutes = breakStartAndLength.LengthInMinutes;
            }


            // A break defined on the source type, with both start and length set, overrides the
            // caller's break.
            if (oldEvetType.BreakStartTime != null)
            {
                if (oldEvetType.BreakInMinutes != null)
                {
                    breakStartTime = oldEvetType.BreakStartTime;
                    breakInMinutes = (int) oldEvetType.BreakInMinutes;
                }
            }

            if (breakStartTime != null)
            {
                var breakEnd = breakStartTime.Value.Add(TimeSpan.FromMinutes(breakInMinutes));
                var breakStartDateTime = date.Date + breakStartTime.Value;
                var breakEndDateTime = date.Date + breakEnd;

                


                // Minutes where the work window overlaps the break are rounded half away from zero
                // to an int. The break is placed on the source date.
                var overlapp = decimal.ToInt32(Math.Round(DateHelper.GetOverlapingMinutes(new[] { timeStartDateTime, timeEndDateTime }, new[] { breakStartDateTime, breakEndDateTime }), MidpointRounding.AwayFromZero));

                // BreakTimeInMinutes receives the end time, midnight flag, times, break start and
                // date by ref, so it can change any of them. Its return value becomes the break
                // length used below.
                breakInMinutes = BreakTimeInMinutes(overlapp, breakStartDateTime, timeStartDateTime, breakEndDateTime, breakEnd, ref timeEndDateTime, ref acrossMidnight, ref timeStart, ref timeEnd, ref breakStartTime, ref date);
            }
            else
            {
                // With no break, an overnight window whose end is not in hour 0 moves the event
                // date to the next day. An end of 00:xx keeps the original date.
                if (timeEndDateTime.Hour != 0 && acrossMidnight)
                {
                    date = date.AddDays(1);
                }
            }

            // A start at or after the end outside the midnight case rolls the end to the next day.
            // For example, 23:00–02:00 ends at 02:00 on the next day.
            if (timeStartDateTime >= timeEndDateTime && !acrossMidnight)
            {
                timeEndDateTime = timeEndDateTime.AddDays(1);
            }

            var timeStartCorrectDate = date.Date + timeStart;
            // TimeUnit is the working minutes minus the break. For 08:00–16:00 with a 30-minute
            // break: 480 − 30 = 450. For 23:00–02:00 with no break: 02:00 on the next day minus
            // 23:00 on the start date gives 180.
            var timeUnit = Convert.ToInt32((timeEndDateTime.Date+timeEnd - timeStartCorrectDate).TotalMinutes)-breakInMinutes;

            // dateStart and dateEnd are both set to the computed date. The times themselves are
            // stored on the new event type.
            var newEvent = new tblEvent
                {

                    FkUserCreatedById = ((tblUsers) Util.RetriveCurrentWebUser()).pkId,
                    Subject = currentEvent.Subject,
                    Body = currentEvent.Body,
                    dateStart = date,
                    dateEnd = date,
                    orderBy = currentEvent.orderBy,
                    Count = currentEvent.Count,
                    CreateDate = DateTime.Now,
                    ModifyDate = DateTime.Now
                };

            var newEventType = new tblEventType
                {
                    FkCompanyId = oldEvetType.pkId,
                    Alias = oldEvetType.Alias,
                    Name = oldEvetType.Name,
                    TimeUnit = timeUnit,
                    TimeStart = timeStart,
                    TimeEnd = timeEnd,
                    BreakStartTime = breakStartTime,
                    BreakInMinutes = breakInMinutes,
                    Color = oldEvetType.Color,
                    BgImage = oldEvetType.BgImage,
                    IsCustom = true,
                    isActive = false,
                    CreateDate = DateTime.Now,
                    ModifyDate = DateTime.Now,
                    userCount = oldEvetType.userCount,
                    FkSchemaId = oldEvetType.FkSchemaId
                };
            // The classification and customer are attached by key only when the source type has
            // them.
            if(oldEvetType.tblEventTypeClassification!=null){
            newEventType.tblEventTypeClassificationReference.EntityKey = new EntityKey("IxnerixEntities.tblEventTypeClassification", "pkId", oldEvetType.tblEventTypeClassification.pkId);
            }
            if(oldEvetType.tblCustomer!=null){
            newEventType.tblCustomerReference.EntityKey = new EntityKey("IxnerixEntities.tblCustomer", "pkId", oldEvetType.tblCustomer.pkId);
            }

            // Item3 is the source event's schema id, which callers use to place the new event.
            return new Tuple<tblEvent, tblEventType, string>(newEvent,newEventType,currentEvent.FkSchemaId);
        }
    }
}
