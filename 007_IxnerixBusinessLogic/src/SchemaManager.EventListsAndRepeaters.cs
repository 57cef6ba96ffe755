/*
 * Event-related operations of SchemaManager: reading one event with the current user's rights and
 * shaping it into display strings, listing events for calendars, salary and external-id lookups,
 * filtering available events by competence, expanding schema repeaters into weekly user
 * assignments, and small absence, overtime and class-time helpers. Many of the list readers use
 * the same cache-aside pattern: they build a key from the method name and its arguments, return
 * the CacheManager entry on a hit, and otherwise query EventDB and store the result. Repeater
 * expansion takes template events laid out on the repeater's first week and gives each one a user
 * from the repeater's user list, based on the weeks elapsed since the repeater started and on the
 * repeater type. Where exceptions are caught, they are usually logged through DBErrorLog and
 * turned into a fallback value (an error object, null or a partly processed list) rather than
 * rethrown.
 */
using Ixnerix.Common;
using static Ixnerix.Common.Constants;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        #region Event

        /// <summary>
        /// Returns either a one-element list of EventObject or an anonymous object with Value -1
        /// and a message, so callers must check which shape they received. Any exception, including
        /// a missing system user or a null start or end time, ends in the logged technical-error
        /// object.
        /// </summary>
        public object GetEventInfo(string userId, string eventId)
        {
            object res;
            try
            {
                var um = new UserManger();
                // First() throws if the current user's company has no system user with this exact
                // user name; the catch below then produces the technical-error result.
                var staffNeedsDynamicId = um.RetriveSystemUserFromCompanyId(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser().CompanyId)
                                            .First(u => u.UserName == "__StaffNeedsDynamicUser")
                                            .pkId;
                var userEvent = Instance.RetrieveEventWithAllInfo(eventId);
                // The rights query is scoped to the current web user's company and needs the pkId
                // of that system user.
                var eventsF = Instance.GetSpecificEventWithRightsForUser(userId, staffNeedsDynamicId,
                                Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser().CompanyId, eventId).ToList();

                // Exactly one row is required; both zero rows and more than one row produce the
                // not-found object with Value -1.
                if (eventsF == null || eventsF.Count < 1 || eventsF.Count > 1)
                {
                    return new { Value =-1, Msg = "Passet kunde inte hittas. Om problemet kvarstår kontakta support@helpdesk.example" };
                }
                pGetSpecificEventWithRightsForUser_Result ev = eventsF.First();
                var ce = new EventList();
                ce.Events = new List<EventObject>();
                string breakStart = "";
                string breakMin = "";
                string name = "";
                string desc = "";

                List<EventClassObject> eventClassObject = new List<EventClassObject>();
                // The break fields stay empty strings unless BreakInMinutes is set and non-zero
                // and BreakStartTime is also set. For example, a 30-minute break starting at 12:00
                // gives BreakStart "12:00" and BreakMin "30".
                if (ev.BreakInMinutes != null)
                {
                    if ((int?)ev.BreakInMinutes != 0)
                    {
                        if (ev.BreakStartTime != null)
                        {
                            breakStart = ((TimeSpan)ev.BreakStartTime).ToString("hh\\:mm");
                            breakMin = ev.BreakInMinutes.ToString();
                        }
                    }
                }

                // Name and Desc fall back to empty strings rather than null when the source is
                // null or has no characters.
                if (ev.Name != null && ev.Name.Any())
                {
                    name = ev.Name;
                }
                if (ev.Desc != null && ev.Desc.Any())
                {
                    desc = ev.Desc;
                }
                // Times are formatted as two-digit hours and minutes, such as "07:05". TimeStart
                // and TimeEnd are cast without a null check, so a null value throws and the catch
                // returns the error object. The absence times stay null when absent, and the Can
                // flags are passed as their string form.
                EventObject evObj = new EventObject()
                {
                    Id = ev.pkId,
                    EventDate = ev.dateStart.ToShortDateString(),
                    Start = ((TimeSpan)ev.TimeStart).ToString("hh\\:mm"),
                    End = ((TimeSpan)ev.TimeEnd).ToString("hh\\:mm"),
                    BreakStart = breakStart,
                    BreakMin = breakMin,
                    Name = name,
                    Desc = desc,
                    Station = ev.Station,
                    Schema = ev.Schema,
                    SchemaId = ev.SchemaId,
                    Color = ev.Color,
                    Category = ev.Category,
                    CanQueue = ev.CanQueue.ToString(),
                    CanBook = ev.CanBook.ToString(),
                    CanSickLeave = ev.CanSickLeave.ToString(),
                    CanMoveToNeeds = ev.canMoveToNeeds.ToString(),
                    CanGive = ev.CanGive.ToString(),
                    CanSplit = ev.CanSplit.ToString(),
                    Absence = ev.Absence,
                    AbsenceStart = ev.AbsenceStart != null ? ((TimeSpan)ev.AbsenceStart).ToString("hh\\:mm") : null,
                    AbsenceEnd = ev.AbsenceEnd != null ? ((TimeSpan)ev.AbsenceEnd).ToString("hh\\:mm") : null
                };
                // Event classes are attached only when the selected row has EvClass set. The list
                // is built from every row in eventsF whose pkId matches the selected event, each
                // giving a class name and optional hh:mm start and end.
                if (ev.EvClass != null)
                {
                    foreach (var e in eventsF)
                    {
                        if (e.pkId == ev.pkId)
                        {
                            EventClassObject eventOb = new EventClassObject()
                            {
                                Name = e.EvClass,
                                Start = e.EvClassStart != null ? ((TimeSpan)e.EvClassStart).ToString("hh\\:mm") : null,
                                End = e.EvClassEnd != null ? ((TimeSpan)e.EvClassEnd).ToString("hh\\:mm") : null,
                            };
                            eventClassObject.Add(eventOb);
                        }
                    }
                    evObj.Eventclasses = eventClassObject;
                }
                ce.Events.Add(evObj);
                res = ce.Events;
            }
            catch (Exception ex)
            {
                // The exception is logged with the user id as context, and the caller receives a
                // Value -1 object instead of an exception.
                DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), typeof(SchemaManager).FullName, "ListAllAvailableEventsForUser", ex, new object[] { userId });
                return new { Value = -1, Msg = "Tekniskt fel. Om problemet kvarstår kontakta support@helpdesk.example" };
            }
            return res;
        }

        public List<ListEventsForCalendarByUserIdAndDate> ListEventsForCalendarByUserIdAndDate(DateTime dateStart, DateTime dateEnd, string userId, string companyId)
        {
            // The key combines companyId, userId and both dates in their default string form.
            // companyId is used only for the key and is not passed to the query. A null result
            // from the database is never served from the cache, so it is fetched again on every
            // call.
            string cacheName = "ListEventsForCalendarByUserIdAndDate" + companyId + @"_" + userId + @"_" + dateStart + @"_" + dateEnd;
            List<ListEventsForCalendarByUserIdAndDate> eventList = CacheManager.RetriveCache(cacheName) as List<ListEventsForCalendarByUserIdAndDate>;
            if (eventList == null)
            {
                eventList = EventDB.Instance.ListEventsForCalendarByUserIdAndDate(dateStart, dateEnd, userId);
                CacheManager.CreateCache(cacheName, eventList);
            }
            return eventList;
        }

        /// <summary>
        /// Returns the available events minus two groups: events whose ids appear as original need
        /// events for the company in the period, and events for which the user lacks the required
        /// competence. If anything throws, the error is logged and the list is returned as it stood
        /// at that point, which may be empty or not yet filtered.
        /// </summary>
        public List<ListAllAvailableEventsForUser> ListAllAvailableEventsForUser(string userId, string staffNeedsDynamicId, string companyId, DateTime showFromDate, DateTime showToDate)
        {
            List<ListAllAvailableEventsForUser> eventList = new List<ListAllAvailableEventsForUser>();
            try
            {
                var user = UserManager.Instance.RetriveUser(userId);
                eventList = EventDB.Instance.ListAllAvailableEventsForUser(userId, staffNeedsDynamicId,
                    companyId, showFromDate, showToDate);
                // Every id returned here is marked for removal without further checks.
                List<string> fkOriginalNeedEventIdsForPeriod = EventDB.Instance.ListAllFkOriginalNeedEventIdsForPeriod(companyId,
                    showFromDate, showToDate);
                List<string> eventsToRemoveWrongCompenente = new List<string>();
                string notEventCompetence = "";
                if (fkOriginalNeedEventIdsForPeriod.Any())
                { 
                    foreach (var eId in fkOriginalNeedEventIdsForPeriod)
                    {
                        eventsToRemoveWrongCompenente.Add(eId);
                    }
                }


                // Each candidate costs one more event lookup and one competence check. The same
                // notEventCompetence variable is passed by reference to every check and is not
                // read afterwards in this method.
                foreach (var ev in eventList)
                {
                    tblEvent e = Instance.RetriveEvent(ev.pkId);
                    if (!CompetenceManager.UserHasEventCompetence(e, user, e.FkEventTypeId, ref notEventCompetence))
                    {
                        eventsToRemoveWrongCompenente.Add(e.pkId);
                    }
                }

                // RemoveAll drops every entry with a matching pkId, so ids that were added twice
                // or that are not in the list do no harm.
                if (eventsToRemoveWrongCompenente.Any())
                {
                    foreach (var id in eventsToRemoveWrongCompenente)
                    {
                        eventList.RemoveAll(e => e.pkId == id);
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllAvailableEventsForUser", ex, new object[] { userId, companyId, showFromDate, showToDate });
            }
            return eventList;
        }

        /// <summary>
        /// Returns null when the query throws, after logging every argument, so callers must handle
        /// null as well as an empty list.
        /// </summary>
        public List<pGetSpecificEventWithRightsForUser_Result> GetSpecificEventWithRightsForUser(string userId, string staffNeedsDynamicId, string companyId, string eventId)
        {
            try
            {
                return EventDB.Instance.GetSpecificEventWithRightsForUser(userId, staffNeedsDynamicId, companyId, eventId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSpecificEventWithRightsForUser", ex, new object[] { userId, staffNeedsDynamicId, companyId, eventId });
                return null;
            }
        }

        /// <summary>
        /// Cached per company (taken from Util.CompanyId()), user and date range. As with the other
        /// cached readers, a null result is not kept and is queried again on the next call.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdForSalary(DateTime dateStart, DateTime dateEnd, string userId)
        {
            string companyId = Util.CompanyId();
            string cacheName = "GetEventFromDateIdAndUserIdForSalary_" + companyId + @"_" + userId + @"_" + dateStart + @"_" + dateEnd;
            List<tblEvent> sal = CacheManager.RetriveCache(cacheName) as List<tblEvent>;
            if (sal == null)
            {
                sal = EventDB.Instance.GetEventFromDateIdAndUserIdForSalary(dateStart, dateEnd, userId);
                CacheManager.CreateCache(cacheName, sal);
            }
            return sal;
        }


        /// <summary>
        /// Gets a list of events with ExternalId
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdAndHasExternalId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            // The company id only scopes the cache key; the query itself receives just the dates
            // and the user.
            string companyId = Util.CompanyId();
            string cacheName = "GetEventFromDateIdAndUserIdAndHasExternalId_" + companyId + @"_" + userId + @"_" + dateStart + @"_" + dateEnd;
            List<tblEvent> sal = CacheManager.RetriveCache(cacheName) as List<tblEvent>;
            if (sal == null)
            {
                sal = EventDB.Instance.GetEventFromDateIdAndUserIdAndHasExternalId(dateStart, dateEnd, userId);
                CacheManager.CreateCache(cacheName, sal);
            }
            return sal;
        }

        /// <summary>
        /// Plain pass-through with no caching or error handling, so exceptions reach the caller.
        /// </summary>
        public List<string> GetEventIdFromSchemaIdAndUserIdAndStartDate(string schemaId, string userId, DateTime startDate)
        {
            return EventDB.Instance.GetEventIdFromSchemaIdAndUserIdAndStartDate(schemaId, userId, startDate);
        }

        public List<tblEvent> GetEventFromSchemaIdAndUserId(string schemaId, string userId)
        {
            string companyId = Util.CompanyId();
            // The key includes the company, schema and user, so cached lists are not shared across
            // companies.
            string cacheName = "GetEventFromSchemaIdAndUserId_" + companyId + "_" + schemaId + @"_" + userId;
            List<tblEvent> usu = CacheManager.RetriveCache(cacheName) as List<tblEvent>;
            if (usu == null)
            {
                usu = EventDB.Instance.GetEventFromSchemaIdAndUserId(schemaId, userId);
                CacheManager.CreateCache(cacheName, usu);
            }
            return usu;
        }

        /// <summary>
        /// Works on a new list holding the same event objects as evList, so the tblUsers
        /// assignments also show in the caller's objects, while removals affect only the returned
        /// list. If uList is null or empty, the copy is returned with no users assigned.
        /// </summary>
        public List<tblEvent> GetRepeatingEventsFromSchemaRepeaterListAndRepeaterUserList(List<tblUsers> uList, List<tblEvent> evList, tblSchemaRepeater sr, DateTime dateMonday, string companyId, SchemaRepeaterTypes rollingType, bool forEdit = false)
        {
            List<tblEvent> repeatingEvents = evList.ToList();

            try
            {
                if (uList != null && uList.Count > 0)
                {
                    int userCount = uList.Count();
                    // Whole weeks from the repeater start to dateMonday, counted as (days + 1) /
                    // 7. For example, 6 days gives 1, 13 days gives 2 and 14 days gives 2. A
                    // dateMonday before the start gives zero or a negative count.
                    int weekSinceRepeaterStart = (((TimeSpan)(dateMonday - sr.StartDate)).Days + 1) / 7;
                    int currentWeekIndex = weekSinceRepeaterStart % userCount;

                    int listIndex;

                    for (int dayIndex = 0; dayIndex < 7; dayIndex++)
                    {
                        // Template events are matched by date against the repeater's first seven
                        // days starting at StartDate. evsDay is a separate list, so removing
                        // events from repeatingEvents inside the loop does not disturb this
                        // enumeration.
                        var evsDay = repeatingEvents.Where(s => s.dateStart == sr.StartDate.Value.AddDays(dayIndex)).OrderBy(ev => ev.orderBy).ToList();
                        int? lowestRowIndex = null;
                        foreach (var e in evsDay)
                        {
                            // For non-negative sums, the two branches below give (orderBy + weeks)
                            // modulo the user count. With 3 users, orderBy 1 and week 4, the sum 5
                            // falls below 6 and becomes 2. At week 7, the sum 8 is at least 6 and
                            // gives 8 % 3 = 2.
                            int userCycleCount = userCount * 2;
                            int uCount = userCount;
                            //Retrive the current user index
                            listIndex = 0;
                            //Rolling
                            if (rollingType == SchemaRepeaterTypes.ROLLING)
                            {
                                listIndex = e.orderBy.Value + weekSinceRepeaterStart;
                                if (listIndex >= userCycleCount)
                                {
                                    listIndex = listIndex % uCount;
                                }
                                else if (listIndex >= uCount)
                                {
                                    listIndex = listIndex - uCount;
                                }
                            }
                            //Static
                            else if (rollingType == SchemaRepeaterTypes.FIXED)
                            {
                                // FIXED uses orderBy as the user index directly. An orderBy at or
                                // above the user count makes the uList lookup throw, and the catch
                                // then returns the events processed so far.
                                listIndex = e.orderBy.Value;
                            }
                            else if (rollingType == SchemaRepeaterTypes.ROLLINGBYONE)
                            {
                                //We are overriding the orderby so we can have more than 2 users per shift;
                                if (!forEdit)
                                {
                                    // Only the first event of the day, the one with the lowest
                                    // orderBy, computes the rotated index. Every later event that
                                    // day reuses it, so a single user takes the whole day.
                                    if (lowestRowIndex == null)
                                    {
                                        listIndex = e.orderBy.Value + weekSinceRepeaterStart;
                                        if (listIndex >= userCycleCount)
                                        {
                                            listIndex = listIndex % uCount;
                                        }
                                        else if (listIndex >= uCount)
                                        {
                                            listIndex = listIndex - uCount;
                                        }
                                        lowestRowIndex = listIndex;
                                    }
                                    listIndex = lowestRowIndex.Value;
                                    // Events whose row differs from the chosen index are dropped
                                    // from the result, but they still get a user assigned below.
                                    // With forEdit set, listIndex stays 0, nothing is removed, and
                                    // every event gets the first user.
                                    if (lowestRowIndex != e.row)
                                    {
                                        repeatingEvents.Remove(e);
                                    }
                                }
                            }

                            //Assign user to the current shift/person based on weekday row and week
                            e.tblUsers = new tblUsers() { pkId = uList[listIndex].pkId, FirstName = uList[listIndex].FirstName, LastName = uList[listIndex].LastName };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, the partly processed list is returned; events past the failing
                // one keep whatever tblUsers they had before.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetRepeatingEventsFromSchemaRepeaterListAndRepeaterUserList", ex, new object[] { sr, dateMonday, companyId });
            }
            return repeatingEvents;
        }

        /// <summary>
        /// Loads the repeater's users and template events itself and then applies the same
        /// assignment rules as the list-based overload. It returns null when the repeater has no
        /// users or when loading throws before the events are fetched.
        /// </summary>
        public List<tblEvent> GetEventFromSchemaRepeaterId(tblSchemaRepeater sr, DateTime dateMonday, string companyId, SchemaRepeaterTypes rollingType, bool forEdit = false)
        {
            List<tblEvent> repeatingEvents = null;
            List<tblUsers> uList = null;
            UserManger um = new UserManger();
            try
            {
                uList = um.GetUserListFromSchemaRepeaterId(sr.pkId, companyId).ToList();
                if (uList != null && uList.Count > 0)
                {
                    // The repeater type is passed to the query as its integer value.
                    repeatingEvents = EventDB.Instance.GetEventFromSchemaRepeaterId(sr.pkId, companyId, (int)rollingType);
                    int userCount = uList.Count();
                    // Same week count as the list-based overload: ((dateMonday - StartDate).Days +
                    // 1) / 7.
                    int weekSinceRepeaterStart = (((TimeSpan)(dateMonday - sr.StartDate)).Days + 1) / 7;
                    int currentWeekIndex = weekSinceRepeaterStart % userCount;

                    int listIndex;

                    for (int dayIndex = 0; dayIndex < 7; dayIndex++)
                    {
                        var evsDay = repeatingEvents.Where(s => s.dateStart == sr.StartDate.Value.AddDays(dayIndex)).OrderBy(ev => ev.orderBy).ToList();
                        int? lowestRowIndex = null;
                        foreach (var e in evsDay)
                        {
                            int userCycleCount = userCount * 2;
                            int uCount = userCount;
                            //Retrive the current user index
                            listIndex = 0;
                            //Rolling
                            if (rollingType == SchemaRepeaterTypes.ROLLING)
                            {
                                // Rotating by the week count moves each template row to the next
                                // user every week and wraps around after userCount weeks.
                                listIndex = e.orderBy.Value + weekSinceRepeaterStart;
                                if (listIndex >= userCycleCount)
                                {
                                    listIndex = listIndex % uCount;
                                }
                                else if (listIndex >= uCount)
                                {
                                    listIndex = listIndex - uCount;
                                }
                            }
                            //Static
                            else if (rollingType == SchemaRepeaterTypes.FIXED)
                            {
                                listIndex = e.orderBy.Value;
                            }
                            else if (rollingType == SchemaRepeaterTypes.ROLLINGBYONE)
                            {
                                //We are overriding the orderby so we can have more than 2 users per shift;
                                if (!forEdit)
                                {
                                    // In ROLLINGBYONE mode the first, lowest-ordered event of the
                                    // day fixes the user for that whole day.
                                    if (lowestRowIndex == null)
                                    {
                                        listIndex = e.orderBy.Value + weekSinceRepeaterStart;
                                        if (listIndex >= userCycleCount)
                                        {
                                            listIndex = listIndex % uCount;
                                        }
                                        else if (listIndex >= uCount)
                                        {
                                            listIndex = listIndex - uCount;
                                        }
                                        lowestRowIndex = listIndex;
                                    }
                                    listIndex = lowestRowIndex.Value;
                                    // Removal applies only to repeatingEvents, the list returned
                                    // to the caller.
                                    if (lowestRowIndex != e.row)
                                    {
                                        repeatingEvents.Remove(e);
                                    }
                                }
                            }

                            //Assign user to the current shift/person based on weekday row and week
                            e.tblUsers = new tblUsers() { pkId = uList[listIndex].pkId, FirstName = uList[listIndex].FirstName, LastName = uList[listIndex].LastName };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromSchemaRepeaterId", ex, new object[] { sr, dateMonday, companyId });
            }
            return repeatingEvents;
        }

        /// <summary>
        /// Pass-through; the original date identifies which occurrence of the repeater event the
        /// mapping refers to.
        /// </summary>
        public tblEvent GetEventMappedToSchemaRepeaterEvent(string repeaterId, string companyId, string repeaterEventId, DateTime originalDateOfRepeaterEvent)
        {
            return EventDB.Instance.GetEventMappedToSchemaRepeaterEvent(repeaterId, companyId, repeaterEventId, originalDateOfRepeaterEvent);
        }

        public tblEvent GetEventMappedToSchemaRepeaterEventNoEventType(string repeaterId, string companyId, string repeaterEventId, DateTime originalDateOfRepeaterEvent)
        {
            return EventDB.Instance.GetEventMappedToSchemaRepeaterEventNoEventType(repeaterId, companyId, repeaterEventId, originalDateOfRepeaterEvent);
        }

        /// <summary>
        /// Returns the elapsed week count modulo userCount. For example, 15 days with 3 users gives
        /// (16 / 7) = 2, and 2 % 3 = 2. A userCount of zero throws DivideByZeroException, which is
        /// silently swallowed, and the method returns 0.
        /// </summary>
        public int GetSchemaRepeaterCurrentWeek(int userCount, DateTime SchemaRepeaterStartDate, DateTime dateMonday)
        {
            int currentWeekIndex = 0;
            try
            {
                int weekSinceRepeaterStart = (((TimeSpan)(dateMonday - SchemaRepeaterStartDate)).Days + 1) / 7;
                currentWeekIndex = weekSinceRepeaterStart % userCount;
            }
            catch (Exception)
            {
            }
            return currentWeekIndex;
        }

        /// <summary>
        /// Returns the date in the seven days starting at monday that falls on currentDay's
        /// weekday; a Wednesday currentDay gives monday plus 2 days. Seven consecutive days cover
        /// every DayOfWeek, so the loop always returns, and the final return is reached only in
        /// theory.
        /// </summary>
        public static DateTime GetCurrentDayDate(DateTime monday, DateTime currentDay)
        {
            DateTime day = monday;
            for (int i = 0; i < 7; i++)
            {
                day = monday.AddDays(i);
                if ((day).DayOfWeek == (currentDay).DayOfWeek)
                {
                    return day;
                }
            }
            return currentDay;
        }

        public List<string> GetMappingEventIdFromUserId(string userId)
        {
            string companyId = Util.CompanyId();
            // Cached per company and user; the ids come from the request-event mapping store, not
            // from EventDB.
            string cacheName = "GetMappingEventIdFromUserId_" + companyId + "_" + userId;
            List<string> usu = CacheManager.RetriveCache(cacheName) as List<string>;
            if (usu == null)
            {
                usu = RequestEventMappingDB.Instance.GetMappingEventIdFromUserId(userId);
                CacheManager.CreateCache(cacheName, usu);
            }
            return usu;
        }

        public bool DeleteAllOvertimeOnEvent(string eventId, string userId)
        {
            return EventDB.Instance.DeleteAllOvertimeOnEvent(eventId, userId);
        }

        public int RetrieveOvertimeByEventId(string eventId)
        {
            return EventDB.Instance.RetrieveOvertimeByEventId(eventId);
        }

        public bool RemoveEventAbsence(string eventId)
        {
            // DeleteCacheEvent runs before the database call, so the cache is cleared whether or
            // not the removal succeeds.
            DeleteCacheEvent("");
            return EventDB.Instance.RemoveEventAbsence(eventId);
        }

        public bool UpdateEventAddAbsence(tblEventAbsence ea)
        {
            // Cache clearing comes first here as well, ahead of the absence update.
            DeleteCacheEvent("");
            return EventDB.Instance.UpdateEventAddAbsence(ea);
        }

        #endregion Event

        #region Adding Stuffs

        public List<tblAbsence> ListAllAbsenceTypes()
        {
            return EventDB.Instance.ListAllAbsenceTypes();
        }

        public List<pListUserSchemas_Result> ListUserSchemas(string userId)
        {
            return EventDB.Instance.ListUserSchemas(userId);
        }

        public List<tblEventClassType> ListAllActiveEventTypeClass()
        {
            // The key has no company or user part, so one filtered list is shared by every caller.
            // It is built from the separately cached full list, and only entries with isActive
            // exactly true are kept.
            string cacheName = "ListAllActiveEventTypeClass";
            List<tblEventClassType> eventClassTypes = CacheManager.RetriveCache(cacheName) as List<tblEventClassType>;
            if (eventClassTypes == null)
            {
                eventClassTypes = ListAllEventTypeClass();
                if (eventClassTypes != null)
                {
                    eventClassTypes = eventClassTypes.Where(e => e.isActive == true).ToList();
                }
                CacheManager.CreateCache(cacheName, eventClassTypes);
            }
            return eventClassTypes;
        }

        public List<tblEventAddonType> ListAllActiveEventAddons()
        {
            // Same approach as the active class types: the cached full addon list is filtered to
            // isActive == true and stored under its own global key.
            string cacheName = "ListAllActiveEventAddons";
            List<tblEventAddonType> eventClassTypes = CacheManager.RetriveCache(cacheName) as List<tblEventAddonType>;
            if (eventClassTypes == null)
            {
                eventClassTypes = ListAllEventAddons();
                if (eventClassTypes != null)
                {
                    eventClassTypes = eventClassTypes.Where(e => e.isActive == true).ToList();
                }
                CacheManager.CreateCache(cacheName, eventClassTypes);
            }
            return eventClassTypes;
        }
        /// <summary>
        /// The unfiltered list that the active-only variant reads from; both are cached under
        /// separate keys.
        /// </summary>
        public List<tblEventClassType> ListAllEventTypeClass()
        {
            string cacheName = "ListAllEventTypeClass";
            List<tblEventClassType> egv = CacheManager.RetriveCache(cacheName) as List<tblEventClassType>;
            if (egv == null)
            {
                egv = EventDB.Instance.ListAllEventTypeClass();
                CacheManager.CreateCache(cacheName, egv);
            }
            return egv;
        }
        public List<tblEventAddonType> ListAllEventAddons()
        {
            string cacheName = "ListAllEventAddons";
            List<tblEventAddonType> egv = CacheManager.RetriveCache(cacheName) as List<tblEventAddonType>;
            if (egv == null)
            {
                egv = EventDB.Instance.ListAllEventAddons();
                CacheManager.CreateCache(cacheName, egv);
            }
            return egv;
        }
        public List<string> ListFutureEventsByEventTypeAndUser(string userId, string eventTypeId)
        {
            return EventDB.Instance.ListFutureEventsByEventTypeAndUser(userId, eventTypeId);
        }

        /// <summary>
        /// Returns the minutes from start to end, treating an end at or before the start as falling
        /// on the next day. For example, 08:00 to 16:30 gives 510, 22:00 to 06:00 gives 480, and
        /// equal times give 1440.
        /// </summary>
        public double ClassTimeUnit(TimeSpan start, TimeSpan end)
        {
            if (start >= end)
            {
                return (end.Add(TimeSpan.FromHours(24)) - start).TotalMinutes;
            }
            else
            {
                return (end - start).TotalMinutes;
            }
        }

        #endregion Adding Stuffs
    }
}
