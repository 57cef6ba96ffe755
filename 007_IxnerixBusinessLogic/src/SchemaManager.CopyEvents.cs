/*
 * Copies and repeats scheduled events for users within a schema. It can copy one user's events
 * onto another user, roll a copied period out over a date range under a new schema repeater
 * record, repeat a single event from manual input, or turn users' events into staff-need events.
 * Copied events are built in memory as new entities that point at existing rows through entity
 * keys. They then pass through filters: double-booking against the target user's stored events,
 * overstaffing, competence, and the schema's daily hour limit. Rejected events are appended to the
 * caller's ref lists. The survivors are saved through EventDB.Instance.CreateEventFromCheckedList,
 * and the event cache is cleared right before each save.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Security.Claims;

using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System.Globalization;
using System.Web.UI.WebControls;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {

        /// <summary>
        /// For each class, builds its window on orgStart's date. It moves the window forward a day
        /// when it misses the original span and starts before it, then stores only the part that
        /// overlaps the event's work window. Example: original span Mon 22:00 to Tue 06:00 and a
        /// 02:00 to 04:00 class. The class first lands on Mon 02:00 to 04:00, which misses the span
        /// and starts before 22:00. It is shifted to Tue 02:00 to 04:00, which overlaps the event.
        /// </summary>
        public void UpdateEventClassOnEventForApp(IEnumerable<DataAccessLayer.tblEventClass> orgEventClassList, DataAccessLayer.tblEvent Event, DateTime orgStart, DateTime orgEnd, string userId)
        {
            

            foreach (var item in orgEventClassList)
            {
                

                DateTime classStart = orgStart.Date.Add(item.StartTime);
                // The end is the start plus the helper's minute count for the pair of times, not
                // EndTime taken directly.
                DateTime classEnd = classStart.AddMinutes(DateHelper.GetTimeInMinutesFromTimeSpan(item.StartTime, item.EndTime));

                TimeSpan classDuration = classEnd - classStart;
                // A null overlap means the class lies outside the original span. A window lasting
                // one full day or more (Days equal to 1) is never shifted.
                if (DateHelper.GetOverlappingDateTimes(classStart, classEnd, orgStart, orgEnd) == null && orgStart > classStart && classDuration.Days != 1)
                {
                    classStart = classStart.AddHours(24);
                    classEnd = classEnd.AddHours(24);
                }

                DateTime[] finalEventClassOverlap = DateHelper.GetOverlappingDateTimes(classStart, classEnd, Event.WorkStartDateTime, Event.WorkEndDateTime);

                // A zero-length overlap, where the windows only touch, creates no class.
                if (finalEventClassOverlap != null && finalEventClassOverlap[0] != finalEventClassOverlap[1])
                {
                    // Only the times of day of the overlap are stored; the dates are dropped.
                    // int.Parse throws if the class type id is not numeric.
                    DataAccessLayer.EventClassDB.Instance.CreateEventClass(Event.FkEventTypeId, int.Parse(item.FkEventClassTypeId), finalEventClassOverlap[0].TimeOfDay, finalEventClassOverlap[1].TimeOfDay, userId, item.factor, item.exportDespiteAbsence);
                }

            }

        }
        /// <summary>
        /// Copies the event class to event.
        /// </summary>
        /// <param name="toEventType">To event type.</param>
        /// <param name="createdBy">Created by.</param>
        /// <param name="fromEventType">From event type.</param>
        /// <returns></returns>
        public bool CopyEventClassToEvent(string toEventType, string createdBy, string fromEventType)
        {
            // Pass-through to the data layer; no checks are added here.
            return DataAccessLayer.EventDB.Instance.CopyEventClassToEvent(toEventType, createdBy, fromEventType);
        }


        /// <summary>
        /// Creates the event addon.
        /// </summary>
        /// <param name="fkEventTypeId">The fk event type id.</param>
        /// <param name="fkEventAddonTypeId">The fk event addon type id.</param>
        /// <param name="value">The value.</param>
        /// <param name="userId">The user id.</param>
        /// <returns></returns>
        public bool CreateEventAddon(string fkEventTypeId, int fkEventAddonTypeId, decimal value, string userId)
        {
            return EventDB.Instance.CreateEventAddon(fkEventTypeId, fkEventAddonTypeId, value, userId);

        }


        /// <summary>
        /// Copies the event addon to event.
        /// </summary>
        /// <param name="toEventType">To event type.</param>
        /// <param name="createdBy">Created by.</param>
        /// <param name="fromEventType">From event type.</param>
        /// <returns></returns>
        public bool CopyEventAddonToEvent(string toEventType, string createdBy, string fromEventType)
        {
            return DataAccessLayer.EventDB.Instance.CopyEventAddonToEvent(toEventType, createdBy, fromEventType);
        }


        /// <summary>
        /// Lists the event type addons.
        /// </summary>
        /// <param name="eventTypeId">The event type id.</param>
        /// <returns></returns>
        public List<DataAccessLayer.tblEventAddon> ListEventTypeAddons(string eventTypeId)
        {
            return DataAccessLayer.EventDB.Instance.ListEventTypeAddons(eventTypeId);
        }


        /// <summary>
        /// Generates the schema repeater for repeating events for user list.
        /// </summary>
        /// <param name="schemaId">The schema id.</param>
        /// <param name="dateStart">The date start.</param>
        /// <param name="dateEnd">The date end.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="currentUser">The current user.</param>
        /// <param name="copyEventStart">The copy event start.</param>
        /// <param name="copyEventEnd">The copy event end.</param>
        /// <param name="doubleBookCheck">if set to <c>true</c> [double book check].</param>
        /// <returns></returns>
        public tblSchemaRepeater GenerateSchemaRepeaterForRepeatingEventsForUserList(string schemaId, DateTime dateStart, DateTime dateEnd, string userId, DataAccessLayer.tblUsers currentUser, DateTime copyEventStart, DateTime copyEventEnd, ref bool doubleBookCheck)
        {


            // The repeater name falls back to the raw user id when there is no user or the full
            // name is empty.
            string groupUserName = userId;
            if (currentUser != null && !String.IsNullOrEmpty(currentUser.FullName))
            {
                groupUserName = currentUser.FullName;
            }

            DataAccessLayer.tblSchemaRepeater repeater = new DataAccessLayer.tblSchemaRepeater();

            repeater.tblSchema = new DataAccessLayer.tblSchema() { pkId = schemaId };
            // Both texts use ToShortDateString, so the date format follows the current culture.
            repeater.Alias = "Utrullad: " + dateStart.ToShortDateString() + " till " + dateEnd.ToShortDateString();
            repeater.Name = groupUserName + "_" + copyEventStart.ToShortDateString() + "-" + copyEventEnd.ToShortDateString();
            repeater.StartDate = dateStart;
            repeater.EndDate = dateEnd;
            if (currentUser != null)
            {
                // A user with UserLevel below 100 gets repeating type 4 and clears the caller's
                // double-book flag. This method never sets the flag back to true. In the caller's
                // per-user loop, one such user therefore turns the check off for every user
                // handled after it.
                if (currentUser.UserLevel < 100)
                {
                    repeater.tblSchemaRepeatingType = new DataAccessLayer.tblSchemaRepeatingType() { pkId = 4 };
                    doubleBookCheck = false;
                }
                else
                {
                    repeater.tblSchemaRepeatingType = new DataAccessLayer.tblSchemaRepeatingType() { pkId = 6 };
                }
            }
            else
            {
                // A missing user is treated like a user at level 100 or above, except that the
                // flag is left unchanged.
                repeater.tblSchemaRepeatingType = new DataAccessLayer.tblSchemaRepeatingType() { pkId = 6 };
            }

            return repeater;
        }


        /// <summary>
        /// Copies the events from user and period to new user.
        /// </summary>
        /// <param name="copyEventStart">The copy event start.</param>
        /// <param name="copyEventEnd">The copy event end.</param>
        /// <param name="copyFromUserId">The copy from user id.</param>
        /// <param name="copyToUserId">The copy to user id.</param>
        /// <param name="creatorUserId">The user id.</param>
        /// <param name="companyId">The company id.</param>
        /// <param name="schemaId">The schema id.</param>
        /// <param name="doubleBookedEvents">The double booked events.</param>
        /// <param name="overstaffedEvents">The overstaffed events.</param>
        /// <param name="competenceEvents">The competence events.</param>
        /// <returns></returns>
        public bool CopyEventsFromUserAndPeriodToNewUser(DateTime copyEventStart, DateTime copyEventEnd, string copyFromUserId, string copyToUserId, string creatorUserId, string companyId, string schemaId, ref List<DataAccessLayer.tblEvent> doubleBookedEvents, ref List<DataAccessLayer.tblEvent> overstaffedEvents, ref List<DataAccessLayer.tblEvent> competenceEvents)
        {
            

            // The query range is widened by one day on each side. The generator below ignores
            // copyEventStart and copyEventEnd, so events from those edge days are copied too, on
            // their original dates.
            var copyEventsList = GetEventFromDateIdAndUserId(copyEventStart.AddDays(-1), copyEventEnd.AddDays(1), copyFromUserId).Where(e => e.FkSchemaId == schemaId).ToList();

            // This schema flag decides whether the overstaffing filter runs.
            var isOverstaffAllowed = GetSchema(schemaId).OverbemannaSchema;
            // With nothing to copy, the method reports success without writing anything.
            if (copyEventsList.Count > 0)
            {
                var generatedEvents = GenerateEventsForUserFromEventList(copyEventsList, copyEventStart, copyEventEnd, copyToUserId, creatorUserId);

                if (generatedEvents != null && generatedEvents.Any())
                {
                    // The target user's availability, holiday and not-available requests are left
                    // out, so they never count as double bookings.
                    var eventsListFromDb = GetEventFromDateIdAndUserId(copyEventStart.AddDays(-1), copyEventEnd.AddDays(1), copyToUserId).Where(e => e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_AVALIABLE && e.tblEventType.FkEventTypeClassificationId !=(int)Constants.EventTypeClassification.USER_REQUEST_HOLIDAY && e.tblEventType.FkEventTypeClassificationId!=(int)Constants.EventTypeClassification.USER_REQUEST_NOT_AVALIABLE ).ToList();

                    // Returns the generated events minus the double-booked ones, which are
                    // appended to the caller's list. All three ref lists must be non-null, because
                    // the code calls Add on them.
                    var checkListFromDB = DoubleBookCheckListOfEventsAgainstEventList(generatedEvents, eventsListFromDb, ref doubleBookedEvents);


                    if (!isOverstaffAllowed)
                    {
                        OverstaffedCheckListOfEventsAgainstEventList(generatedEvents, copyToUserId, ref overstaffedEvents);

                        // This walks the whole ref list, including entries the caller put there
                        // earlier. Removing an event that is not in checkListFromDB does nothing.
                        foreach (var item in overstaffedEvents)
                        {
                            checkListFromDB.Remove(item);
                        }
                    }

                    var UserMan = new UserManger();
                    var toUser = UserMan.RetriveUser(copyToUserId, true);

                    string competenceString = "";
                    // Every generated event is tested, including ones already dropped for double
                    // booking. So an event can appear in competenceEvents and in another rejection
                    // list at the same time.
                    foreach (var singleEvent in generatedEvents)
                    {
                        if (!CompetenceManager.UserHasEventCompetence(singleEvent, toUser, null, ref competenceString))
                        {
                            checkListFromDB.Remove(singleEvent);
                            competenceEvents.Add(singleEvent);
                        }
                        
                    }

                    // The cache is cleared before the write so later reads reload events from the
                    // database.
                    DeleteCacheEvent("");
                    // Success means the data layer returned a non-null result; an empty checked
                    // list still goes to the data layer.
                    return EventDB.Instance.CreateEventFromCheckedList(checkListFromDB) != null;
                }




            }
            return true;
        }

        /// <summary>
        /// Copies the events from user and period to staff needs on schema.
        /// </summary>
        /// <param name="copyEventStart">The copy event start.</param>
        /// <param name="copyEventEnd">The copy event end.</param>
        /// <param name="copyFromUserIds">The copy from user ids.</param>
        /// <param name="copyToNeeds">The copy to needs.</param>
        /// <param name="startDynamicNeedsAddDate">The start dynamic needs.</param>
        /// <param name="copyToSchemaPkId">The copy to schema pk id.</param>
        /// <returns></returns>
        public bool CopyEventsFromUserAndPeriodToStaffNeedsOnSchema(DateTime copyEventStart, DateTime copyEventEnd, string[] copyFromUserIds, string copyToNeeds, DateTime startDynamicNeedsAddDate, string copyToSchemaPkId)
        {

            try
            {
                // The cache is cleared both before and after the copy loop.
                DeleteCacheEvent("");

                /* generate dynamic needs value for our day with daydifference*/
                var dynDifference = startDynamicNeedsAddDate - copyEventStart;

                foreach (string copyFromUserId in copyFromUserIds)
                {

                    // Unlike the other copy paths, this query is not filtered by schema, so a
                    // user's events from every schema in the widened range are passed on.
                    var copyEventsList = GetEventFromDateIdAndUserId(copyEventStart.AddDays(-1), copyEventEnd.AddDays(1), copyFromUserId);


                    EventDB.Instance.CreateSaffNeedEventsFromList(copyEventsList, copyToNeeds, copyToSchemaPkId, dynDifference);
                }
                DeleteCacheEvent("");

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged together with all arguments, and the method returns
                // false.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, new object[] { copyEventStart, copyEventEnd, copyFromUserIds, copyToNeeds, startDynamicNeedsAddDate, copyToSchemaPkId });

                return false;
            }
            


            
        }


        /// <summary>
        /// For each user with events in the schema, creates a repeater record and then creates that
        /// user's repeated events under the new repeater id. The tuple holds the overall success
        /// flag and every created event. A user whose repeater cannot be created is skipped and
        /// does not change the success flag.
        /// </summary>
        public Tuple<bool, List<DataAccessLayer.tblEvent>> CreateRepeatingEventsForUserListAndDates(DateTime copyEventStart, DateTime copyEventEnd, DateTime dateStart, DateTime dateEnd, string[] userIds, string creatorUserId, string companyId, string schemaId, ref List<DataAccessLayer.tblEvent> DoubleBookedEvents, ref List<DataAccessLayer.tblEvent> overstaffedEvents, ref List<DataAccessLayer.tblEvent> schemaHourLimitedEvents)
        {

            // Loads the schema's events once for the widened copy period and keeps only the listed
            // users. Each user's events are then picked from this list.
            var eventsToCopy = GetEventFromDateIdAndSchema(copyEventStart.AddDays(-1), copyEventEnd.AddDays(1), schemaId).Where(e => userIds.Contains(e.FkUserId)).ToList();

            var isOverstaffAllowed = GetSchema(schemaId).OverbemannaSchema;
            var resultList = new List<DataAccessLayer.tblEvent>();
            var success = true;
            // This one flag is shared by all users in the loop, and the repeater builder can only
            // clear it.
            var doubleBookCheck = true;
            if (eventsToCopy != null && eventsToCopy.Count() > 0)
            {
                foreach (var userId in userIds)
                {
                    var userEventsToCopy = eventsToCopy.Where(e => e.FkUserId == userId).ToList();

                    if (userEventsToCopy != null && userEventsToCopy.Count() > 0)
                    {
                        // The user entity comes from the first copied event and may be null; the
                        // repeater builder handles a null user.
                        var user = userEventsToCopy.FirstOrDefault().tblUsers;
                        var repeater = GenerateSchemaRepeaterForRepeatingEventsForUserList(schemaId, dateStart, dateEnd, userId, user, copyEventStart, copyEventEnd, ref doubleBookCheck);

                        string repeaterId = "";
                        // CreateSchemaRepeater fills repeaterId, which every generated event of
                        // this user then carries.
                        if (CreateSchemaRepeater(repeater, ref repeaterId))
                        {
                            // The created events of every user are collected in resultList.
                            var userResult = CreateRepeatingEventsFromEventListByUserIdAndDates(userEventsToCopy, userId, copyEventStart, copyEventEnd, dateStart, dateEnd, repeaterId, creatorUserId, doubleBookCheck, ref DoubleBookedEvents, isOverstaffAllowed, ref overstaffedEvents, ref schemaHourLimitedEvents);
                            // A null result comes either from a user for whom no events were
                            // generated or from a failed save. Either case marks the whole call as
                            // failed.
                            if (userResult != null)
                                resultList.AddRange(userResult);
                            else
                                success = false;
                            // The rollout is logged once the repeater is created, whether or not
                            // the event save succeeded.
                            LogRepeatingEvents(userId, userEventsToCopy.Count, dateStart, dateEnd, repeaterId);
                        }

                    }


                }
            }
            // The result is true when every processed user's create succeeded, or when no user
            // had any events to copy.
            return new Tuple<bool, List<DataAccessLayer.tblEvent>>(success, resultList);


        }

        /// <summary>
        /// Generates the repeated events and then filters them in order: overstaffing if the schema
        /// does not allow it, double booking if enabled, then the schema's daily hour limit. The
        /// rest is saved. Returns the saved events, or null when nothing was generated.
        /// </summary>
        public List<DataAccessLayer.tblEvent> CreateRepeatingEventsFromEventListByUserIdAndDates(List<DataAccessLayer.tblEvent> eventsToCopy, string userId, DateTime copyEventStart, DateTime copyEventEnd, DateTime dateStart, DateTime dateEnd, string repeaterId, string creatorUserId, bool doubleBookCheck, ref List<DataAccessLayer.tblEvent> doubleBookedEvents, bool canBeOverStaffed, ref List<DataAccessLayer.tblEvent> overstaffedEvents, ref List<DataAccessLayer.tblEvent> schemaHourLimitedEvents)
        {


            var generatedEvents = GenerateEventsForUserFromEventListForRepeater(eventsToCopy, copyEventStart, copyEventEnd, dateStart, dateEnd, repeaterId, userId, creatorUserId);


            if (generatedEvents != null && generatedEvents.Count() > 0)
            {
                List<DataAccessLayer.tblEvent> checkListFromDB = null;
                // The schema is taken from the first source event, so all events in eventsToCopy
                // are treated as belonging to that schema.
                var schema = GetSchema(eventsToCopy.First().FkSchemaId);

                if (!canBeOverStaffed)
                {
                    // Overstaffed events are only recorded here; they are removed from the list
                    // after the double-book step below.
                    OverstaffedCheckListOfEventsAgainstEventList(generatedEvents, userId, ref overstaffedEvents);
                }


                if (doubleBookCheck)
                {
                    // The target user's stored events are read for the whole rollout range plus
                    // one day on each side, with user requests excluded.
                    var eventsListFromDb = GetEventFromDateIdAndUserId(dateStart.AddDays(-1), dateEnd.AddDays(1), userId).Where(e => e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_AVALIABLE && e.tblEventType.FkEventTypeClassificationId !=(int)Constants.EventTypeClassification.USER_REQUEST_HOLIDAY && e.tblEventType.FkEventTypeClassificationId !=(int)Constants.EventTypeClassification.USER_REQUEST_NOT_AVALIABLE ).ToList();
                    checkListFromDB = DoubleBookCheckListOfEventsAgainstEventList(generatedEvents, eventsListFromDb, ref doubleBookedEvents);
                }
                else
                {
                    // Without the check, checkListFromDB is the same list instance as
                    // generatedEvents, so the removals below change that list too.
                    checkListFromDB = generatedEvents;
                }


                // The ref list can hold events from earlier users; removing those here does
                // nothing.
                if (overstaffedEvents != null && overstaffedEvents.Any())
                    foreach (var item in overstaffedEvents)
                    {
                        checkListFromDB.Remove(item);

                    }


                // A MaxHoursDay of zero or below turns the hour-limit check off.
                if (schema.MaxHoursDay > 0)
                {

                    List<DataAccessLayer.tblEvent> notAllowedEvents = new List<DataAccessLayer.tblEvent>();
                    foreach (var event_generated in checkListFromDB)
                    {
                        // A missing event type or break counts as a break of zero minutes.
                        int brakeDuration = 0;
                        if (event_generated.tblEventType?.BreakInMinutes != null)
                        {
                            brakeDuration = event_generated.tblEventType.BreakInMinutes.Value;
                        }
                        // The dates are passed as invariant-culture strings so their format does
                        // not depend on the server culture. The event's own schema and company ids
                        // are used, not the schema loaded above.
                        if (!AllowShemaHours(event_generated.dateStart.ToString(CultureInfo.InvariantCulture), event_generated.WorkEndDateTime.ToString(CultureInfo.InvariantCulture), event_generated.WorkStartDateTime.ToString(CultureInfo.InvariantCulture), event_generated.FkUserId, brakeDuration, event_generated, false, event_generated.FkSchemaId, event_generated.FKCompanyId))
                        {
                            notAllowedEvents.Add(event_generated);
                        }
                    }

                    // This adds to the caller's list, so results from earlier users are kept.
                    if (schemaHourLimitedEvents == null)
                        schemaHourLimitedEvents = notAllowedEvents;
                    else
                        schemaHourLimitedEvents.AddRange(notAllowedEvents);
                    // Events are removed by reference, so only the instances collected just above
                    // are taken out.
                    checkListFromDB.RemoveAll(e => notAllowedEvents.Contains(e));


                }

                DeleteCacheEvent("");
                // Returns whatever the data layer returns for the checked list, which becomes the
                // caller's per-user result.
                return EventDB.Instance.CreateEventFromCheckedList(checkListFromDB);





            }
            return null;

        }

        /// <summary>
        /// Copies each event onto the new user on its original date. copyEventStart and
        /// copyEventEnd are not used. GenerateEventWithNewUser never returns null here, so there is
        /// one output per input.
        /// </summary>
        public List<DataAccessLayer.tblEvent> GenerateEventsForUserFromEventList(List<DataAccessLayer.tblEvent> userEvents, DateTime copyEventStart, DateTime copyEventEnd, string newUserId, string creatorUserId)
        {

            var genEventList = new List<DataAccessLayer.tblEvent>();
            foreach (var item in userEvents)
            {

                var genEvent = GenerateEventWithNewUser(item, newUserId, creatorUserId);
                if (genEvent != null)
                    genEventList.Add(genEvent);
            }
            return genEventList;

        }

        /// <summary>
        /// Repeats the source events across dateStart to dateEnd. The source events move forward in
        /// steps of a fixed number of days, and each step's copies carry the repeater id.
        /// </summary>
        public List<DataAccessLayer.tblEvent> GenerateEventsForUserFromEventListForRepeater(List<DataAccessLayer.tblEvent> userEvents, DateTime copyEventStart, DateTime copyEventEnd, DateTime dateStart, DateTime dateEnd, string repeaterId, string userId, string creatorUserId, int weeksInbetween = 0)
        {

            var genEventList = new List<DataAccessLayer.tblEvent>();

            // The step starts as the number of days from copyEventStart to dateStart. Example:
            // copying Mon 1st to Sun 7th with the rollout from Mon 8th gives 7.
            int copyEventRangeInDays = (int)(dateStart.Date - copyEventStart.Date).TotalDays;
            // This counts the days left uncovered between the end of the copied period and
            // dateStart. For a rollout that starts the next day, the result is 0.
            int reduceEventEndDays = (int)(dateStart.Date - copyEventEnd.Date).TotalDays - 1;

            // A gap of a week or more is removed from the step so the pattern keeps the length of
            // the copied period. Example: copying the 1st to 7th with the rollout from the 22nd
            // gives a start of 21 and a gap of 14, so the step is 7. Copying the 1st to 14th from
            // the 15th keeps a step of 14.
            if (reduceEventEndDays >= 7)
            {
                copyEventRangeInDays = copyEventRangeInDays - reduceEventEndDays;
            }

            var generateFromDateStart = dateStart;

            // A stride of zero or below would never advance currentDate, so nothing is generated.
            if (copyEventRangeInDays <= 0)
                return genEventList;
            // currentDate keeps dateStart's time of day. The loop ends after the last step that
            // starts on or before dateEnd.
            for (DateTime currentDate = generateFromDateStart; currentDate <= dateEnd; currentDate = currentDate.AddDays(copyEventRangeInDays))
            {

                // The shift is measured from copyEventStart, so the first pass moves events by the
                // full start offset. Example: 7 days on the first pass and 14 on the next.
                int daysToDelayEvent = (int)((currentDate.Date - copyEventStart.Date).TotalDays);

                foreach (var item in userEvents)
                {
                    // Copies that would land after dateEnd come back null.
                    var genEvent = GenerateEventWithMovedDayAndEventRepeater(item, daysToDelayEvent, dateEnd, repeaterId, creatorUserId);
                    // This drops copies that land before the rollout starts. Example: a source
                    // event on the extra day before copyEventStart, shifted by 7, would land on
                    // the 7th, before the 8th.
                    if (genEvent != null && genEvent.dateStart >= dateStart.Date)
                        genEventList.Add(genEvent);
                }
            }

            return genEventList;
        }

        /// <summary>
        /// Builds a new, unsaved event with a new GUID on the source event's date for the new user.
        /// Its type stub carries only the id, times, alias and name, not the break or time unit.
        /// </summary>
        public DataAccessLayer.tblEvent GenerateEventWithNewUser(DataAccessLayer.tblEvent eventToCopy, string newUserId, string creatorUserId)
        {
            var eventType = eventToCopy.tblEventType;

            DateTime dateTime = eventToCopy.dateStart;
            DataAccessLayer.tblEvent newEvent = DataAccessLayer.tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), dateTime, dateTime, 0, DateTime.Now, DateTime.Now, 1, false);

            newEvent.tblEventType = new DataAccessLayer.tblEventType() { pkId = eventToCopy.FkEventTypeId, TimeStart = eventType.TimeStart, TimeEnd = eventType.TimeEnd, Alias = eventType.Alias, Name = eventType.Name };
            newEvent.tblUsers = new DataAccessLayer.tblUsers() { pkId = newUserId };
            // Setting the EntityKey on each reference ties the new event to existing rows by key
            // without loading them.
            newEvent.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", eventToCopy.FkEventTypeId);
            newEvent.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", eventToCopy.FkSchemaId);
            newEvent.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", creatorUserId);
            newEvent.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newUserId);
            // The original start date is set to the copy's own date, not the source event's.
            newEvent.originalDateStart = dateTime;




            return newEvent;
        }

        /// <summary>
        /// Builds an unsaved copy shifted by daysToDelay days for the same user, tagged with the
        /// repeater id. Returns null when the shifted date is after dateEnd.
        /// </summary>
        public DataAccessLayer.tblEvent GenerateEventWithMovedDayAndEventRepeater(DataAccessLayer.tblEvent EventToCopy, int daysToDelay, DateTime dateEnd, string repeaterId, string creatorUserId)
        {
            var eventType = EventToCopy.tblEventType;
            DateTime dateTime = EventToCopy.dateStart.AddDays(daysToDelay);



            if (dateTime <= dateEnd)
            {
                DataAccessLayer.tblEvent newEvent = DataAccessLayer.tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), dateTime, dateTime, 0, DateTime.Now, DateTime.Now, 1, false);
                DataAccessLayer.tblUsers user = EventToCopy.tblUsers;
                // The stub also carries TimeUnit and BreakInMinutes, which the hour-limit check
                // reads for its break length.
                newEvent.tblEventType = new DataAccessLayer.tblEventType() { pkId = EventToCopy.FkEventTypeId, TimeStart = eventType.TimeStart, TimeEnd = eventType.TimeEnd, Alias = eventType.Alias, Name = eventType.Name, TimeUnit = eventType.TimeUnit, BreakInMinutes = eventType.BreakInMinutes };
                
                 
                // The user stub copies only the id and the names, and only when the source event
                // has its user loaded.
                if (user != null)
                    newEvent.tblUsers = new DataAccessLayer.tblUsers() { pkId = user.pkId, FirstName = user.FirstName, LastName = user.LastName };
                newEvent.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", EventToCopy.FkEventTypeId);
                newEvent.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", EventToCopy.FkSchemaId);
                newEvent.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", creatorUserId);
                newEvent.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", EventToCopy.FkUserId);
                newEvent.fkSchemaRepeaterItemId = repeaterId;
                newEvent.originalDateStart = dateTime;

                

                return newEvent;
            }
            return null;
        }
        /// <summary>
        /// Repeats one stored event with GenerateEventListToRepeatEvent, using the day flags and
        /// interval, under a new repeater record. Only double booking is filtered here. Returns
        /// null when the event or its user is missing, when the repeater cannot be created, or when
        /// an exception occurs; exceptions are logged with the event id.
        /// </summary>
        public Tuple<bool, List<DataAccessLayer.tblEvent>> CreateRepeatingEventFromDatesAndManualInput(DateTime dateMonday, DateTime dateend, bool[] days, string eventId, int intervalForRepeat, string creatorUserId, ref List<DataAccessLayer.tblEvent> DoubleBookedEvents)
        {

            try
            {

                DataAccessLayer.tblEvent eventToCopy = RetriveEventWithEventType(eventId);

                if (eventToCopy != null)
                {
                    UserManger man = new UserManger();
                    var user = man.RetriveUser(eventToCopy.FkUserId, true);

                    if (user != null)
                    {
                        // Users below level 100 skip the double-book check, and their repeater
                        // gets type 4 instead of 5.
                        bool doubleBookCheck = user.UserLevel < 100 ? false : true;


                        DataAccessLayer.tblSchemaRepeater repeater = new DataAccessLayer.tblSchemaRepeater();
                        repeater.tblSchema = new DataAccessLayer.tblSchema() { pkId = eventToCopy.FkSchemaId };
                        repeater.Alias = "";
                        repeater.Name = eventToCopy.tblEventType.DisplayDateLableAndName;
                        repeater.StartDate = dateMonday;
                        repeater.EndDate = dateend;
                        if (user.UserLevel < 100)
                        {
                            repeater.tblSchemaRepeatingType = new DataAccessLayer.tblSchemaRepeatingType() { pkId = 4 };
                        }
                        else
                        {

                            repeater.tblSchemaRepeatingType = new DataAccessLayer.tblSchemaRepeatingType() { pkId = 5 };
                        }
                        string repeaterTempNumber = "";
                        if (CreateSchemaRepeater(repeater, ref repeaterTempNumber))
                        {
                            List<DataAccessLayer.tblEvent> generatedEventList = GenerateEventListToRepeatEvent(eventToCopy, dateMonday, dateend, days, intervalForRepeat, repeaterTempNumber, creatorUserId);

                            List<DataAccessLayer.tblEvent> checkListFromDB = null;
                            if (doubleBookCheck)
                            {
                                var eventsListFromDb = GetEventFromDateIdAndUserId(dateMonday.AddDays(-1), dateend.AddDays(1), eventToCopy.FkUserId).Where(e => e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_AVALIABLE && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_HOLIDAY && e.tblEventType.FkEventTypeClassificationId !=(int)Constants.EventTypeClassification.USER_REQUEST_NOT_AVALIABLE).ToList();
                                checkListFromDB = DoubleBookCheckListOfEventsAgainstEventList(generatedEventList, eventsListFromDb, ref DoubleBookedEvents);
                            }
                            else
                            {
                                checkListFromDB = generatedEventList;
                            }


                            DeleteCacheEvent("");
                            var resultList = EventDB.Instance.CreateEventFromCheckedList(checkListFromDB);

                            // The success flag follows whether the save returned a list.
                            return new Tuple<bool, List<DataAccessLayer.tblEvent>>(resultList != null, resultList);
                            
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, new object[] { eventId });
            }
            return null;
        }

        /// <summary>
        /// Returns a copy of ListToCheck without the events that overlap a stored event; each
        /// removed event is added to DoubleBookedEvents once. New events are only compared with
        /// EventsFromDB, never with each other.
        /// </summary>
        public List<DataAccessLayer.tblEvent> DoubleBookCheckListOfEventsAgainstEventList(List<DataAccessLayer.tblEvent> ListToCheck, List<DataAccessLayer.tblEvent> EventsFromDB, ref List<DataAccessLayer.tblEvent> DoubleBookedEvents)
        {
            var newEventList = ListToCheck.ToList();
            foreach (var newEvent in ListToCheck)
            {
                // This coarse filter on work start and end treats windows that only touch as
                // candidates. The decision below needs a positive number of overlapping minutes.
                var listForDay = EventsFromDB.Where(e => e.WorkEndDateTime >= newEvent.WorkStartDateTime && e.WorkStartDateTime <= newEvent.WorkEndDateTime).ToList();

                if (listForDay != null && listForDay.Count > 0)
                {

                    foreach (var singleDbEvent in listForDay)
                    {
                        // Exact windows are rebuilt from each event type's start and end times on
                        // the event's date. Value throws if a type has no times set.
                        DateTime[] eventTimesDb = DateHelper.CreateDateObjects(
                        singleDbEvent.tblEventType.TimeStart.Value,
                            singleDbEvent.tblEventType.TimeEnd.Value,
                                singleDbEvent.dateStart);

                        DateTime[] eventTimes = DateHelper.CreateDateObjects(newEvent.tblEventType.TimeStart.Value, newEvent.tblEventType.TimeEnd.Value, newEvent.dateStart);

                        // The pkId test keeps an event from counting as a clash with its own
                        // stored row.
                        if (DateHelper.GetOverlapingMinutes(eventTimesDb, eventTimes) > 0 && singleDbEvent.pkId != newEvent.pkId)
                        {
                            DoubleBookedEvents.Add(newEvent);
                            newEventList.Remove(newEvent);
                            // Stops at the first clash so the event is recorded and removed only
                            // once.
                            break;
                        }
                    }
                }
            }

            return newEventList;
        }

        /// <summary>
        /// Asks IsOverstaffed about each event. An event counts as overstaffed when its own pkId is
        /// in the returned list; it is then added to overstaffedEvents and left out of the returned
        /// copy.
        /// </summary>
        public List<DataAccessLayer.tblEvent> OverstaffedCheckListOfEventsAgainstEventList(List<DataAccessLayer.tblEvent> listToCheck, string userId, ref List<DataAccessLayer.tblEvent> overstaffedEvents)
        {

            var newList = listToCheck.ToList();
            


            foreach (var item in listToCheck)
            {

                // userId is passed by reference, so IsOverstaffed receives the same variable on
                // every pass through the loop.
                var overEvents = IsOverstaffed(item, ref userId, false);
                foreach (var checkEvent in overEvents)
                {
                    if (checkEvent.pkId == item.pkId)
                    {
                        overstaffedEvents.Add(item);
                        newList.Remove(item);
                    }
                }
            }

            return newList;

        }
    }
}
