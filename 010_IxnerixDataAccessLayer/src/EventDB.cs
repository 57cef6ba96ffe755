/*
 * Reads and writes calendar events through short-lived Entity Framework contexts, exposed as one
 * shared EventDB object reached through Instance. Most public methods open their own context from
 * IxnerixEntitiesFactory, run one query, procedure call or save, and dispose the context again.
 * Entities therefore come back tied to a disposed context, so callers can rely only on related
 * data loaded through Include or assigned here. Most reads run inside a ReadUncommitted
 * TransactionScope. Most failures are caught, logged to DBErrorLog with the current web user and
 * the arguments, and turned into null, false, -1 or an empty result. The overlap and staffing
 * checks near the end reuse the read methods and DateHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixnerix.Common;
using System.Data.Objects;
using System.Transactions;
using System.Diagnostics;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Singleton data-access class for tblEvent and closely related tables. Its only field is the
    /// instance itself, so concurrent callers share nothing else through it; each call works on its
    /// own context.
    /// </summary>
    public class EventDB
    {
        /// <summary>
        /// Created by the type initializer before EventDB is first used. Because the constructor is
        /// private, this stays the only instance.
        /// </summary>
        private static EventDB _instance = new EventDB();

        /// <summary>
        /// Private, so code outside the class can reach EventDB only through Instance.
        /// </summary>
        private EventDB()
        {

        }

        /// <summary>
        /// Shared access point: every caller receives the same object held in _instance.
        /// </summary>
        public static EventDB Instance
        {
            get{return _instance;}
        }

        /// <summary>
        /// Runs the ListEventsForCustomerByDate function import for one customer and date range and
        /// returns its rows. Null means the call failed and was logged; an empty list means there
        /// were no rows.
        /// </summary>
        public List<ListEventsForCustomerByDate> ListAllEventsForCustomerAndDate(string customerId, DateTime startDate, DateTime endDate)
        {
            List<ListEventsForCustomerByDate> eventListForDateAndCustomer = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList reads every row while the context is still open. The result of a
                    // function import cannot be enumerated after the using block has disposed the
                    // context.
                    eventListForDateAndCustomer = context.ListEventsForCustomerByDate(customerId, startDate, endDate).ToList();
                }
            }
            catch (Exception exc)
            {
                // Resetting to null lets callers tell a failure apart from an empty result.
                eventListForDateAndCustomer = null;
                // Only customerId is written to the log; the two dates are not recorded.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllEventsForCustomerAndDate", exc, new object[] { customerId });
            }

            return eventListForDateAndCustomer;
        }


        /// <summary>
        /// Deletes the events of one repeater item and repeater event that start strictly after
        /// deleteDate and whose Subject is one of the three listed values. It returns true when
        /// nothing matched, and false only after a logged exception.
        /// </summary>
        public bool DeleteAllUpcomingEventsFromSchemaRepeaterId(string repaterId, DateTime deleteDate, string eventId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The date test is strict, so an event starting exactly at deleteDate stays.
                    // Events with any other Subject, including null, are never selected by this
                    // query.
                    var schemaToDelete = context.tblEvent.Where(x =>
                        x.fkSchemaRepeaterItemId == repaterId &&
                        x.dateStart > deleteDate &&
                        x.fkRepeaterEventId == eventId
                        && (
                                x.Subject == "FIXED"
                            || x.Subject == "ROLLINGBYONE"
                            || x.Subject == "ROLLING"
                            )
                        ).ToList();

                    // DeleteObject only marks each row as deleted in the context; nothing reaches
                    // the database before SaveChanges.
                    foreach (tblEvent theEvent in schemaToDelete)
                    {
                        context.DeleteObject(theEvent);
                    }

                    // A single SaveChanges sends all marked deletes together, and it runs in its
                    // own transaction. Either every matched row is removed, or the exception sends
                    // control to the catch and the method returns false.
                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                // The log holds the repeater id and the date but not eventId.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteAllUpcomingEventsFromSchemaRepeaterId (schema)", exc, new object[] { repaterId,deleteDate });
            }

            return success;
        }

        /// <summary>
        /// Deletes every event of one user on one schema that starts at or after deleteDate
        /// (inclusive, unlike the repeater-item method above). For events whose type classification
        /// has pkId 5, the staff-timer link is cleared first.
        /// </summary>
        public bool DeleteAllUpcomingEvents(string schemaId, string userId, DateTime deleteDate)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The event type and its classification are loaded eagerly because the loop
                    // below reads the classification key after the query. Without these Includes
                    // that navigation could not be relied on to be filled.
                    var eventOnSchemaAndUser = context.tblEvent
                        .Include("tblEventType")
                        .Include("tblEventType.tblEventTypeClassification")
                        .Where(x => x.tblSchema.pkId == schemaId && x.tblUsers.pkId == userId && x.dateStart >= deleteDate).ToList();

                    foreach (tblEvent theEvent in eventOnSchemaAndUser)
                    {
                        // These null checks let events that have no type or no classification be
                        // deleted without the staff-timer step.
                        if (theEvent != null && theEvent.tblEventType != null && theEvent.tblEventType.tblEventTypeClassification != null && theEvent.tblEventType.tblEventTypeClassification.pkId == 5)
                        {
                            // This runs before DeleteObject and outside this context's
                            // SaveChanges. Its effect is therefore not undone if the later save
                            // fails.
                            StaffTimer.Manager.Instance.DeleteEventFKFromStaffTimer(theEvent.pkId);
                        }

                        // Every matched event is marked for deletion, whether or not the
                        // staff-timer step ran for it.
                        context.DeleteObject(theEvent);
                    }

                    // All deletes for the user are saved in one call; when there was no match,
                    // nothing is written and the result is true.
                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteAllUpcomingEvents (schema)", exc, new object[] {schemaId,userId,deleteDate});
            }

            return success;
        }

        /// <summary>
        /// Only collects events; no row is deleted here. For every pair of user and event type it
        /// returns the events in currentSchema whose dateStart lies in [periodStart, periodEnd]
        /// inclusive. A logged failure returns null.
        /// </summary>
        public List<tblEvent> DeleteAllSelectedEvents(DateTime periodStart, DateTime periodEnd, string[] userIds, string[] eventIds, string currentSchema)
        {
            try
            {
                using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var eventsToDelete = new List<tblEvent>();

                    // One query runs per user and event type, so 3 users and 4 types give 12 round
                    // trips, appended in loop order. A repeated id in either array adds the same
                    // events twice, and a null array ends in the catch.
                    foreach (string userId in userIds)
                    {
                        foreach (var eventId in eventIds)
                        {
                            // Comparisons use navigation keys (tblUsers, tblEventType, tblSchema),
                            // so an event with no such relation never matches.
                            var eventSchedule = entity.tblEvent.Where(entity1 => entity1.tblUsers.pkId == userId && entity1.tblEventType.pkId == eventId && entity1.dateStart >= periodStart && entity1.dateStart <= periodEnd && entity1.tblSchema.pkId == currentSchema).ToList();

                            eventsToDelete.AddRange(eventSchedule);
                        }
                    }

                    // The list is returned from inside the using block; its entities stay in
                    // memory after the context is disposed.
                    return eventsToDelete;
                }
            }
            catch (Exception exc)
            {
                // The log records the period and both id arrays but not currentSchema.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteAllSelectedEvents", exc, new object[] { periodStart, periodEnd, userIds, eventIds });
                return null;
            }
        }

        /// <summary>
        /// Only collects events: for each user it returns the events in currentSchema whose type's
        /// IsCustom equals customEvent and whose start lies in the inclusive period. Null after a
        /// logged failure.
        /// </summary>
        public List<tblEvent> DeleteAllCustomEvents(DateTime periodStart, DateTime periodEnd, string[] userIds, bool customEvent, string currentSchema)
        {
            try
            {
                // ReadUncommitted lets these reads proceed without waiting for locks held by other
                // transactions. In exchange they may see rows that those transactions have not
                // committed yet.
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                // Required joins an ambient transaction if the caller already has one, and starts
                // a new one otherwise.
                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities entity = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        var eventsToDelete = new List<tblEvent>();
                        // One query per user id. An empty userIds array returns an empty list
                        // without running any query.
                        foreach (string userId in userIds)
                        {
                            var eventSchedule = entity.tblEvent.Where(entity1 => entity1.tblUsers.pkId == userId && entity1.tblEventType.IsCustom == customEvent && entity1.dateStart >= periodStart && entity1.dateStart <= periodEnd && entity1.tblSchema.pkId == currentSchema).ToList();
                            
                            eventsToDelete.AddRange(eventSchedule);
                        }

                        // Complete comes before the return because the return leaves the scope; a
                        // scope disposed without Complete is rolled back. For these reads the
                        // rollback would change no data.
                        transaction.Complete();

                        return eventsToDelete;
                    }
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteAllCustomEvents", exc, new object[] { periodStart, periodEnd, userIds, customEvent });
                return null;
            }
        }

        /// <summary>
        /// Hands the deletion to the pEventDeleteAllUpcomingFromSchemaRepaterId procedure with the
        /// repeater key and date; which rows are removed is decided in the database. A null
        /// schemaRepeater fails when pkId is read and returns false after logging.
        /// </summary>
        public bool DeleteAllUpcomingEvents(tblSchemaRepeater schemaRepeater, DateTime deleteDate)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The procedure runs when it is called, so the context needs no SaveChanges.
                    context.pEventDeleteAllUpcomingFromSchemaRepaterId(schemaRepeater.pkId, deleteDate);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteAllUpcomingEvents (schemaRepater)", exc, new object[] { schemaRepeater, deleteDate });
            }

            return success;
        }

        /// <summary>
        /// Calls pResetRepeatersEvent for the repeater id and date. True only means that no
        /// exception was raised, not that any row changed.
        /// </summary>
        public bool ResetRepeatersEvents(string schemaRepeaterId, DateTime deleteDate)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pResetRepeatersEvent(schemaRepeaterId, deleteDate);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ResetRepeatersEvents (schemaRepater)", exc, new object[] { schemaRepeaterId, deleteDate });
            }

            return success;
        }

        public bool DeleteSchemaRepeaterAndAllUpcomingEvents(tblSchemaRepeater schemaRepeater, DateTime deleteDate)
        {
            bool success = true;

            try
            {
                // The repeater itself is removed only if its upcoming events were removed first.
                // If that first step fails, success is false and nothing more is deleted.
                if (DeleteAllUpcomingEvents(schemaRepeater, deleteDate))
                {
                    // The result of SchemaRepeaterDB becomes this method's result. The first step
                    // has already been saved through its own context, so a failure here does not
                    // bring the deleted events back.
                    success = SchemaRepeaterDB.Instance.DeleteSchemaRepeater(schemaRepeater);
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteSchemaRepeaterAndAllUpcomingEvents", exc, new object[] { schemaRepeater, deleteDate });
            }

            return success;
        }

        /// <summary>
        /// True when the event exists and has a non-empty fkSchemaRepeaterItemId. An unknown id, an
        /// empty link and a failure all give false.
        /// </summary>
        public bool CheckIfEventIsRepeating(string id)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only the link column is selected. SingleOrDefault yields null when no row
                    // matches and would throw (caught, giving false) if the key matched more than
                    // one row.
                    var tblEvent = context.tblEvent.Where(tblEvent => tblEvent.pkId == id).Select(tblEvent => tblEvent.fkSchemaRepeaterItemId).SingleOrDefault();
                    return !String.IsNullOrEmpty(tblEvent);
                    
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CheckIfEventIsRepeating", exc, new object[]{id});
                return false;
            }
        }

        /// <summary>
        /// Returns the events created from one repeater template whose repeating type has the given
        /// pkId, ordered by dateStart ascending and with event types loaded. Null after a logged
        /// failure.
        /// </summary>
        public List<tblEvent> GetEventFromSchemaRepeaterId(string repeaterId, string companyId, int schemaRepeaterType)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Where(e =>
                                   e.tblSchemaRepeaterTemplate.pkId == repeaterId
                                && e.tblSchemaRepeaterTemplate.tblSchemaRepeatingType.pkId == schemaRepeaterType
                            ).OrderBy(e => e.dateStart).ToList();
                    }

                    // Completing the read-only scope after the context has been disposed ends it
                    // without any data effect.
                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromSchemaRepeaterId", exc, new object[]{repeaterId,companyId});
            }

            return eventList;
        }

        /// <summary>
        /// Returns all events linked to a repeater item through fkSchemaRepeaterItemId, with no
        /// date limit and no related data loaded. Null after a logged failure.
        /// </summary>
        public List<tblEvent> GetEventsFromSchemaRepeaterId(string schemaRepeaterItemId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var eventsToDelete = context.tblEvent.Where(entity => entity.fkSchemaRepeaterItemId == schemaRepeaterItemId).ToList();
                    return eventsToDelete;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromSchemaRepeaterId", exc, new object[] { schemaRepeaterItemId });
                return null;
            }
        }

        /// <summary>
        /// Like the method above, but keeps only events starting at or after currentEventDate, so
        /// an event starting exactly on that value is included.
        /// </summary>
        public List<tblEvent> GetEventsFromSchemaRepeaterIdAndDate(string schemaRepeaterItemId, DateTime currentEventDate)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var eventsToDelete = context.tblEvent.Where(entity => entity.fkSchemaRepeaterItemId == schemaRepeaterItemId
                                                                          && entity.dateStart >= currentEventDate).ToList();
                    return eventsToDelete;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromSchemaRepeaterId", exc, new object[]{schemaRepeaterItemId});
                return null;
            }
        }

        /// <summary>
        /// Finds the event made from one repeater-event occurrence: same repeater item, same
        /// repeater event id and an originalDateStart equal to the given value. Returns the first
        /// match with its type loaded, or null when nothing matches or on failure.
        /// </summary>
        public tblEvent GetEventMappedToSchemaRepeaterEvent(string repeaterId, string companyId, string repeaterEventId, DateTime originalDateOfRepeaterEvent)
        {
            tblEvent eventList = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // originalDateStart is compared rather than dateStart. CreateEvent stores the
                    // two separately, so a later change to dateStart alone does not affect this
                    // lookup.
                    eventList = context.tblEvent
                        .Include("tblEventType")
                        .Where(e => 
                              e.fkSchemaRepeaterItemId == repeaterId
                           && e.fkRepeaterEventId == repeaterEventId
                           && e.originalDateStart == originalDateOfRepeaterEvent
                        )
                        .FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventMappedToSchemaRepeaterEvent", exc, new object[]{repeaterId,companyId});
            }

            return eventList;
        }

        /// <summary>
        /// The same lookup as GetEventMappedToSchemaRepeaterEvent but without loading tblEventType,
        /// for callers that need only the event's own columns.
        /// </summary>
        public tblEvent GetEventMappedToSchemaRepeaterEventNoEventType(string repeaterId, string companyId, string repeaterEventId, DateTime originalDateOfRepeaterEvent)
        {
            tblEvent eventList = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventList = context.tblEvent
                        .Where(e =>
                              e.fkSchemaRepeaterItemId == repeaterId
                           && e.fkRepeaterEventId == repeaterEventId
                           && e.originalDateStart == originalDateOfRepeaterEvent
                        )
                        .FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventMappedToSchemaRepeaterEventNoEventType", exc, new object[]{repeaterId,companyId});
            }

            return eventList;
        }

        /// <summary>
        /// Returns the company's events that start strictly between the two dates. It leaves out
        /// events of the company's repeater and request-job users, events of users with UserLevel 0
        /// or less, and rows flagged isDeletedMappedToRepeater.
        /// </summary>
        public List<tblEvent> GetEventAndEventTypeAndUserFromDateAndCompany(DateTime dateStart, DateTime dateEnd, string companyId, Common.Company currentCompany)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The company is reached through schema, station and company, so an event
                        // whose schema has no station never matches. The bounds are strict: with
                        // dateStart at midnight, an event starting exactly at midnight is left
                        // out.
                        eventList = context.tblEvent
                             .Include("tblEventType")
                            .Include("tblUsers.tblUsersExtended")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Where(e => 
                                  e.tblUsers.pkId != currentCompany.RepeaterUser
                               && e.tblUsers.pkId != currentCompany.RequestJobUser
                               && e.tblSchema.tblStation.tblCompany.pkId == companyId
                               && e.dateStart > dateStart
                               && e.dateStart < dateEnd
                               && e.tblUsers.UserLevel > 0
                               && e.isDeletedMappedToRepeater == false
                            )
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventAndEventTypeAndUserFromDateAndCompany", exc, new object[] { dateStart, dateEnd, companyId });
            }

            return eventList;
        }

        /// <summary>
        /// Returns only the keys of a user's events on an active schema that start at or after
        /// startDate and are not flagged isDeletedMappedToRepeater. Null after a logged failure.
        /// </summary>
        public List<string> GetEventIdFromSchemaIdAndUserIdAndStartDate(string schemaId, string userId, DateTime startDate)
        {
            List<string> eventList = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventList = context.tblEvent
                        .Where(e => e.tblUsers.pkId == userId && e.tblSchema.pkId == schemaId && e.dateStart >= startDate && e.isDeletedMappedToRepeater == false && e.tblSchema.active == true)
                        .Select(e => e.pkId).ToList();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[]{"GetEventIdFromSchemaIdAndUserIdAndStartDate",schemaId,userId,startDate});
            }

            return eventList;
        }

        /// <summary>
        /// Returns all non-flagged events of one user on one active schema, with no date limit,
        /// loading type, classification, user and schema.
        /// </summary>
        public List<tblEvent> GetEventFromSchemaIdAndUserId(string schemaId, string userId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblSchema")
                            .Where(e => e.tblUsers.pkId == userId && e.tblSchema.pkId == schemaId && e.isDeletedMappedToRepeater == false && e.tblSchema.active == true)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromSchemaIdAndUserId", exc, new object[] { schemaId, userId });
            }

            return eventList;
        }

        /// <summary>
        /// Returns the events of one schema that start strictly inside the range, leaving out the
        /// company's repeater and request-job users and flagged rows. A null currentCompany fails
        /// while the query is built and ends in the catch with null.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdOnlyAvaliableEvents(DateTime dateStart, DateTime dateEnd, string avaliableSchemaId, Common.Company currentCompany)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblSchema")
                            .Where(e => 
                                    e.tblUsers.pkId != currentCompany.RepeaterUser
                                && e.tblUsers.pkId != currentCompany.RequestJobUser
                                && e.dateStart > dateStart
                                && e.dateStart < dateEnd
                                && e.tblSchema.pkId == avaliableSchemaId
                                && e.isDeletedMappedToRepeater == false
                            ).ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromDateIdOnlyAvaliableEvents", exc, new object[] { dateStart,dateEnd,avaliableSchemaId,currentCompany }); 
            }

            return eventList;
        }

        /// <summary>
        /// Returns a user's events that start strictly inside the range and sit on any active
        /// schema, or on avaliableSchemaId even when that schema is inactive.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdInclAvaliableEvents(DateTime dateStart, DateTime dateEnd, string userId, string avaliableSchemaId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                             .Include("tblEventType")
                             .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblSchema")
                            .Where(e => e.tblUsers.pkId == userId
                                && e.dateStart > dateStart && e.dateStart < dateEnd
                                && (e.tblSchema.active == true || e.tblSchema.pkId == avaliableSchemaId)
                                && e.isDeletedMappedToRepeater == false
                            ).ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromDateIdAndUserIdInclAvaliableEvents", exc, new object[] { dateStart, dateEnd, userId, avaliableSchemaId });
            }

            return eventList;
        }

        /// <summary>
        /// Returns a user's non-flagged events on active schemas or on avaliableSchemaId whose
        /// start falls on the weekday named by dayOfWeek.
        /// </summary>
        public List<tblEvent> GetEventFromDayofWeekdAndUserIdInclAvaliableEvents(string dayOfWeek, string userId, string avaliableSchemaId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // No date limit applies in SQL, so every matching event of the user is
                        // loaded before the weekday filter, and the cost grows with the user's
                        // whole history.
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblSchema")
                            .Where(e => e.tblUsers.pkId == userId
                                && (e.tblSchema.active == true || e.tblSchema.pkId == avaliableSchemaId)
                                && e.isDeletedMappedToRepeater == false
                            ).ToList();
                    }

                    transaction.Complete();
                }

                // The weekday test runs in memory after the scope has completed and uses the
                // current culture's full day name, so dayOfWeek must be written in that same
                // culture. IsNotOverstaffedSchema builds it with the same "dddd" format.
                eventList = eventList.Where(e => e.dateStart.ToString("dddd") == dayOfWeek).ToList();
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromDayofWeekdAndUserIdInclAvaliableEvents", exc, new object[] { dayOfWeek, userId, avaliableSchemaId });
            }

            return eventList;
        }

        /// <summary>
        /// Returns events on active schemas that start strictly inside the range and have at least
        /// one tblEventUserMapping row for userId, whichever user owns the event itself.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndFkUserMappingId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The mapping test takes the first mapping row for userId and compares its
                        // user back to userId. That holds exactly when such a row exists; with
                        // none, the comparison is against null and fails.
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblObject")
                            .Include("tblSchema")
                            .Where(e => e.tblEventUserMapping.Where(p => p.tblUsers.pkId == userId).FirstOrDefault().tblUsers.pkId == userId 
                                        && e.dateStart > dateStart 
                                        && e.dateStart < dateEnd 
                                        && e.isDeletedMappedToRepeater == false 
                                        && e.tblSchema.active == true)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromDateIdAndFkUserMappingId", exc, new object[] { dateStart, dateEnd, userId });
            }

            return eventList;
        }

        /// <summary>
        /// Runs the function import of the same name for one user and range. The import takes
        /// userId first, while this method takes it last.
        /// </summary>
        public List<ListEventsForCalendarByUserIdAndDate> ListEventsForCalendarByUserIdAndDate(DateTime dateStart, DateTime dateEnd, string userId)
        {
            List<ListEventsForCalendarByUserIdAndDate> eventListForDay = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventListForDay = context.ListEventsForCalendarByUserIdAndDate(userId, dateStart, dateEnd).ToList();
                }
            }
            catch (Exception exc)
            {
                eventListForDay = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListEventsForCalendarByUserIdAndDate", exc, new object[] { dateStart, dateEnd, userId });
            }

            return eventListForDay;
        }

        /// <summary>
        /// Calls pListAllAvailableEventsForUser and reads its rows before the context closes. The
        /// date range is not written to the error log.
        /// </summary>
        public List<ListAllAvailableEventsForUser> ListAllAvailableEventsForUser(string userId, string staffNeedsDynamicId, string companyId, DateTime showFromDate, DateTime showToDate)
        {
            List<ListAllAvailableEventsForUser> eventListForDay = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventListForDay = context.pListAllAvailableEventsForUser(userId, staffNeedsDynamicId, companyId, showFromDate, showToDate).ToList();
                }
            }
            catch (Exception exc)
            {
                eventListForDay = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllAvailableEventsForUser", exc, new object[] { userId, staffNeedsDynamicId, companyId });
            }

            return eventListForDay;
        }

        /// <summary>
        /// Returns the id strings that the procedure produces for the company and period. Null
        /// after a logged failure.
        /// </summary>
        public List<string> ListAllFkOriginalNeedEventIdsForPeriod(string companyId, DateTime showFromDate, DateTime showToDate)
        {
            List<string> needEventList = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    needEventList = context.pListAllFkOriginalNeedEventIdsForPeriod(companyId, showFromDate, showToDate).ToList();
                }
            }
            catch (Exception exc)
            {
                needEventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "pListAllFkOriginalNeedEventIdsForPeriod", exc, new object[] {companyId});
            }

            return needEventList;
        }

        /// <summary>
        /// Returns the procedure rows for one event as seen by a given user, or null after a logged
        /// failure.
        /// </summary>
        public List<pGetSpecificEventWithRightsForUser_Result> GetSpecificEventWithRightsForUser(string userId, string staffNeedsDynamicId, string companyId, string eventId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return context.pGetSpecificEventWithRightsForUser(userId, staffNeedsDynamicId, companyId, eventId).ToList();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSpecificEventWithRightsForUser", exc, new object[] { userId, staffNeedsDynamicId, companyId, eventId });
                return null;
            }
        }

        /// <summary>
        /// Loads a user's events on active schemas that start strictly inside the range, with type,
        /// customer, company, staff-time, attested-time and absence data. It sets HasStaffTime on
        /// each event that one of the user's staff-time rows points to.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            List<tblEvent> events = null;
            List<tblStaffTime> staffTimes = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Each bound can be met by DateIn or by DateInDesired on its own. A row
                        // whose DateIn is before dateStart but whose DateInDesired is inside the
                        // range still passes the first test.
                        staffTimes = context.tblStaffTime.Where(st => 
                                (st.DateIn >= dateStart || st.DateInDesired >= dateStart)
                             && (st.DateIn <= dateEnd || st.DateInDesired <= dateEnd)
                             && st.tblUsers.pkId == userId).ToList<tblStaffTime>();

                        events = context.tblEvent
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblEventType.tblEventClass")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblStaffTime")
                            .Include("tblAttestedTimes")
                            .Include("tblEventAbsence.tblAbsence")
                            .Where(e =>
                                  e.tblUsers.pkId == userId
                               && e.dateStart > dateStart
                               && e.dateStart < dateEnd
                               && e.isDeletedMappedToRepeater == false
                               && e.tblSchema.active == true
                            )
                            .ToList();

                        // When the user has no staff-time rows in the range, the matching loop is
                        // skipped and HasStaffTime is left untouched on every event.
                        if (staffTimes != null && staffTimes.Count() > 0)
                        {
                            foreach (var evt in events)
                            {
                                // Staff-time rows are matched by comparing FkEventType with the
                                // event's pkId. With n events and m rows this makes n times m
                                // comparisons in memory.
                                if (staffTimes.Where(f => f.FkEventType == evt.pkId).Any())
                                {
                                    evt.HasStaffTime = true;
                                }
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                events = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromDateIdAndUserId", exc, new object[] { dateStart, dateEnd, userId });
            }

            return events;
        }

        /// <summary>
        /// Returns each company user with a first name who has at least one event starting within
        /// the inclusive range and whose ExternalEmployeeNumber is null or empty. Distinct removes
        /// the repeats that come from users with several events.
        /// </summary>
        public List<tblUsers> GetEmployeesFromDateWithoutEmployeeNumber(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblUsers> events = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    events = (from u in context.tblUsers
                              join e in context.tblEvent on u.pkId equals e.tblUsers.pkId
                              where e.dateStart >= dateStart
                              && e.dateStart <= dateEnd
                              && u.tblCompany.pkId == companyId
                              && u.FirstName != null
                              && (u.ExternalEmployeeNumber == null || u.ExternalEmployeeNumber=="")
                              select u).Distinct().ToList();
                }
            }
            catch (Exception exc)
            {
                events = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEmployeesFromDateWithoutEmployeeNumber", exc, new object[] { dateStart, dateEnd, companyId });
            }

            return events;
        }

        /// <summary>
        /// Returns a user's events on active schemas that start strictly inside the range, ordered
        /// by dateStart, only when the user's ExternalEmployeeNumber is not null. An empty string
        /// passes this test.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdAndHasExternalId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            List<tblEvent> events = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        events = context.tblEvent.Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblEventAbsence")
                            .Where(e =>
                                  e.tblUsers.pkId == userId
                               && e.dateStart > dateStart
                               && e.dateStart < dateEnd
                               && e.isDeletedMappedToRepeater == false
                               && e.tblSchema.active == true
                               && e.tblUsers.ExternalEmployeeNumber != null
                            ).OrderBy(e => e.dateStart)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                events = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventFromDateIdAndUserIdAndHasExternalId", exc, new object[] { dateStart, dateEnd, userId });
            }

            return events;
        }

        /// <summary>
        /// Returns a user's non-flagged events on active schemas that start strictly inside the
        /// range, with event types loaded.
        /// </summary>
        public List<tblEvent> GetEventWithinRangeIdAndUserId(DateTime dateStart, DateTime dateEnd, string userId)
        {
            List<tblEvent> events = null;
            List<tblEvent> simEvents = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    events = context.tblEvent.Include("tblEventType")
                        .Where(e => e.tblUsers.pkId == userId && e.dateStart > dateStart && e.dateStart < dateEnd && e.tblSchema.active == true && e.isDeletedMappedToRepeater == false)
                        .ToList();

                    // A second list is read here and merged into the first by key below.
                    simEvents = context.tblEvent.Include("tblEventType")
                        .Where(e => e.tblUsers.pkId == userId && e.dateStart > dateStart && e.dateStart < dateEnd && e.tblSchema.active == true && e.isDeletedMappedToRepeater == false)
                        .ToList();

                    // Only rows of simEvents whose pkId is not already in events are added, so no
                    // event appears twice. Each added row costs a linear scan of events.
                    events.AddRange(simEvents.Where(s => !events.Any(e => e.pkId == s.pkId)).ToList());
                }
            }
            catch (Exception exc)
            {
                events = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventWithinRangeIdAndUserId", exc, new object[]{dateStart,dateEnd,userId});
            }

            return events;
        }

        /// <summary>
        /// Returns the events of a schema that start strictly inside the range and either have at
        /// least one absence row or have a type classification with pkId 4. Schema, station,
        /// company, staff time, request mappings and user are loaded too.
        /// </summary>
        public List<tblEvent> GetEventWithAbsenceFromDateIdAndSchemaId(DateTime dateStart, DateTime dateEnd, string schemaId)
        {
            List<tblEvent> events = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        events = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblRequestEventMapping")
                            .Include("tblSchema")
                            .Include("tblSchema.tblStation")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblStaffTime")
                            .Include("tblUsers")
                            .Where(e => e.tblSchema.pkId == schemaId
                                && e.dateStart > dateStart
                                && e.dateStart < dateEnd
                                && e.isDeletedMappedToRepeater == false
                                && (e.tblEventAbsence.Count > 0
                                    || e.tblEventType.tblEventTypeClassification.pkId == 4))
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                events = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventWithAbsenceFromDateIdAndSchemaId", exc, new object[] { dateStart, dateEnd, schemaId });
            }

            return events;
        }

        /// <summary>
        /// Loads a schema's events that start strictly inside the range, attaches one schema entity
        /// (with station and company) to every event, and sets HasStaffTime from the schema's
        /// staff-time rows. IsNotOverstaffedSchema and IsOverstaffedSchema build on this method.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndSchema(DateTime dateStart, DateTime dateEnd, string schemaId)
        {
            List<tblEvent> events = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Staff-time rows are limited by schema rather than by user, with the same
                        // either-date bounds as in GetEventFromDateIdAndUserId.
                        var staffTimes = context.tblStaffTime.Where(st =>
                                (st.DateIn >= dateStart || st.DateInDesired >= dateStart)
                             && (st.DateIn <= dateEnd || st.DateInDesired <= dateEnd)
                             && st.tblSchema.pkId == schemaId)
                            .ToList<tblStaffTime>();

                        events = context.tblEvent
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblRequestEventMapping")
                            .Include("tblUsers")
                            .Include("tblAttestedTimes")
                            .Where(ev => ev.tblSchema.pkId == schemaId
                                && ev.dateStart > dateStart
                                && ev.dateStart < dateEnd
                                && ev.isDeletedMappedToRepeater == false)
                            .ToList();

                        // The schema is fetched once and assigned to every event below.
                        // FirstOrDefault gives null for an unknown schemaId, and the events then
                        // get a null tblSchema.
                        var schema = context.tblSchema
                            .Include("tblStation.tblCompany")
                            .Where(s => s.pkId == schemaId)
                            .FirstOrDefault();

                        // Both branches assign the schema; only this one also flags the events
                        // that have a matching staff-time row.
                        if (staffTimes != null && staffTimes.Any())
                        {
                            foreach (var evt in events)
                            {
                                evt.tblSchema = schema;
                                if (staffTimes.Any(f => f.FkEventType == evt.pkId))
                                {
                                    evt.HasStaffTime = true;
                                }
                            }
                        }
                        else
                        {
                            foreach (var evt in events)
                            {
                                evt.tblSchema = schema;
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                // Unlike most readers here, events is not cleared in the catch. A failure after
                // the event query returns the events loaded so far, and a failure before it
                // returns null.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, schemaId });
            }

            return events;
        }

        /// <summary>
        /// Returns company events that start within the inclusive range and whose type
        /// classification has pkId 0, 5 or 10. They must be on schemas whose active flag is not
        /// false and belong to users whose UserLevel is not -1; absences, staff times, attested
        /// times and company are loaded.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompanyForAttest(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblUsers")
                            .Include("tblEventAbsence")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblStaffTime")
                            .Include("tblAttestedTimes")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Where(e =>
                                  e.tblSchema.tblStation.tblCompany.pkId == companyId
                               && e.dateStart >= dateStart
                               && e.dateStart <= dateEnd
                               && (e.tblEventType.tblEventTypeClassification.pkId == 0
                                || e.tblEventType.tblEventTypeClassification.pkId == 5
                                || e.tblEventType.tblEventTypeClassification.pkId == 10)
                               && e.isDeletedMappedToRepeater == false
                               && e.tblUsers.UserLevel != -1
                               && e.tblSchema.active != false)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[]{dateStart,dateEnd,companyId});
            }

            return eventList;
        }

        /// <summary>
        /// Uses the same company and inclusive range test as the attest reader, but with no
        /// classification or UserLevel filter, and loads request mappings.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompany(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblStaffTime")
                            .Include("tblAttestedTimes")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblRequestEventMapping")
                            .Where(e =>
                                  e.tblSchema.tblStation.tblCompany.pkId == companyId
                               && e.dateStart >= dateStart
                               && e.dateStart <= dateEnd
                               && e.isDeletedMappedToRepeater == false
                               && e.tblSchema.active != false)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, companyId });
            }

            return eventList;
        }

        /// <summary>
        /// Same filters as GetEventFromDateIdAndCompanyForAttest; it also loads the type's event
        /// class and customer and the user's employee group.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompanyForSalary(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblStaffTime")
                            .Include("tblAttestedTimes")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblEventType.tblEventClass")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblUsers.tblEmployeeGroup")
                            .Where(e =>
                                  e.tblSchema.tblStation.tblCompany.pkId == companyId
                               && e.dateStart >= dateStart
                               && e.dateStart <= dateEnd
                               && (e.tblEventType.tblEventTypeClassification.pkId == 0
                                || e.tblEventType.tblEventTypeClassification.pkId == 5
                                || e.tblEventType.tblEventTypeClassification.pkId == 10)
                               && e.isDeletedMappedToRepeater == false
                               && e.tblUsers.UserLevel != -1
                               && e.tblSchema.active != false)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, companyId });
            }

            return eventList;
        }

        /// <summary>
        /// The per-user form of GetEventFromDateIdAndCompanyForSalary, with the same filters and
        /// related data; only the company test is replaced by userId.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserIdForSalary(DateTime dateStart, DateTime dateEnd, string userId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblStaffTime")
                            .Include("tblAttestedTimes")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblEventType.tblEventClass")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblUsers.tblEmployeeGroup")
                            .Where(e =>
                                  e.tblUsers.pkId == userId
                               && e.dateStart >= dateStart
                               && e.dateStart <= dateEnd
                               && (e.tblEventType.tblEventTypeClassification.pkId == 0
                                || e.tblEventType.tblEventTypeClassification.pkId == 5
                                || e.tblEventType.tblEventTypeClassification.pkId == 10)
                               && e.isDeletedMappedToRepeater == false
                               && e.tblUsers.UserLevel != -1
                               && e.tblSchema.active != false)
                            .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, userId });
            }

            return eventList;
        }

        /// <summary>
        /// Company events for reporting, filtered by classification, UserLevel and schema like the
        /// salary reader, loading the type's customer, project and project activity.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndCompanyForReport(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventAbsence")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblAttestedTimes")
                            .Include("tblStaffTime")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblEventType.tblProject")
                            .Include("tblEventType.tblProjectActivity")
                            .Include("tblUsers")
                            .Where(e => 
                                  e.tblSchema.tblStation.tblCompany.pkId == companyId
                               && e.dateStart >= dateStart
                               && e.dateStart <= dateEnd
                               && e.isDeletedMappedToRepeater == false
                               && e.tblUsers.UserLevel != -1
                               && (e.tblEventType.tblEventTypeClassification.pkId == 0
                                || e.tblEventType.tblEventTypeClassification.pkId == 5
                                || e.tblEventType.tblEventTypeClassification.pkId == 10)
                               && e.tblSchema.active != false)
                            .ToList();                           
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, companyId });
            }

            return eventList;
        }

        /// <summary>
        /// Returns one user's events for a window that starts at dateStart, with the same
        /// classification, UserLevel and schema filters as the report reader.
        /// </summary>
        public List<tblEvent> GetEventFromDateIdAndUserForTimeReport(DateTime dateStart, string userId)
        {
            // The end is dateStart plus six days at the same time of day, and the test is
            // inclusive. Starting from Monday 00:00, the window ends at Sunday 00:00, so an event
            // starting Sunday 08:00 is not returned.
            DateTime dateEnd = dateStart.AddDays(6);

            List<tblEvent> eventList = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        eventList = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventAbsence")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblAttestedTimes")
                            .Include("tblSchema")
                            .Include("tblSchema.tblStation")
                            .Include("tblSchema.tblStation.tblCompany")
                            .Include("tblEventType.tblProject")
                            .Include("tblEventType.tblProjectActivity")
                            .Include("tblUsers")
                            .Where(e =>
                                   e.tblUsers.pkId == userId
                                && e.dateStart >= dateStart
                                && e.dateStart <= dateEnd
                                && e.isDeletedMappedToRepeater == false
                                && e.tblUsers.UserLevel != -1
                                && (e.tblEventType.tblEventTypeClassification.pkId == 0
                                    || e.tblEventType.tblEventTypeClassification.pkId == 5
                                    || e.tblEventType.tblEventTypeClassification.pkId == 10)
                                && e.tblSchema.active != false)
                                .ToList();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, userId });
            }

            return eventList;
        }

        public List<tblEvent> GetEventsFromDateIdAndCompanyAndSchemaType(DateTime dateStart, DateTime dateEnd, string companyId, int fkSchemaTypeId)
        {
            // Starts as an empty list, so a company with no matching schemas returns an empty
            // result rather than null.
            List<tblEvent> eventList = new List<tblEvent>();

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Staff-time rows are read up to one day past dateEnd. With dateEnd at
                        // Sunday 00:00 the staff window ends at Monday 00:00, so rows later on the
                        // last day still match.
                        var staffEnd = dateEnd.AddDays(1);

                        // The same either-date bounds as the other readers, limited by company.
                        var staffTimes = context.tblStaffTime.Where(st =>
                                (st.DateIn >= dateStart || st.DateInDesired >= dateStart)
                             && (st.DateIn <= staffEnd || st.DateInDesired <= staffEnd)
                             && st.tblCompany.pkId == companyId)
                            .ToList<tblStaffTime>();

                        // The query over stations and their schemas is cast to ObjectQuery so that
                        // Include can load station and company with each schema. Only active
                        // schemas of the given schema type are kept.
                        var schemas = ((from st in context.tblStation
                                       from sc in st.tblSchema
                                       where st.tblCompany.pkId == companyId
                                       && sc.tblStation.pkId == st.pkId
                                       select sc) as ObjectQuery<tblSchema>)
                                       .Include("tblStation.tblCompany")
                                       .Where(s => s.active == true && s.tblSchemaType.pkId == fkSchemaTypeId)
                                       .ToList();

                        // One event query runs per schema, so five schemas mean five more round
                        // trips inside the same scope.
                        foreach (var schema in schemas)
                        {
                            var events = context.tblEvent
                                .Include("tblEventType.tblEventTypeClassification")
                                .Include("tblEventAbsence.tblAbsence")
                                .Include("tblRequestEventMapping")
                                .Include("tblUsers")
                                .Include("tblAttestedTimes")
                                .Where(ev => ev.tblSchema.pkId == schema.pkId
                                    && ev.dateStart >= dateStart
                                    && ev.dateStart <= dateEnd
                                    && ev.isDeletedMappedToRepeater == false)
                                .ToList();

                            if (staffTimes != null && staffTimes.Any())
                            {
                                foreach (var evt in events)
                                {
                                    evt.tblSchema = schema;
                                    // Only the first staff-time row whose FkEventType equals the
                                    // event key is used. It is also added to the event's
                                    // tblStaffTime collection.
                                    var staffTime = staffTimes.FirstOrDefault(f => f.FkEventType == evt.pkId);
                                    if (staffTime != null)
                                    {
                                        evt.HasStaffTime = true;
                                        evt.tblStaffTime.Add(staffTime);
                                    }
                                }
                            }
                            else
                            {
                                foreach (var evt in events)
                                {
                                    evt.tblSchema = schema;
                                }
                            }

                            // Events are appended schema by schema. Within a schema no OrderBy is
                            // applied.
                            eventList.AddRange(events);
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                // A failure in any schema discards the whole result and returns null.
                eventList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, companyId });
            }

            return eventList;
        }

        /// <summary>
        /// Returns distinct company users with a first name and a non-null ExternalEmployeeNumber
        /// who have at least one event in the inclusive range. An empty employee number counts as
        /// set here.
        /// </summary>
        public List<tblUsers> GetUsersFromEventDateAndCompany(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblUsers> users = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    users = (from u in context.tblUsers
                             join e in context.tblEvent on u.pkId equals e.tblUsers.pkId
                             where e.dateStart >= dateStart
                             && e.dateStart <= dateEnd
                             && u.tblCompany.pkId == companyId
                             && u.FirstName != null
                             && u.ExternalEmployeeNumber != null
                             select u).Distinct().ToList();
                }
            }
            catch (Exception exc)
            {
                users = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { dateStart, dateEnd, companyId });
            }

            return users;
        }

        /// <summary>
        /// Passes the given string of event-type ids unchanged to pGhostOrUnGhostEventType. The
        /// procedure decides what changes; true only means the call did not throw.
        /// </summary>
        public bool GhostProtocol(string eventTypeIds)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pGhostOrUnGhostEventType(eventTypeIds);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GhostProtocol", exc, new object[]{eventTypeIds});
            }

            return success;
        }

        /// <summary>
        /// Removes one event and its need-event queue entries inside one TransactionScope, so both
        /// changes commit together or neither does. Returns true also when no event has that key.
        /// </summary>
        public bool DeleteEvent(tblEvent eventToDelete)
        {
            var success = true;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The event is reloaded by key, so the delete works on an entity tracked
                        // by this context rather than on the caller's object.
                        var theEvent = context.tblEvent.Where(e => e.pkId == eventToDelete.pkId).FirstOrDefault();

                        if (theEvent != null)
                        {
                            // The queue procedure runs before the row is deleted. Both share the
                            // ambient scope and commit only when Complete is reached.
                            context.pNeedEventQueueDeleteEvent(eventToDelete.pkId);
                            context.DeleteObject(theEvent);
                            context.SaveChanges();
                            // When no row matched, Complete is skipped and the scope ends with no
                            // changes, while success stays true.
                            transaction.Complete();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteEvent", exc, new object[] { eventToDelete });
            }

            return success;
        }

        /// <summary>
        /// Deletes one attested-time row of the event (the first one the query returns, even if
        /// there are several) and returns true. Returns false when the event has none or on
        /// failure.
        /// </summary>
        public bool DeleteAttestedTimes(tblEvent selectedEvent)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblAttestedTimes attestedTieToDelete = context.tblAttestedTimes.Where(attestedTime => attestedTime.tblEvent.pkId == selectedEvent.pkId).FirstOrDefault();
                    if (attestedTieToDelete != null)
                    {
                        context.DeleteObject(attestedTieToDelete);
                        context.SaveChanges();
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc);
                return false;
            }
        }

        /// <summary>
        /// Delegates to pEventChangeEventTypeOnAllUpcoming with the new type, the old type and the
        /// cut-off date. The procedure decides which events count as upcoming.
        /// </summary>
        public bool UpdateEventChangeEventTypeOnAllUpcoming(string newEventTypeId, string oldEventTypeId, DateTime date)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pEventChangeEventTypeOnAllUpcoming(newEventTypeId, oldEventTypeId, date);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventChangeEventTypeOnAllUpcoming", exc, new object[] { newEventTypeId, oldEventTypeId, date });
            }

            return success;
        }

        /// <summary>
        /// Calls pEventTypeUpdateSchemaFKIds for the type and schema. The log records schemaId
        /// before eventTypeId.
        /// </summary>
        public bool UpdateEventTypeSchemaFk(string eventTypeId, string schemaId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pEventTypeUpdateSchemaFKIds(eventTypeId, schemaId);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventTypeSchemaFk", exc, new object[] { schemaId, eventTypeId });
            }

            return success;
        }

        /// <summary>
        /// Sets an event's original-need link through the UpdateOriginalNeedIdOnEvent import. A
        /// null, empty or blank eventPkId returns false without calling it, while a null
        /// originalNeedEventFkId is passed on unchanged.
        /// </summary>
        public bool UpdateOriginalNeedOnEvent(string eventPkId, string originalNeedEventFkId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (!string.IsNullOrWhiteSpace(eventPkId))
                    {
                        context.UpdateOriginalNeedIdOnEvent(eventPkId, originalNeedEventFkId);
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { eventPkId, originalNeedEventFkId });
                return false;
            }
        }

        /// <summary>
        /// Calls pEventChangeEventType and reads the first row of its result, which is then
        /// dropped. The return value reflects only whether an exception occurred.
        /// </summary>
        public bool UpdateEventChangeEventType(string eventId, string eventTypeId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pEventChangeEventType(eventId, eventTypeId).FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventChangeEventType", exc, new object[] { eventId, eventTypeId});
            }

            return success;
        }

        /// <summary>
        /// Returns the first string produced by pReplaceTblEventTypeWithClone. It is null when the
        /// procedure produced no row and the empty string when the call failed.
        /// </summary>
        public string ReplaceEventTypeWithClone(string eventId, string eventTypeId)
        {
            string eventTypeIdToReturn = "";
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventTypeIdToReturn = context.pReplaceTblEventTypeWithClone(eventId, eventTypeId).FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ReplaceEventTypeWithClone", exc, new object[] { eventId, eventTypeId });
                return eventTypeIdToReturn;
            }
            return eventTypeIdToReturn;
        }

        /// <summary>
        /// Adds a queue request through pNeedEventQueueUserRequest. The log omits staffNeedUser and
        /// schemaId.
        /// </summary>
        public bool NeedEventQueueUserRequest(string eventTypeId, string userId, DateTime eventDate, String staffNeedUser, string schemaId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pNeedEventQueueUserRequest(eventTypeId, userId, eventDate, staffNeedUser, schemaId);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "NeedEventQueueUserRequest", exc, new object[] { eventTypeId, userId, eventDate });
            }

            return success;
        }

        /// <summary>
        /// Cancels a queue request. Note that the procedure receives userId first, then
        /// eventTypeId, then eventDate.
        /// </summary>
        public bool NeedEventQueueUserRequestCancel(string userId, string eventTypeId, DateTime eventDate)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pNeedEventQueueUserCancel(userId, eventTypeId, eventDate);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "NeedEventQueueUserRequest", exc, new object[] { eventTypeId, userId, eventDate });
            }

            return success;
        }

        /// <summary>
        /// Returns the queue rows for an event type, date and schema. A failure also returns an
        /// empty list, so callers cannot tell a failure from an empty queue.
        /// </summary>
        public List<pNeedEventListQueues_Result> NeedEventListQueues(string eventTypeId, DateTime eventDate, string schemaId)
        {
            List<pNeedEventListQueues_Result> needEventList = new List<pNeedEventListQueues_Result>();

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    needEventList = context.pNeedEventListQueues(eventTypeId, eventDate, schemaId).ToList();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "NeedEventListQueues", exc, new object[]{eventTypeId,eventDate});
            }

            return needEventList;
        }

        /// <summary>
        /// Moves queued requests from one event to another through pMoveEventQueueToEvent. A
        /// failure is logged and reported as not moved.
        /// </summary>
        public bool MoveQueueToEvent(string fromEventId, string toEventId)
        {
            bool move = false;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The procedure returns one boolean row; no row or a null reads as false.
                    move = context.pMoveEventQueueToEvent(fromEventId, toEventId).FirstOrDefault() == true;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "MoveQueueToEvent", exc, new object[] { fromEventId, toEventId });
            }
            return move; // return if event has been moved or not.
        }

        /// <summary>
        /// Removes an event's queue entries with the same procedure that DeleteEvent uses. True
        /// when no exception occurred, false after a logged failure.
        /// </summary>
        public bool DeleteEventQueue(string eventId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pNeedEventQueueDeleteEvent(eventId);
                    return true;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteEventQueue", exc, new object[] { eventId });
            }
            return false;
        }

        /// <summary>
        /// Books a user from the queue through pNeedEventQueueBookUser, passing the source event,
        /// booker, user and new event ids.
        /// </summary>
        public bool NeedEventQueueBookUser(string eventId, string bookerId, string userId, string newEventId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pNeedEventQueueBookUser(eventId, bookerId, userId, newEventId);
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "NeedEventQueueBookUser", exc, new object[] { eventId, bookerId, userId, newEventId });
            }
            return true;
        }

        /// <summary>
        /// Copies only orderBy from evToUpdate onto the stored row and sets ModifyDate to the local
        /// time. An unknown key makes eventToUpdate null, which ends in the catch with false.
        /// </summary>
        public bool UpdateEventOrderBy(tblEvent evToUpdate)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var eventToUpdate = context.tblEvent.Where(x => x.pkId == evToUpdate.pkId).FirstOrDefault();
                    eventToUpdate.orderBy = evToUpdate.orderBy;
                    eventToUpdate.ModifyDate = DateTime.Now;

                    // ApplyCurrentValues finds the tracked entry by the entity's own key. That
                    // entry is this same object, so the values stay as set above and SaveChanges
                    // writes them.
                    context.ApplyCurrentValues(eventToUpdate.EntityKey.EntitySetName, eventToUpdate);

                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventOrderBy", exc, new object[]{evToUpdate});
            }

            return success;
        }

        /// <summary>
        /// Saves all scalar values of a detached event without loading it first. A stub holding
        /// only the key is attached, the caller's values are applied onto it, and SaveChanges
        /// writes the changes.
        /// </summary>
        public bool UpdateEvent(tblEvent eventToUpdate)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // An event that has never been tracked has no EntityKey, so one is built from
                    // pkId with the qualified set name that ApplyCurrentValues reads below.
                    if (eventToUpdate.EntityKey == null)
                    {
                        eventToUpdate.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEvent", "pkId", eventToUpdate.pkId);
                    }

                    // Gives the user reference a key when a user object is set but the reference
                    // has none.
                    if (eventToUpdate.tblUsers != null && eventToUpdate.tblUsersReference.EntityKey == null)
                    {
                        eventToUpdate.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", eventToUpdate.tblUsers.pkId);
                    }

                    // ModifyDate is set on the caller's object, so the caller sees the new stamp
                    // too.
                    eventToUpdate.ModifyDate = DateTime.Now;
                    

                    // The stub carries only pkId and the key. ApplyCurrentValues copies the
                    // caller's scalar values onto it, while navigation properties of eventToUpdate
                    // are not copied by this call.
                    context.Attach(new tblEvent() { pkId = eventToUpdate.pkId, EntityKey = eventToUpdate.EntityKey });
                    context.ApplyCurrentValues(eventToUpdate.EntityKey.EntitySetName, eventToUpdate);
                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEvent", exc, new object[]{eventToUpdate});
            }

            return success;
        }

        /// <summary>
        /// Reloads the event with RetrieveEventWithAllInfo and returns the event classes of its
        /// type. Null when the event, its type or the collection is missing. currEvent itself must
        /// not be null, because this method has no try block.
        /// </summary>
        public List<tblEventClass> ListEventClassesForEvent(tblEvent currEvent)
        {
            tblEvent eventToRetrieveEventClassesFor = RetrieveEventWithAllInfo(currEvent.pkId);
            if (eventToRetrieveEventClassesFor != null && eventToRetrieveEventClassesFor.tblEventType != null && eventToRetrieveEventClassesFor.tblEventType.tblEventClass != null)
            {
                return eventToRetrieveEventClassesFor.tblEventType.tblEventClass.ToList();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern as ListEventClassesForEvent, for the type's addons. Each call reloads the
        /// full event graph, so calling both methods costs two loads.
        /// </summary>
        public List<tblEventAddon> ListEventAddonsForEvent(tblEvent currEvent)
        {
            tblEvent eventToRetrieveEventAddonsFor = RetrieveEventWithAllInfo(currEvent.pkId);
            if (eventToRetrieveEventAddonsFor != null && eventToRetrieveEventAddonsFor.tblEventType != null && eventToRetrieveEventAddonsFor.tblEventType.tblEventAddon != null)
            {
                return eventToRetrieveEventAddonsFor.tblEventType.tblEventAddon.ToList();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Copies event classes from one event type to another through pCopyEventClassToEvent,
        /// recording createdBy. The procedure takes the target type first.
        /// </summary>
        public bool CopyEventClassToEvent(string toEventType, string createdBy, string fromEventType)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pCopyEventClassToEvent(toEventType, createdBy, fromEventType);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CopyEventClassToEvent", exc, new object[] { toEventType, fromEventType });
            }

            return success;
        }

        /// <summary>
        /// Adds an addon with the given addon type and value to an event type through
        /// pAddEventAddon, recording userId.
        /// </summary>
        public bool CreateEventAddon(string fkEventTypeId, int fkEventAddonTypeId, decimal value, string userId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pAddEventAddon(fkEventTypeId, fkEventAddonTypeId, value, userId);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateEventAddon", exc, new object[] { fkEventTypeId, fkEventAddonTypeId, value, userId });
            }

            return success;
        }

        /// <summary>
        /// The addon counterpart of CopyEventClassToEvent, with the same argument order.
        /// </summary>
        public bool CopyEventAddonToEvent(string toEventType, string createdBy, string fromEventType)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pCopyEventAddonToEvent(toEventType, createdBy, fromEventType);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CopyEventAddonToEvent", exc, new object[] { toEventType, fromEventType });
            }

            return success;
        }

        /// <summary>
        /// Returns the addon rows for an event type from pListEventTypeAddons, or null after a
        /// failure.
        /// </summary>
        public List<tblEventAddon> ListEventTypeAddons(string eventTypeId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return context.pListEventTypeAddons(eventTypeId).ToList();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CompetenceDB", "ListEventTypeAddons", exc, new object[] { eventTypeId });
                return null;
            }
        }

        /// <summary>
        /// Inserts a copy of newEvent under a fresh GUID and returns that key through pkid. If a
        /// row with newEvent.pkId already exists, nothing is written, pkid is left unchanged and
        /// the result is still true.
        /// </summary>
        public bool CreateEvent(tblEvent newEvent, ref string pkid)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The check is by key only. An event with the same user, date and type but a
                    // different key is not detected here; CheckIfEventExists tests those columns.
                    var x = context.tblEvent
                        .Where(e => e.pkId == newEvent.pkId)
                        .FirstOrDefault();

                    if (x == null)
                    {
                        // The new key is a new GUID, not newEvent.pkId, so callers must read pkid
                        // to learn it.
                        pkid = Guid.NewGuid().ToString();
                        // Fills the required columns through the generated factory; the two
                        // DateTime.Now calls are taken a moment apart and can differ by a few
                        // ticks.
                        tblEvent evt = tblEvent.CreatetblEvent(pkid, newEvent.dateStart, newEvent.dateEnd, newEvent.row, DateTime.Now, DateTime.Now, newEvent.Count, false);
                        // Only this single-event path copies fkOriginalNeedEventId; the two
                        // list-based creators below leave it unset.
                        evt.fkOriginalNeedEventId = newEvent.fkOriginalNeedEventId;
                        evt.Body = newEvent.Body;
                        evt.orderBy = newEvent.orderBy;
                        evt.Subject = newEvent.Subject;
                        evt.fkRepeaterEventId = newEvent.fkRepeaterEventId;
                        // Foreign keys are set by giving each reference an EntityKey, so the
                        // related type, schema and users do not need to be loaded.
                        evt.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", newEvent.FkEventTypeId);
                        evt.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", newEvent.FkSchemaId);
                        evt.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newEvent.FkUserCreatedById);
                        evt.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newEvent.FkUserId);
                        // An object reference is set only for a non-empty FkObjectId; otherwise
                        // the new event has no object.
                        if (!String.IsNullOrEmpty(newEvent.FkObjectId))
                        {
                            evt.tblObjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblObject", "pkId", newEvent.FkObjectId);
                        }

                        evt.fkSchemaRepeaterItemId = newEvent.fkSchemaRepeaterItemId;
                        evt.originalDateStart = newEvent.originalDateStart;

                        // The template reference is set only for a non-null id; an empty string
                        // would still be used as a key.
                        if (newEvent.FkSchemaRepeaterTemplateId != null)
                        {
                            evt.tblSchemaRepeaterTemplateReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchemaRepeater", "pkId", newEvent.FkSchemaRepeaterTemplateId);
                        }
                        context.AddTotblEvent(evt);

                        context.SaveChanges();
                    }
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateEvent", exc, new object[] { newEvent, pkid });
            }

            return success;
        }

        /// <summary>
        /// Inserts one new event per item in eventList, each under a fresh GUID, and returns the
        /// created entities. Null after a logged failure; an empty input gives an empty list.
        /// </summary>
        public List<tblEvent> CreateEventFromCheckedList(List<tblEvent> eventList)
        {
            Stopwatch stopwatch1 = new Stopwatch();
            stopwatch1.Start();

            List<tblEvent> eventsCreated = new List<tblEvent>();

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    Stopwatch stopwatch2 = new Stopwatch();
                    stopwatch2.Start();

                    // Each item is copied field by field as in CreateEvent, but with no existence
                    // check, so the same input given twice yields two rows.
                    foreach (var newEvent in eventList)
                    {
                        tblEvent evt = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), newEvent.dateStart, newEvent.dateEnd, newEvent.row, DateTime.Now, DateTime.Now, newEvent.Count, false);
                        evt.Body = newEvent.Body;
                        evt.orderBy = newEvent.orderBy;
                        evt.Subject = newEvent.Subject;
                        evt.fkRepeaterEventId = newEvent.fkRepeaterEventId;
                        evt.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", newEvent.FkEventTypeId);
                        evt.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", newEvent.FkSchemaId);
                        evt.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newEvent.FkUserCreatedById);
                        evt.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newEvent.FkUserId);
                        if (!String.IsNullOrEmpty(newEvent.FkObjectId))
                        {
                            evt.tblObjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblObject", "pkId", newEvent.FkObjectId);
                        }

                        evt.fkSchemaRepeaterItemId = newEvent.fkSchemaRepeaterItemId;
                        evt.originalDateStart = newEvent.originalDateStart;

                        if (newEvent.FkSchemaRepeaterTemplateId != null)
                        {
                            evt.tblSchemaRepeaterTemplateReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchemaRepeater", "pkId", newEvent.FkSchemaRepeaterTemplateId);
                        }
                        context.AddTotblEvent(evt);
                        eventsCreated.Add(evt);
                    }

                    // All inserts go in one SaveChanges, which runs in its own transaction, so
                    // either every item is stored or none is.
                    context.SaveChanges();

                    stopwatch2.Stop();
                    stopwatch2.Restart();

                    // A second SaveChanges with no pending changes writes nothing.
                    context.SaveChanges();

                    stopwatch2.Stop();
                }
            }
            catch (Exception exc)
            {
                eventsCreated = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateEventFromList", exc);
            }

            stopwatch1.Stop();

            return eventsCreated;
        }

        /// <summary>
        /// Copies a list of events into schemaId for the user staffNeedsId, shifting start and end
        /// by startDateAddDays. Returns true when all of them were saved in one SaveChanges, and
        /// false after a logged failure.
        /// </summary>
        public bool CreateSaffNeedEventsFromList(List<tblEvent> eventList, string staffNeedsId, string schemaId, TimeSpan startDateAddDays)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    foreach (var newEvent in eventList)
                    {
                        // The shift is a TimeSpan added to both ends. An event from 08:00 to 16:00
                        // with a seven-day shift lands on the same times a week later and keeps
                        // its length.
                        tblEvent evt = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), newEvent.dateStart + startDateAddDays, newEvent.dateEnd + startDateAddDays, newEvent.row, DateTime.Now, DateTime.Now, newEvent.Count, false);
                        evt.Body = newEvent.Body;
                        evt.orderBy = newEvent.orderBy;
                        evt.Subject = newEvent.Subject;
                        evt.fkRepeaterEventId = newEvent.fkRepeaterEventId;
                        evt.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", newEvent.FkEventTypeId);
                        evt.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);
                        evt.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newEvent.FkUserCreatedById);
                        // The user comes from staffNeedsId rather than newEvent.FkUserId, just as
                        // the schema comes from schemaId above.
                        evt.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", staffNeedsId);
                        if (!String.IsNullOrEmpty(newEvent.FkObjectId))
                        {
                            evt.tblObjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblObject", "pkId", newEvent.FkObjectId);
                        }

                        evt.fkSchemaRepeaterItemId = newEvent.fkSchemaRepeaterItemId;
                        evt.originalDateStart = newEvent.originalDateStart;

                        if (newEvent.FkSchemaRepeaterTemplateId != null)
                        {
                            evt.tblSchemaRepeaterTemplateReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchemaRepeater", "pkId", newEvent.FkSchemaRepeaterTemplateId);
                        }
                        context.AddTotblEvent(evt);
                    }
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSaffNeedEventsFromList", exc, new object[]{eventList,staffNeedsId,schemaId});
                return false;
            }
        }

        /// <summary>
        /// Counts in SQL the events that use the given event type. A result of -1 signals a
        /// failure, so callers must test for it before using the count.
        /// </summary>
        public int GetEventTypeCountIfCustom(string eventTypeId)
        {
            int count = 0;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    count = context.tblEvent
                        .Where(e => e.tblEventType.pkId == eventTypeId)
                        .Select(e => e.pkId).Count();
                }
            }
            catch (Exception exc)
            {
                count = -1;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventTypeCountIfCustom", exc, new object[]{eventTypeId});
            }

            return count;
        }

        /// <summary>
        /// Loads one event with the widest set of related data in this class. When the event is
        /// linked to a repeater item, it also loads that repeater with its repeating type into
        /// Repeater. Null when not found or on failure.
        /// </summary>
        public tblEvent RetrieveEventWithAllInfo(string eventId)
        {
            tblEvent theEvent = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        theEvent = context.tblEvent
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblEventType.tblProject")
                            .Include("tblEventType.tblProjectActivity")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblEventType.tblEventClass")
                            .Include("tblEventType.tblEventClass.tblEventClassType")
                            .Include("tblEventType.tblEventAddon")
                            .Include("tblEventType.tblEventAddon.tblEventAddonType")
                            .Include("tblUsers.tblEmployeeGroup")
                            .Include("tblObject.tblObjectGroup")
                            .Include("tblRequestEventMapping")
                            .Include("tblStaffTime")
                            .Include("tblEventUserMapping")
                            .Include("tblAttestedTimes")
                            .Where(e => e.pkId == eventId).FirstOrDefault();

                        // An empty link skips the second query, and a link to a missing repeater
                        // leaves Repeater untouched.
                        if (theEvent != null && !string.IsNullOrEmpty(theEvent.fkSchemaRepeaterItemId))
                        {
                            var repeater = context.tblSchemaRepeater.Include("tblSchemaRepeatingType")
                            .Where(r => r.pkId == theEvent.fkSchemaRepeaterItemId).FirstOrDefault();

                            if (repeater != null)
                            {
                                theEvent.Repeater = repeater;
                            }
                        }

                        // Here Complete runs inside the context block, while the other readers
                        // call it after the context is disposed; for a read-only scope both end
                        // the same way.
                        transaction.Complete();
                    }
                }
            }
            catch (Exception exc)
            {
                theEvent = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetrieveEventWithAllInfo", exc, new object[]{eventId});
            }

            return theEvent;
        }

        /// <summary>
        /// Loads one event with its type, classification, absences, customer, project and project
        /// activity. Null when not found or on failure.
        /// </summary>
        public tblEvent RetriveEventWithEventType(string eventId)
        {
            tblEvent theEvent = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        theEvent = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblEventAbsence")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblEventType.tblProject")
                            .Include("tblEventType.tblProjectActivity")
                            .Where(e => e.pkId == eventId).FirstOrDefault();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                theEvent = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetriveEventWithEventType", exc, new object[] { eventId });
            }

            return theEvent;
        }

        /// <summary>
        /// The lightest single-event read: only the type and its classification are loaded.
        /// </summary>
        public tblEvent RetriveEvent(string eventId)
        {
            tblEvent theEvent = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        theEvent = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Where(e => e.pkId == eventId).FirstOrDefault();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                theEvent = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetriveEvent", exc, new object[] { eventId });
            }

            return theEvent;
        }

        /// <summary>
        /// Loads one event with its user mappings and request mappings, together with their users
        /// and mapping types, plus its type and absence data.
        /// </summary>
        public tblEvent RetriveEventWithEventUsersAndEventType(string eventId)
        {
            tblEvent theEvent = null;

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        theEvent = context.tblEvent
                            .Include("tblEventType")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblEventAbsence")
                            .Include("tblEventAbsence.tblAbsence")
                            .Include("tblEventUserMapping")
                            .Include("tblEventUserMapping.tblUsers")
                            .Include("tblEventType.tblCustomer")
                            .Include("tblEventType.tblProject")
                            .Include("tblEventType.tblProjectActivity")
                            .Include("tblRequestEventMapping")
                            .Include("tblRequestEventMapping.tblUsers")
                            .Include("tblRequestEventMapping.tblRequestEventMappingType")
                            .Where(e => e.pkId == eventId).FirstOrDefault();
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                theEvent = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetriveEventWithEventType", exc, new object[] { eventId });
            }

            return theEvent;
        }
        /// <summary>
        /// Loads one event with its requests and their users, attested times, staff times and
        /// absences, then sets its type from a separate query by FkEventTypeId.
        /// </summary>
        public tblEvent RetriveEventWithRequestMapping(string eventId)
        {
            tblEvent theEvent = null;

            try
            {
                Stopwatch stopWatch1 = new Stopwatch();
                stopWatch1.Start();
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        theEvent = context.tblEvent
                            .Include("tblRequestEventMapping.tblUsers")
                            .Include("tblAttestedTimes")
                            .Include("tblStaffTime")
                            .Include("tblEventAbsence.tblAbsence")
                            .Where(e => e.pkId == eventId).FirstOrDefault();

                        if (theEvent != null)
                        {
                            // The type is fetched without its classification or other relations.
                            // When no type has that key, tblEventType is left as it was loaded.
                            var eventType = context.tblEventType.Where(ev => ev.pkId == theEvent.FkEventTypeId).FirstOrDefault();

                            if (eventType != null)
                            {
                                theEvent.tblEventType = eventType;
                            }
                        }
                    }

                    transaction.Complete();
                }
                stopWatch1.Stop();
            }
            catch (Exception exc)
            {
                theEvent = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetriveEventWithRequestMapping", exc, new object[] { eventId });
            }

            return theEvent;
        }

        /// <summary>
        /// Clears the event's repeater link through pRemoveEventSchemaRepeaterFK. A result of 0
        /// gives false; any other value gives true.
        /// </summary>
        public bool RemoveEventSchemaRepeaterFK(string eventId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var removeFkReturnValue = context.pRemoveEventSchemaRepeaterFK(eventId);
                    if (removeFkReturnValue == 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RemoveEventSchemaRepeaterFK", exc, new object[]{eventId});
                return false;
            }

            return success;
        }
        /// <summary>
        /// Clears fkOriginalNeedEventId through its procedure; the result is true unless the call
        /// throws.
        /// </summary>
        public bool RemoveEventfkOriginalNeedEventId(string eventId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pRemoveEventfkOriginalNeedEventId(eventId);
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RemoveEventfkOriginalNeedEventId", exc, new object[] { eventId });
                return false;
            }

            return success;
        }

        /// <summary>
        /// Swaps the users of two events in one SaveChanges. The result is false when either event
        /// is missing or on failure, and then neither row changes.
        /// </summary>
        public bool EventSwitchBetweenUsers(string firstEventId, string secondEventId)
        {
            bool success = false;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var firstEvent = context.tblEvent.Where(e => e.pkId == firstEventId).FirstOrDefault();
                    var secondEvent = context.tblEvent.Where(e => e.pkId == secondEventId).FirstOrDefault();

                    if (firstEvent != null && secondEvent != null)
                    {
                        // Both user keys are read before either reference changes; reading after
                        // the first assignment would copy the new value back.
                        string eventFk = firstEvent.FkUserId;
                        string packdelFk = secondEvent.FkUserId;

                        // Setting the reference EntityKey changes the foreign key without loading
                        // the users.
                        firstEvent.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", packdelFk);
                        secondEvent.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", eventFk);

                        context.SaveChanges();

                        success = true;
                    }
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "EventChangeUser", exc, new object[] { firstEventId, secondEventId });
                return false;
            }

            return success;
        }

        /// <summary>
        /// Lets pEventChangeUser make the change and returns false when its returnValue is 0. An
        /// empty result makes changeUserReturnValue null, which ends in the catch and also returns
        /// false.
        /// </summary>
        public bool EventChangeUser(string firstEventId, string secondEventId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var changeUserReturnValue = context.pEventChangeUser(firstEventId, secondEventId).FirstOrDefault();

                    if (changeUserReturnValue.returnValue == 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "EventChangeUser", exc, new object[] { firstEventId, secondEventId });
                return false;
            }

            return success;
        }

        /// <summary>
        /// Moves an event to a date and user through pEventMove. The returned value is read but not
        /// tested, so the result is true whenever the procedure returns a row; no row makes the
        /// property access throw, and the result is false.
        /// </summary>
        public bool EventMove(string eventId, DateTime date, string userId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var moveReturnValue = context.pEventMove(eventId, date, userId).FirstOrDefault().returnValue;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "EventMove", exc, new object[] { eventId, date, userId });
                return false;
            }

            return success;
        }

        /// <summary>
        /// Moves an event into another schema through MoveEventToAnotherSchema. A failure returns
        /// false without writing to DBErrorLog.
        /// </summary>
        public bool EventMoveToAnotherSchema(string eventId, string schemaId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.MoveEventToAnotherSchema(eventId, schemaId);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the procedure's returnValue for a request code; -1 on failure, including when
        /// the procedure returns no row.
        /// </summary>
        public int BookEventByRequest(string requestCode)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var result = context.pBookEventByRequest(requestCode);

                    return result.FirstOrDefault().returnValue;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "BookEventByRequest", exc, new object[] { requestCode });
                return -1;
            }
        }

        /// <summary>
        /// Swaps the users of two events and, if that worked, removes the request mapping with code
        /// reqCode. Returns 1 after a swap, 0 when no swap happened and -1 on failure.
        /// </summary>
        public int AllowSwapEventRequest(string sourceEventId, string targetEventId, string reqCode)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    int result = 0;

                    // EventSwitchBetweenUsers saves the swap through its own context before the
                    // request is looked up here, so the two steps are not one transaction.
                    if (EventSwitchBetweenUsers(sourceEventId, targetEventId))
                    {
                        result = 1;

                        var request = context.tblRequestEventMapping.Where(r => r.requestCode == reqCode).FirstOrDefault();
                        // A missing request still yields 1, because the swap has already been
                        // made.
                        if (request != null)
                        {
                            context.DeleteObject(request);
                            context.SaveChanges();
                        }
                    }

                    return result;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AllowSwapEventRequest", exc, new object[] { sourceEventId, targetEventId });
                return -1;
            }
        }

        /// <summary>
        /// Approves a time-off request by code through pAllowTimeOff and returns its returnValue;
        /// -1 on failure or when no row comes back.
        /// </summary>
        public int AllowTimeOff(string requestCode)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var result = context.pAllowTimeOff(requestCode);

                    return result.FirstOrDefault().returnValue;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AllowTimeOff", exc, new object[] { requestCode });
                return -1;
            }
        }

        /// <summary>
        /// Looks for a non-flagged event with the same exact start, user, schema and type as
        /// newEvent, and writes its key to pkid when one is found. A failure returns false, the
        /// same as not found, and leaves pkid unchanged.
        /// </summary>
        public bool CheckIfEventExists(tblEvent newEvent, ref string pkid)
        {
            tblEvent existEvent = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    existEvent = context.tblEvent
                        .Where(e =>
                            e.dateStart == newEvent.dateStart
                            && e.tblUsers.pkId == newEvent.FkUserId 
                            && e.tblSchema.pkId == newEvent.FkSchemaId 
                            && e.tblEventType.pkId == newEvent.FkEventTypeId
                            && e.isDeletedMappedToRepeater == false
                        ).FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[]{newEvent});
                return false;
            }

            // The test runs after the context is closed; only the key of the found row is used.
            if (existEvent != null)
            {
                pkid = existEvent.pkId;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the overtime rows of an event for one user through pDeleteAllOvertimeOnEvent.
        /// </summary>
        public bool DeleteAllOvertimeOnEvent(string eventId, string userId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pDeleteAllOvertimeOnEvent(eventId, userId);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteAllOvertimeOnEvent", exc, new object[] { eventId, userId });
            }

            return success;
        }


        /// <summary>
        /// Returns the event's overtime in minutes from pRetrieveOvertimeByEventId, or 0 when the
        /// call fails.
        /// </summary>
        public int RetrieveOvertimeByEventId(string eventId)
        {
            int overtimeMinutes = 0;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Single throws unless exactly one row comes back, and Value throws when that
                    // row is null. Both are caught, so these cases also return 0.
                    overtimeMinutes = context.pRetrieveOvertimeByEventId(eventId).Single().Value;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetrieveOvertimeByEventId", exc, new object[] { eventId });
            }
            return (overtimeMinutes);
        }

        /// <summary>
        /// Removes the absence data of an event through pRemoveEventAbsence.
        /// </summary>
        public bool RemoveEventAbsence(string eventId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pRemoveEventAbsence(eventId);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RemoveEventAbsence", exc, new object[] { eventId });
            }

            return success;
        }

        /// <summary>
        /// Passes the absence fields and the keys of its event and absence type to
        /// pUpdateEventAddAbsence. Both ea.tblEvent and ea.tblAbsence must be set, or reading their
        /// keys fails and the method returns false.
        /// </summary>
        public bool UpdateEventAddAbsence(tblEventAbsence ea)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    context.pUpdateEventAddAbsence(ea.tblEvent.pkId, ea.tblAbsence.pkId, ea.isWholeEvent, ea.startTime, ea.stopTime, ea.hadOriginEvent, ea.timeInMinutes);
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventAddAbsence", exc, new object[] { ea });
            }

            return success;
        }

        /// <summary>
        /// Returns every tblEventClassType row; the identity Select does not filter anything.
        /// </summary>
        public List<tblEventClassType> ListAllEventTypeClass()
        {
            List<tblEventClassType> classTypes = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    classTypes = context.tblEventClassType.Select(a => a).ToList();
                }
            }
            catch (Exception exc)
            {
                classTypes = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllEventTypeClass", exc, new object[]{ });
            }

            return classTypes;
        }

        /// <summary>
        /// Returns every addon type row, or null after a failure.
        /// </summary>
        public List<tblEventAddonType> ListAllEventAddons()
        {
            List<tblEventAddonType> eventAddons = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    eventAddons = context.tblEventAddonType.Select(a => a).ToList();
                }
            }
            catch (Exception exc)
            {
                eventAddons = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllEventAddons", exc, new object[] { });
            }

            return eventAddons;
        }

        /// <summary>
        /// Returns the event id strings from pListFutureEventsByEventTypeAndUser. The failure log
        /// records no arguments.
        /// </summary>
        public List<string> ListFutureEventsByEventTypeAndUser(string userId, string eventTypeId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    List<string> events = context.pListFutureEventsByEventTypeAndUser(userId, eventTypeId).ToList();
                    return events;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListFutureEventsByEventTypeAndUser", exc, new object[] { });
                return null;
            }
        }
        /// <summary>
        /// Returns every absence type row, or null after a failure.
        /// </summary>
        public List<tblAbsence> ListAllAbsenceTypes()
        {
            List<tblAbsence> absenceTypes = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    absenceTypes = context.tblAbsence.Select(a => a).ToList();
                }
            }
            catch (Exception exc)
            {
                absenceTypes = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllAbsenceTypes", exc, new object[]{ });
            }

            return absenceTypes;
        }

        /// <summary>
        /// Returns the schema rows for a user from pListUserSchemas, or null after a logged
        /// failure.
        /// </summary>
        public List<pListUserSchemas_Result> ListUserSchemas(string userId)
        {
            List<pListUserSchemas_Result> schemas = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    schemas = context.pListUserSchemas(userId).ToList();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListUserSchemas", exc, new object[]{userId});
            }

            return schemas;
        }

        /// <summary>
        /// Converts the user entities to their keys and forwards to the string-list overload. A
        /// null list throws here, outside any try.
        /// </summary>
        public Dictionary<string, string> IsDoubleBookedBulkCheckForBookableItem(tblEvent newEvent, List<tblUsers> UserId, string companyId)
        {
            List<string> userIds = UserId.Select(u => u.pkId).ToList();
            return IsDoubleBookedBulkCheckForBookableItem(newEvent, userIds, companyId);
        }

        /// <summary>
        /// Builds a map from user key to warning text for the users mapped to an existing company
        /// event that overlaps newEvent in time. An empty map means no clash was found or the check
        /// failed early.
        /// </summary>
        public Dictionary<string, string> IsDoubleBookedBulkCheckForBookableItem(tblEvent newEvent, List<string> UserId, string companyId)
        {
            Dictionary<string, string> userIds = new Dictionary<string, string>();

            List<tblEvent> events = null;
            tblEventType standardEventType = null;
            tblEvent thatEvent = null;

            // Candidates are events starting up to one day before or after newEvent.dateStart. For
            // a start at 10:00 the window runs from 10:00 the day before to 10:00 the day after,
            // so events from the previous day are still compared.
            DateTime searchStartDate = newEvent.dateStart.AddDays(-1);
            DateTime searchEndDate = newEvent.dateStart.AddDays(1);

            // A key is assigned when newEvent has none, so the query's e.pkId != newEvent.pkId
            // test compares against a real value; the new GUID matches no stored row. This changes
            // the caller's object.
            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The company is taken from the event type. Events with classification
                        // pkId 8, 6, 7 or 14, flagged events and events on inactive schemas are
                        // dropped before any time comparison.
                        events = context.tblEvent.Include("tblEventUserMapping")
                                                 .Include("tblEventUserMapping.tblUsers")
                                                 .Include("tblEventType")
                                                 .Include("tblSchema.tblStation")
                                                 .Include("tblEventType.tblEventTypeClassification")
                                                 .Include("tblObject")
                                            .Where(e => 
                                                   e.dateStart >= searchStartDate 
                                                && e.dateStart <= searchEndDate 
                                                && e.tblEventType.tblCompany.pkId == companyId 
                                                && e.pkId != newEvent.pkId 
                                                && (e.tblEventType.tblEventTypeClassification.pkId != 8
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 6
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 7
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 14)
                                                 && e.isDeletedMappedToRepeater == false
                                                 && e.tblSchema.active == true
                                            ).ToList();

                        // newEvent.tblEventType must be set. Its TimeStart is used directly when
                        // present; otherwise the type is reloaded by its key to get the times.
                        if (newEvent.tblEventType.TimeStart.HasValue)
                        {
                            standardEventType = newEvent.tblEventType;
                        }
                        else
                        {
                            standardEventType = context.tblEventType.Where(et => et.pkId == newEvent.tblEventType.pkId).FirstOrDefault();
                        }

                        foreach (var evt in events)
                        {
                            // Both intervals come from the type's TimeStart and TimeEnd placed on
                            // each event's dateStart, and any positive result from
                            // GetOverlapingMinutes counts as a clash. A type without TimeStart or
                            // TimeEnd throws here and ends the whole check in the catch.
                            DateTime[] existingEventDateTimes = DateHelper.CreateDateObjects(evt.tblEventType.TimeStart.Value, evt.tblEventType.TimeEnd.Value, evt.dateStart);
                            DateTime[] newEventDateTimes = DateHelper.CreateDateObjects(standardEventType.TimeStart.Value, standardEventType.TimeEnd.Value, newEvent.dateStart);

                            if (DateHelper.GetOverlapingMinutes(existingEventDateTimes, newEventDateTimes) > 0)
                            {
                                thatEvent = evt;
                                string alertText = "";

                                string displayDateLable = thatEvent.tblEventType.DisplayDateLable;
                                string stationName = thatEvent.tblSchema.tblStation.name;
                                string schemaName = thatEvent.tblSchema.name;

                                 // A clash with a time-off event gets the message that names that
                                 // event's user; any other clash gets the message with date label,
                                 // station and schema.
                                 if (thatEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF)
                                 {
                                    alertText = string.Format("Kan ej boka passet, {1} ska vara ledig {0}.", displayDateLable, thatEvent.tblUsers.FullName);
                                 }
                                 else
                                 {
                                     alertText = string.Format("Det finns redan ett pass ({0} {1}/{2} ) med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", displayDateLable, stationName, schemaName);
                                 }

                                // Every user mapped to the clashing event gets the message. A user
                                // already in the map keeps the first message, so each user has one
                                // entry.
                                if (evt.tblEventUserMapping != null)
                                {
                                    foreach (var item in evt.tblEventUserMapping.ToList())
                                    {
                                        if (!userIds.ContainsKey(item.tblUsers.pkId))
                                            userIds.Add(item.tblUsers.pkId, alertText);
                                    }
                                }
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                // After a failure the entries gathered so far are returned.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
            }

            return userIds;
        }

        /// <summary>
        /// Entity-list form that forwards the user keys to the overload below.
        /// </summary>
        public Dictionary<string, string> IsDoubleBookedByEventUserMappingBulkCheck(tblEvent newEvent, List<tblUsers> UserId, string companyId)
        {
            List<string> userIds = UserId.Select(u => u.pkId).ToList();
            return IsDoubleBookedByEventUserMappingBulkCheck(newEvent, userIds, companyId);
        }

        /// <summary>
        /// The same check as IsDoubleBookedBulkCheckForBookableItem, but only events with at least
        /// one user mapping are loaded, so the mapping loop below needs no null check.
        /// </summary>
        public Dictionary<string, string> IsDoubleBookedByEventUserMappingBulkCheck(tblEvent newEvent, List<string> UserId, string companyId)
        {
            Dictionary<string, string> userIds = new Dictionary<string, string>();

            List<tblEvent> events = null;
            tblEventType standardEventType = null;
            tblEvent thatEvent = null;

            // The same one-day window on each side of the new start as in the other bulk checks.
            DateTime searchStartDate = newEvent.dateStart.AddDays(-1);
            DateTime searchEndDate = newEvent.dateStart.AddDays(1);

            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        events = context.tblEvent.Include("tblEventUserMapping")
                                                 .Include("tblEventUserMapping.tblUsers")
                                                 .Include("tblEventType")
                                                 .Include("tblSchema.tblStation")
                                                 .Include("tblEventType.tblEventTypeClassification")
                                                 .Include("tblObject")
                                            .Where(e => 
                                                   e.dateStart >= searchStartDate 
                                                && e.dateStart <= searchEndDate 
                                                && e.tblEventType.tblCompany.pkId == companyId 
                                                && e.pkId != newEvent.pkId
                                                && e.tblEventUserMapping.Count > 0
                                                && (e.tblEventType.tblEventTypeClassification.pkId != 8
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 6
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 7
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 14)
                                                 && e.isDeletedMappedToRepeater == false
                                                 && e.tblSchema.active == true
                                            ).ToList();

                        if (newEvent.tblEventType.TimeStart.HasValue)
                        {
                            standardEventType = newEvent.tblEventType;
                        }
                        else
                        {
                            standardEventType = context.tblEventType.Where(et => et.pkId == newEvent.tblEventType.pkId).FirstOrDefault();
                        }

                        foreach (var evt in events)
                        {
                            DateTime[] existingEventDateTimes = DateHelper.CreateDateObjects(evt.tblEventType.TimeStart.Value, evt.tblEventType.TimeEnd.Value, evt.dateStart);
                            DateTime[] newEventDateTimes = DateHelper.CreateDateObjects(standardEventType.TimeStart.Value, standardEventType.TimeEnd.Value, newEvent.dateStart);

                            if (DateHelper.GetOverlapingMinutes(existingEventDateTimes, newEventDateTimes) > 0)
                            {
                                thatEvent = evt;
                                string alertText = "";

                                string displayDateLable = thatEvent.tblEventType.DisplayDateLable;
                                string stationName = thatEvent.tblSchema.tblStation.name;
                                string schemaName = thatEvent.tblSchema.name;

                                 if (thatEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF)
                                 {
                                    alertText = string.Format("Kan ej boka passet, {1} ska vara ledig {0}.", displayDateLable, thatEvent.tblUsers.FullName);
                                 }
                                 else
                                 {
                                     alertText = string.Format("Det finns redan ett pass ({0} {1}/{2} ) med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", displayDateLable, stationName, schemaName);
                                 }

                                // Each mapped user of a clashing event keeps the first message
                                // found for them.
                                foreach (var item in evt.tblEventUserMapping)
                                {
                                    if (!userIds.ContainsKey(item.tblUsers.pkId))
                                        userIds.Add(item.tblUsers.pkId, alertText);
                                }
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
            }

            return userIds;
        }

        /// <summary>
        /// Entity-list form that forwards the user keys to the overload below.
        /// </summary>
        public Dictionary<string, string> IsDoubleBookedBulkCheck(tblEvent newEvent, List<tblUsers> UserId, string companyId)
        {
            List<string> userIds = UserId.Select(u => u.pkId).ToList();
            return IsDoubleBookedBulkCheck(newEvent, userIds, companyId);
        }

        /// <summary>
        /// Same window and filters as the bookable-item check, but each clash is recorded under the
        /// clashing event's own FkUserId instead of its mapped users.
        /// </summary>
        public Dictionary<string, string> IsDoubleBookedBulkCheck(tblEvent newEvent, List<string> UserId, string companyId)
        {
            Dictionary<string, string> userIds = new Dictionary<string, string>();

            List<tblEvent> events = null;
            tblEventType standardEventType = null;
            tblEvent thatEvent = null;

            DateTime searchStartDate = newEvent.dateStart.AddDays(-1);
            DateTime searchEndDate = newEvent.dateStart.AddDays(1);

            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // tblUsers is included because the time-off message reads the clashing
                        // event's user name.
                        events = context.tblEvent.Include("tblEventType")
                                                 .Include("tblEventType.tblEventTypeClassification")
                                                 .Include("tblSchema.tblStation")
                                                 .Include("tblUsers")
                                            .Where(e => 
                                                   e.dateStart >= searchStartDate 
                                                && e.dateStart <= searchEndDate 
                                                && e.tblEventType.tblCompany.pkId == companyId 
                                                && e.pkId != newEvent.pkId 
                                                && (e.tblEventType.tblEventTypeClassification.pkId != 8
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 6
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 7
                                                 && e.tblEventType.tblEventTypeClassification.pkId != 14)
                                                 && e.isDeletedMappedToRepeater == false
                                                 && e.tblSchema.active == true
                                            ).ToList();

                        if (newEvent.tblEventType.TimeStart.HasValue)
                        {
                            standardEventType = newEvent.tblEventType;
                        }
                        else
                        {
                            standardEventType = context.tblEventType.Where(et => et.pkId == newEvent.tblEventType.pkId).FirstOrDefault();
                        }

                        foreach (var evt in events)
                        {
                            DateTime[] existingEventDateTimes = DateHelper.CreateDateObjects(evt.tblEventType.TimeStart.Value, evt.tblEventType.TimeEnd.Value, evt.dateStart);
                            DateTime[] newEventDateTimes = DateHelper.CreateDateObjects(standardEventType.TimeStart.Value, standardEventType.TimeEnd.Value, newEvent.dateStart);

                            if (DateHelper.GetOverlapingMinutes(existingEventDateTimes, newEventDateTimes) > 0)
                            {
                                thatEvent = evt;
                                string alertText = "";

                                string displayDateLable = thatEvent.tblEventType.DisplayDateLable;
                                string stationName = thatEvent.tblSchema.tblStation.name;
                                string schemaName = thatEvent.tblSchema.name;

                                 if (thatEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF)
                                 {
                                    alertText = string.Format("Kan ej boka passet, {1} ska vara ledig {0}.", displayDateLable, thatEvent.tblUsers.FullName);
                                 }
                                 else
                                 {
                                     alertText = string.Format("Det finns redan ett pass ({0} {1}/{2} ) med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", displayDateLable, stationName, schemaName);
                                 }

                                // At most one entry per event owner; later clashes for the same
                                // owner are ignored.
                                if (!userIds.ContainsKey(evt.FkUserId))
                                    userIds.Add(evt.FkUserId, alertText);
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
            }

            return userIds;
        }

        /// <summary>
        /// Checks one user's calendar. Returns true, with pkid and doubleBookingText set, when
        /// another event of newEvent's user overlaps it; false when none does or on failure.
        /// </summary>
        public bool IsDoubleBooked(tblEvent newEvent, ref string pkid, ref string doubleBookingText)
        {
            List<tblEvent> events = null;
            tblEventType standardEventType = null;
            tblEvent thatEvent = null;

            DateTime searchStartDate = newEvent.dateStart.AddDays(-1);
            DateTime searchEndDate = newEvent.dateStart.AddDays(1);

            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Unlike the bulk checks, the SQL filter is the event's user alone;
                        // company and classification are not tested in the query.
                        events = context.tblEvent.Include("tblEventType").Include("tblSchema.tblStation")
                                            .Where(e => e.dateStart >= searchStartDate && e.dateStart <= searchEndDate && e.tblUsers.pkId == newEvent.FkUserId && e.pkId != newEvent.pkId && e.isDeletedMappedToRepeater == false)
                                            .ToList();

                        if (events != null)
                        {
                            // Active schema and the excluded request and ghost classifications are
                            // tested in memory; the Includes above load the schema and type this
                            // needs.
                            events = events.Where(e => e.tblSchema.active == true
                                && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_AVALIABLE
                                && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_HOLIDAY
                                && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.USER_REQUEST_NOT_AVALIABLE
                                && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.GHOST_EVENT
                            ).ToList();
                        }

                        // newEvent.tblEventType must be set; when its TimeStart is null the type
                        // is reloaded by key.
                        if (newEvent.tblEventType != null && newEvent.tblEventType.TimeStart != null)
                        {
                            standardEventType = newEvent.tblEventType;
                        }
                        else
                        {
                            standardEventType = context.tblEventType.Where(et => et.pkId == newEvent.tblEventType.pkId).FirstOrDefault();
                        }

                        if (events != null)
                        {
                            // The resolved type is stored on newEvent before its WorkStartDateTime
                            // and WorkEndDateTime are read below.
                            newEvent.tblEventType = standardEventType;
                            // A coarse prefilter in which touching intervals pass: an existing
                            // event ending at 12:00 and a new one starting at 12:00 both pass
                            // here, and the minute check below decides.
                            var overlappingEvents = events.Where(e => e.WorkEndDateTime >= newEvent.WorkStartDateTime && e.WorkStartDateTime <= newEvent.WorkEndDateTime).ToList();

                            // When the prefilter keeps an event, the first one with real overlap
                            // is chosen below.
                            if (overlappingEvents.Count > 0)
                            {
                                foreach (tblEvent evt in overlappingEvents)
                                {

                                    DateTime[] existingEventDateTimes = DateHelper.CreateDateObjects(evt.tblEventType.TimeStart.Value, evt.tblEventType.TimeEnd.Value, evt.dateStart);
                                    DateTime[] newEventDateTimes = DateHelper.CreateDateObjects(standardEventType.TimeStart.Value, standardEventType.TimeEnd.Value, newEvent.dateStart);
                                    // The first overlapping event ends the search. The key test
                                    // repeats, in memory, the SQL exclusion of newEvent itself.
                                    if (DateHelper.GetOverlapingMinutes(existingEventDateTimes, newEventDateTimes) > 0 && evt.pkId != newEvent.pkId)
                                    {
                                        thatEvent = evt;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // When the prefilter leaves nothing, the scope is completed and
                                // false is returned at once.
                                transaction.Complete();
                                return false;
                            }
                        }
                    }

                    transaction.Complete();
                }

                // The message is built after the scope and context are closed, from data loaded by
                // the Includes.
                if (thatEvent != null)
                {
                    pkid = thatEvent.pkId;

                    // Okänd is the default text used when reading the labels fails. That failure
                    // is logged, but the clash is still reported.
                    string displayDateLable = "Okänd";
                    string stationName = "Okänd";
                    string schemaName = "Okänd";

                    try
                    {
                        pkid = thatEvent.pkId;

                        displayDateLable = thatEvent.tblEventType.DisplayDateLable;
                        stationName = thatEvent.tblSchema.tblStation.name;
                        schemaName = thatEvent.tblSchema.name;
                    }
                    catch (Exception exc)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                    }

                    if (thatEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF)
                    {
                        // This form of the time-off message does not name the user, unlike the
                        // other checks.
                        doubleBookingText = string.Format("Kan ej boka passet, personen ska vara ledig {0}.", displayDateLable);
                    }
                    else
                    {
                        doubleBookingText = string.Format("Det finns redan ett pass ({0} {1}/{2} ) med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", displayDateLable, stationName, schemaName);
                    }

                    return true;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                return false;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the bookable object of newEvent is already used by an overlapping event
        /// within one day of its start. It gives the same outputs as IsDoubleBooked.
        /// </summary>
        public bool IsDoubleBookedByObjectId(tblEvent newEvent, ref string pkid, ref string doubleBookingText)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // With no logged-in web user the check returns false at once, so no clash is reported.
            if (Util.RetriveCurrentWebUser() == null) return false;
            string currentCompanyId = Util.RetriveCurrentWebUser().FkCompanyId;

            List<tblEvent> events = null;
            tblEventType standardEventType = null;
            tblEvent thatEvent = null;

            DateTime searchStartDate = newEvent.dateStart.AddDays(-1);
            DateTime searchEndDate = newEvent.dateStart.AddDays(1);

            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Candidates are events whose tblObject key equals newEvent.FkObjectId;
                        // events without an object never match.
                        events = context.tblEvent
                            .Include("tblEventUserMapping")
                            .Include("tblEventUserMapping.tblUsers")
                            .Include("tblEventType")
                            .Include("tblSchema.tblStation")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblObject")
                            .Where(e => 
                                   e.dateStart >= searchStartDate 
                                && e.dateStart <= searchEndDate
                                && e.tblObject.pkId == newEvent.FkObjectId 
                                && e.pkId != newEvent.pkId 
                                && (e.tblEventType.tblEventTypeClassification.pkId != 8
                                    && e.tblEventType.tblEventTypeClassification.pkId != 6
                                    && e.tblEventType.tblEventTypeClassification.pkId != 7
                                    && e.tblEventType.tblEventTypeClassification.pkId != 14)
                                 && e.isDeletedMappedToRepeater == false
                                 && e.tblSchema.active == true
                            ).ToList();

                        if (newEvent.tblEventType != null && newEvent.tblEventType.TimeStart != null)
                        {
                            standardEventType = newEvent.tblEventType;
                        }
                        else
                        {
                            // Here the fallback lookup uses newEvent.FkEventTypeId, so this check
                            // also runs when newEvent carries no type object.
                            standardEventType = context.tblEventType.Where(et => et.pkId == newEvent.FkEventTypeId).FirstOrDefault();
                        }

                        if (events != null)
                        {
                            foreach (tblEvent evt in events)
                            {
                                DateTime[] existingEventDateTimes = DateHelper.CreateDateObjects(evt.tblEventType.TimeStart.Value, evt.tblEventType.TimeEnd.Value, evt.dateStart);
                                DateTime[] newEventDateTimes = DateHelper.CreateDateObjects(standardEventType.TimeStart.Value, standardEventType.TimeEnd.Value, newEvent.dateStart);
                                if (DateHelper.GetOverlapingMinutes(existingEventDateTimes, newEventDateTimes) > 0)
                                {
                                    thatEvent = evt;
                                    break;
                                }
                            }
                        }

                        stopWatch.Stop();
                    }

                    transaction.Complete();
                }

                if (thatEvent != null)
                {
                    pkid = thatEvent.pkId;

                    string displayDateLable = "Okänd";
                    string stationName = "Okänd";
                    string schemaName = "Okänd";

                    try
                    {
                        pkid = thatEvent.pkId;

                        displayDateLable = thatEvent.tblEventType.DisplayDateLable;
                        stationName = thatEvent.tblSchema.tblStation.name;
                        schemaName = thatEvent.tblSchema.name;
                    }
                    catch (Exception exc)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                    }

                    // The time-off message names the user of the clashing event, loaded by the
                    // tblUsers Include.
                    if (thatEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF)
                    {
                        doubleBookingText = string.Format("Kan ej boka passet, {1} ska vara ledig {0}.", displayDateLable, thatEvent.tblUsers.FullName);
                    }
                    else
                    {
                        doubleBookingText = string.Format("Det finns redan ett pass ({0} {1}/{2} ) med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", displayDateLable, stationName, schemaName);
                    }

                    return true;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same as IsDoubleBookedByObjectId, but the candidates are events that userId owns or is
        /// mapped to through tblEventUserMapping.
        /// </summary>
        public bool IsDoubleBookedByEventUserMapping(tblEvent newEvent, string userId, ref string pkid, ref string doubleBookingText)
        {
            List<tblEvent> events = null;
            tblEventType standardEventType = null;
            tblEvent thatEvent = null;

            DateTime searchStartDate = newEvent.dateStart.AddDays(-1);
            DateTime searchEndDate = newEvent.dateStart.AddDays(1);

            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                var transactionScopeOptions = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted
                };

                using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionScopeOptions))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The user test accepts either a mapping row for userId (the first mapping
                        // compared back to userId) or the event's own user.
                        events = context.tblEvent
                            .Include("tblEventUserMapping")
                            .Include("tblEventUserMapping.tblUsers")
                            .Include("tblEventType")
                            .Include("tblSchema.tblStation")
                            .Include("tblEventType.tblEventTypeClassification")
                            .Include("tblUsers")
                            .Include("tblObject")
                            .Where(e => 
                                   e.dateStart >= searchStartDate 
                                && e.dateStart <= searchEndDate 
                                && (e.tblEventUserMapping.FirstOrDefault(p => p.tblUsers.pkId == userId).tblUsers.pkId == userId || e.tblUsers.pkId == userId) 
                                && e.pkId != newEvent.pkId && (e.tblEventType.tblEventTypeClassification.pkId != 8
                                                                && e.tblEventType.tblEventTypeClassification.pkId != 6
                                                                && e.tblEventType.tblEventTypeClassification.pkId != 7
                                                                && e.tblEventType.tblEventTypeClassification.pkId != 14)
                                 && e.isDeletedMappedToRepeater == false
                                 && e.tblSchema.active == true
                            ).ToList();

                        if (newEvent.tblEventType != null && newEvent.tblEventType.TimeStart != null)
                        {
                            standardEventType = newEvent.tblEventType;
                        }
                        else
                        {
                            // Fallback type lookup by FkEventTypeId, as in the object check.
                            standardEventType = context.tblEventType.Where(et => et.pkId == newEvent.FkEventTypeId).FirstOrDefault();
                        }
                        if (events != null)
                        {
                            foreach (tblEvent evt in events)
                            {
                                DateTime[] existingEventDateTimes = DateHelper.CreateDateObjects(evt.tblEventType.TimeStart.Value, evt.tblEventType.TimeEnd.Value, evt.dateStart);
                                DateTime[] newEventDateTimes = DateHelper.CreateDateObjects(standardEventType.TimeStart.Value, standardEventType.TimeEnd.Value, newEvent.dateStart);
                                if (DateHelper.GetOverlapingMinutes(existingEventDateTimes, newEventDateTimes) > 0)
                                {
                                    thatEvent = evt;
                                    break;
                                }
                            }
                        }
                    }

                    transaction.Complete();
                }

                if (thatEvent != null)
                {
                    pkid = thatEvent.pkId;

                    string displayDateLable = "Okänd";
                    string stationName = "Okänd";
                    string schemaName = "Okänd";

                    try
                    {
                        pkid = thatEvent.pkId;

                        displayDateLable = thatEvent.tblEventType.DisplayDateLable;
                        stationName = thatEvent.tblSchema.tblStation.name;
                        schemaName = thatEvent.tblSchema.name;
                    }
                    catch (Exception exc)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                    }

                    if (thatEvent.tblEventType.FkEventTypeClassificationId == (int)Constants.EventTypeClassification.TIME_OFF)
                    {
                        doubleBookingText = string.Format("Kan ej boka passet, {1} ska vara ledig {0}.", displayDateLable, thatEvent.tblUsers.FullName);
                    }
                    else
                    {
                        doubleBookingText = string.Format("Det finns redan ett pass ({0} {1}/{2} ) med överlappande tidsintervall.<br/>Dubbelbokningar är ej tillåtna.", displayDateLable, stationName, schemaName);
                    }

                    return true;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                return false;
            }

            return false;
        }

        /// <summary>
        /// Decides whether newEvent's type is still needed in its schema. It returns true when the
        /// staff-need events contain that type more times than it is already booked, or, when
        /// nothing is booked, whenever the need contains it at all. A failure also returns false.
        /// </summary>
        public bool IsNotOverstaffedSchema(tblEvent newEvent, ref string pkid, ref string overstaffedSchemaText, string staffneedsdynamicuserId, string staffneedsuserId)
        {
            // Booked events are read one day before and after the start.
            // GetEventFromDateIdAndSchema uses strict bounds, so events exactly at those ends are
            // not counted.
            DateTime startTime = newEvent.dateStart.AddDays(-1);
            DateTime endTime = newEvent.dateStart.AddDays(1);

            tblEventType currentEvent = newEvent.tblEventType;
            // The weekday name in the current culture, matched against the same format inside
            // GetEventFromDayofWeekdAndUserIdInclAvaliableEvents.
            string dayOfWeek = newEvent.dateStart.ToString("dddd");

            // The text is set before any check, so callers receive it whatever the result.
            overstaffedSchemaText = "Det finns inget behov av detta pass, kan ej överbemanna schemat.";

            // Gives newEvent a key when it has none; this changes the caller's object.
            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                // Booked events leave out those of staffneedsdynamicuserId, whose events are read
                // as one of the need lists below. A null result from the schema read ends in the
                // catch and returns false.
                var storedEvents = GetEventFromDateIdAndSchema(startTime, endTime, newEvent.FkSchemaId).Where(e => e.FkUserId != staffneedsdynamicuserId).ToList();
                List<tblEvent> staticStaffNeedEvents = GetEventFromDateIdAndUserIdInclAvaliableEvents(startTime, endTime, staffneedsdynamicuserId, newEvent.FkSchemaId).ToList();
                List<tblEvent> dynamicStaffNeedEvents = GetEventFromDayofWeekdAndUserIdInclAvaliableEvents(dayOfWeek, staffneedsuserId, newEvent.FkSchemaId).ToList();

                // With no need events of either kind the booking is refused.
                if (staticStaffNeedEvents.Count == 0 && dynamicStaffNeedEvents.Count == 0) return false;

                // Both helpers concatenate the two need lists, so the order in which the lists are
                // passed does not change the result.
                if (storedEvents.Any())
                    return LoopThroughStoredEvent(currentEvent, storedEvents, dynamicStaffNeedEvents, staticStaffNeedEvents);
                return LoopThroughEvents(currentEvent, dynamicStaffNeedEvents, staticStaffNeedEvents);
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                return false;
            }
        }

                /// <summary>
        /// Loopar igenom alla events som inte redan är bokade. Returnerar true då eventet ska bokas. Returnerar false om inte.
        /// </summary>
        /// <param name="currentEvent"></param>
        /// <param name="staticStaffNeedEvents">Statiska behov</param>
        /// <param name="dynamicStaffNeedEvents">Dynamiska behov</param>
        /// <returns></returns>
        private static bool LoopThroughEvents(tblEventType currentEvent, IEnumerable<tblEvent> staticStaffNeedEvents, IEnumerable<tblEvent> dynamicStaffNeedEvents)
        {
            // True when any need event, static or dynamic, has the same type key as currentEvent.
            // The loop runs to the end, but the result is the same as stopping at the first match.
            IEnumerable<tblEvent> colMerge = staticStaffNeedEvents.Concat(dynamicStaffNeedEvents);
            bool isAllowed = false;
            foreach (var theEvent in colMerge)
            {
                if (theEvent.FkEventTypeId == currentEvent.pkId)
                {
                    isAllowed = true;
                }
            }
            return isAllowed;
        }

        /// <summary>
        /// Loopar igenom alla events som redan är bokade utöver events som ligger i schemat. Returnerar true då eventet ska bokas. Returnerar false om inte.
        /// </summary>
        /// <param name="currentEvent"></param>
        /// <param name="storedEvents">Bemanningar som redan finns ifyllda i eventet</param>
        /// <param name="staticStaffNeedEvents">Statiska behov som redan finns i schemat</param>
        /// <param name="dynamicStaffNeedEvents">Dynamiska behov som redan finns i schemat</param>
        /// <returns></returns>
        private static bool LoopThroughStoredEvent(tblEventType currentEvent, IEnumerable<tblEvent> storedEvents, IEnumerable<tblEvent> staticStaffNeedEvents, IEnumerable<tblEvent> dynamicStaffNeedEvents)
        {
            IEnumerable<tblEvent> theEvents = staticStaffNeedEvents.Concat(dynamicStaffNeedEvents);
            // Counts booked events of the same type whose Absence.minutes differs from the type's
            // TimeUnit. Bookings where the two are equal are not counted against the need.
            var storedEventCount = storedEvents.Count(storedEvent => storedEvent.FkEventTypeId == currentEvent.pkId && storedEvent.Absence.minutes != storedEvent.tblEventType.TimeUnit);
            var schemaEventCount = theEvents.Count(staffNeedEvent => staffNeedEvent.FkEventTypeId == currentEvent.pkId);
            // For example, 3 need events of the type and 2 counted bookings give 2 < 3, so booking
            // is allowed; a third counted booking makes it 3 < 3, which is false.
            var isAllowed = (storedEventCount < schemaEventCount);
            return isAllowed;
        }

        /// <summary>
        /// Event-returning variant of the staffing check over a range the caller gives. The list
        /// holds one event: newEvent, a matching need event, or an empty tblEvent meaning booking
        /// should stop. It is empty only when a failure occurs before that event is added.
        /// </summary>
        public List<tblEvent> IsOverstaffedSchema(tblEvent newEvent, ref string pkid, string staffneedsdynamicuserId, string staffneedsuserId, DateTime startTime, DateTime endTime, bool deleteToken)
        {
            tblEvent currEvent = newEvent;
            List<tblEvent> retEvent = new List<tblEvent>();
            // The weekday name uses the current culture, matching the format used by the weekday
            // reader.
            string dayOfWeek = newEvent.dateStart.ToString("dddd");

            if (newEvent.pkId == null)
            {
                newEvent.pkId = Guid.NewGuid().ToString();
            }

            try
            {
                // The same three reads as in IsNotOverstaffedSchema, but over startTime and
                // endTime from the caller instead of one day on each side.
                var storedEvents = GetEventFromDateIdAndSchema(startTime, endTime, newEvent.FkSchemaId).Where(e => e.FkUserId != staffneedsdynamicuserId).ToList();
                var staticStaffNeedEvents = GetEventFromDateIdAndUserIdInclAvaliableEvents(startTime, endTime, staffneedsdynamicuserId, newEvent.FkSchemaId).ToList();
                var dynamicStaffNeedEvents = GetEventFromDayofWeekdAndUserIdInclAvaliableEvents(dayOfWeek, staffneedsuserId, newEvent.FkSchemaId).ToList();

                // With no need events at all newEvent itself is returned, so missing need data
                // does not block booking here, unlike in IsNotOverstaffedSchema.
                if (staticStaffNeedEvents.Count == 0 && dynamicStaffNeedEvents.Count == 0)
                {
                    retEvent.Add(currEvent);
                    return retEvent;
                }

                // Both branches call the tblEvent overloads. The stored branch returns currEvent
                // only when bookings already equal the need count; the other returns a matching
                // need event unless deleteToken is set.
                retEvent.Add(storedEvents.Any() ? LoopThroughStoredEvent(currEvent, storedEvents, dynamicStaffNeedEvents, staticStaffNeedEvents) 
                                                : LoopThroughEvents(currEvent, dynamicStaffNeedEvents, staticStaffNeedEvents, deleteToken));
                return retEvent;
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, new object[] { newEvent });
                return retEvent;
            }
        }

        /// <summary>
        /// Loopar igenom alla events som inte redan är bokade. Returnerar tomt event om bokande ska avbrytas. Returnerar ifyllt event om eventet ska bokas.
        /// </summary>
        /// <param name="currentEvent"></param>
        /// <param name="staticStaffNeedEvents">Statiska behov</param>
        /// <param name="dynamicStaffNeedEvents">Dynamiska behov</param>
        /// <param name="deleteToken">Token som visar om eventet ska avbokas</param>
        /// <returns></returns>
        private static tblEvent LoopThroughEvents(tblEvent currentEvent, IEnumerable<tblEvent> staticStaffNeedEvents, IEnumerable<tblEvent> dynamicStaffNeedEvents, bool deleteToken)
        {
            // With several matching need events the last one wins, because each match overwrites
            // retEvent.
            IEnumerable<tblEvent> theEvents = staticStaffNeedEvents.Concat(dynamicStaffNeedEvents);
            var retEvent = new tblEvent();
            foreach (var theEvent in theEvents)
            {
                // A set deleteToken skips every match, so the result stays the new empty event.
                if (theEvent.FkEventTypeId == currentEvent.tblEventType.pkId && !deleteToken)
                {
                    retEvent = theEvent;
                }
            }
            return retEvent;
        }

        /// <summary>
        /// Loopar igenom alla events som redan är bokade utöver events som ligger i schemat. Returnerar tomt event om bokande ska avbrytas. Returnerar ifyllt event om eventet ska bokas.
        /// </summary>
        /// <param name="currentEvent"></param>
        /// <param name="storedEvents">Bemanningar som redan finns ifyllda i eventet</param>
        /// <param name="staticStaffNeedEvents">Statiska behov som redan finns i schemat</param>
        /// <param name="dynamicStaffNeedEvents">Dynamiska behov som redan finns i schemat</param>
        /// <returns></returns>
        private static tblEvent LoopThroughStoredEvent(tblEvent currentEvent, IEnumerable<tblEvent> storedEvents, IEnumerable<tblEvent> staticStaffNeedEvents, IEnumerable<tblEvent> dynamicStaffNeedEvents)
        {
            IEnumerable<tblEvent> theEvents = staticStaffNeedEvents.Concat(dynamicStaffNeedEvents);
            var retEvent = new tblEvent();
            // These counts include every booked event of the type, with no absence test, unlike
            // the bool overload.
            var storedEventCount = storedEvents.Count(storedEvent => storedEvent.FkEventTypeId == currentEvent.tblEventType.pkId);
            var schemaEventCount = theEvents.Count(staffNeedEvent => staffNeedEvent.FkEventTypeId == currentEvent.tblEventType.pkId);
            // For example, 2 needs and 2 bookings return currentEvent, while 1 or 3 bookings
            // return the empty event.
            if (storedEventCount == schemaEventCount)
            {
                retEvent = currentEvent;
            }
            return retEvent;
        }
    }
}
