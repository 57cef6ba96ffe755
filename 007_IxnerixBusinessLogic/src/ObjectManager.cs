/*
 * Business layer for bookable objects and their events: each public method adds a cache step
 * around a call to the singleton ObjectManger data layer, SchemaManager or EventDB. Reads take a
 * cached value by a key built from the method name and ids, and they load and store the value on a
 * miss. Writes first delete the cache entries their change would make stale, mostly through
 * CleraCache, and then call the data layer. Wizard bookings run in this order: build an event
 * type, save it to get its key, expand it into one event per day and per object, drop double
 * bookings and save the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessObject.Taxiwizard;

namespace Ixnerix.BusinessLogic
{
    public class ObjectManager
    {
        /// <summary>
        /// Clears the shared company caches with no user entry; CleraCache falls back to
        /// Util.CompanyId() for the company.
        /// </summary>
        private void CleraCache()
        {
            CleraCache(string.Empty, string.Empty);
        }

        /// <summary>
        /// An empty userId skips the per-user entry, and an empty companyId is replaced by the
        /// current company. The StartsWith deletions also remove keys that carry extra suffixes,
        /// such as GetObjectListFromCompanyId keys with an optinalCacheKey or per-date event keys.
        /// The cross-company object list is cleared on every call.
        /// </summary>
        private void CleraCache(string userId, string companyId)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                CacheManager.DeleteCache("user_" + userId);
            }

            if (string.IsNullOrEmpty(companyId))
            {
                companyId = Util.CompanyId();
            }

            CacheManager.DeleteCache("RetriveSystemObjectFromCompanyId_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetObjectListFromCompanyId_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetObjectAllListFromCompanyId_" + companyId);
            CacheManager.DeleteCache("GetObjectListFromAllCompanys");

            CacheManager.DeleteCache("GetEventTypeFromCompanyId_" + companyId);
            CacheManager.DeleteCacheStartsWith("RetriveEvent_" + companyId);
            CacheManager.DeleteCacheStartsWith("RetriveEventWithEventType_" + companyId);
            CacheManager.DeleteCacheStartsWith("RetriveEventWithEventUsersAndEventType_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetObjectIdListFromSchemaRepeaterId_" + companyId);

            CacheManager.DeleteCacheStartsWith("GetObjectEventsFromDateAndCompanyId_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetObjectEventsAndFullInfoFromDateAndSchemaId_" + companyId);
        }


        public tblObject RetriveObjectFromObjectnameOrTele(string objectObjectnameOrTele)
        {
            return ObjectManger.Instance.RetriveObjectFromObjectnameOrTele(objectObjectnameOrTele);
        }

        public tblObject RetriveObject(string id)
        {
            return this.RetriveObject(id, true);
        }

        /// <summary>
        /// With useCache false the lookup still runs, but the object is always reloaded and the
        /// cache entry is overwritten. A null result is also written to the cache, and on a later
        /// call it reads as a miss again.
        /// </summary>
        public tblObject RetriveObject(string id, bool useCache)
        {
            string key = "RetriveObject_" + id;
            tblObject obj = CacheManager.RetriveCache(key) as tblObject;

            if (obj == null || !useCache)
            {
                obj = ObjectManger.Instance.RetriveObject(id);
                CacheManager.CreateCache(key, obj);
            }

            return obj;
        }

        /// <summary>
        /// Each wizard item becomes a stub tblObject that carries only its pkId, which is enough
        /// for CreateEventsForList to set the object reference. Every wizard event gets its own
        /// event type with room for one user. The type is saved through CreateEventTypeKeepCache,
        /// which fills eventTypePkId by ref. Only when that save succeeds are the events generated
        /// for all items over the wizard's date range. The method returns true once the loop ends,
        /// so the outcome for each event is not passed back to the caller.
        /// </summary>
        public bool CreateEventsForObjectsFromWizard(EventListFromWizard ListOfEvents, List<ItemFromTaxiWizard> bookableItems, string creatorId, string userId, string companyId, string schemaId)
        {
            List<tblObject> bookableItemList = new List<tblObject>();

            SchemaManager sMgr = SchemaManager.Instance;

            foreach (ItemFromTaxiWizard item in bookableItems)
            {
                //Only object id is needed    
                tblObject bookableOject = new tblObject() { pkId = item.pkId };
                bookableItemList.Add(bookableOject);
            }

            foreach (EventFromWizard item in ListOfEvents.eventList)
            {
                string eventTypePkId = "";
                // The KeepCache variant builds the type without clearing any caches. The prefixes
                // deleted after the loop cover the event-type and event caches that the new rows
                // affect.
                tblEventType cEventType = this.CreateGenericEventTypeKeepCache(item.EventStart, item.EventEnd, item.EventName, item.EventDescription, false);
                cEventType.userCount = 1;
                if (sMgr.CreateEventTypeKeepCache(cEventType, companyId, ref eventTypePkId))
                {
                    CreateEventsForList(userId, creatorId, schemaId, eventTypePkId,
                                        ListOfEvents.CreateFromDate, ListOfEvents.CreateToDate, bookableItemList, cEventType);
                }
            }

            // Cleared once after all event types and events are written, rather than once per
            // wizard event.
            CacheManager.DeleteCacheStartsWith(new List<string>() {"GetEventTypeFromCompanyId_" + companyId,
                                                                    "GetObjectEventsAndFullInfoFromDateAndSchemaId_" + companyId,
                                                                    "GetObjectEventsFromDateAndCompanyId_" + companyId,
                                                                    "GetObjectEventsFromDateAndCompanyId_" + companyId});
            return true;
        }

        public List<tblEventUserMapping> RetrieveEventUsers(tblEvent evt)
        {
            string key = "RetriveEventUsers_" + evt.pkId;
            List<tblEventUserMapping> EvtUsr = CacheManager.RetriveCache(key) as List<tblEventUserMapping>;

            // Event users are cached by event id and are not removed by CleraCache; the booking
            // and removal methods delete this entry for the affected event.
            if (EvtUsr == null)
            {
                EvtUsr = ObjectManger.Instance.RetrieveEventUsers(evt);
                CacheManager.CreateCache(key, EvtUsr);
            }

            return EvtUsr;
        }

        /// <summary>
        /// Builds one event per calendar day per object. Days step from CreateFromDate while the
        /// date is not later than CreateToDate, and the time of day counts in that comparison. For
        /// example, 1 to 3 January with two objects gives six events. If the end is 3 January 09:00
        /// and the start is 1 January 10:00, the loop stops after 2 January. An end before the
        /// start gives an empty list.
        /// </summary>
        public bool CreateEventsForList(string userId, string creatorId, string schemaId, string cEventTypePkId,
                                        DateTime CreateFromDate, DateTime CreateToDate, List<tblObject> bookableItemList, tblEventType tmpEventType)
        {
            string companyId = Util.CompanyId();
            List<tblEvent> eventList = new List<tblEvent>();
            DateTime endDate = CreateToDate;
            DateTime startDate = CreateFromDate;

            for (DateTime teventDate = startDate; teventDate <= endDate; teventDate = teventDate.AddDays(1))
            {
                foreach (tblObject bookbleObject in bookableItemList)
                {
                    //Create events (forget timestamp as this events are bulk generated)
                    tblEvent cEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(),
                               teventDate.Date, teventDate.Date, 0, DateTime.Now, DateTime.Now, 1, false);

                    cEvent.Body = "normal";
                    cEvent.orderBy = 0;
                    cEvent.Subject = "normal";
                    // References are set through EntityKey, so the related rows are linked by
                    // primary key without being loaded.
                    cEvent.tblEventTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventType", "pkId", cEventTypePkId);
                    cEvent.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);

                    cEvent.tblUsersCreateByReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", creatorId);
                    cEvent.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                    cEvent.tblObjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblObject", "pkId", bookbleObject.pkId);

                    //Check doublebooking for client backend level.
                    cEvent.originalDateStart = teventDate.Date;

                    eventList.Add(cEvent);
                }
            }

            // The bulk check returns the events that are left after double bookings on the same
            // object in the date range are removed. Only these are saved.
            List<tblEvent> cleanedList = SchemaManager.Instance.IsDoubledBookedByObjectIdBulkCheck(eventList, companyId, CreateFromDate, CreateToDate);

            return EventDB.Instance.CreateEventFromCheckedList(cleanedList) != null;
        }

        /// <summary>
        /// Builds an unsaved event type from a start and end time of day, without touching the
        /// cache. TimeUnit is the length of the span in minutes minus the break.
        /// </summary>
        private tblEventType CreateGenericEventTypeKeepCache(TimeSpan startTime, TimeSpan endTime, string name, string description, bool isCustom)
        {
            tblEventType cEventType = new tblEventType();
            cEventType.IsCustom = isCustom;
            cEventType.TimeStart = startTime;
            cEventType.TimeEnd = endTime;
            cEventType.Name = name;
            cEventType.Color = "2B9600";
            cEventType.isActive = true;
            cEventType.tblEventTypeClassification = new tblEventTypeClassification() { pkId = 9 };
            cEventType.BreakInMinutes = 0;

            TimeSpan tBreakStartTime = startTime;

            cEventType.Alias = description;

            DateTime callTimeStart;
            // The TimeSpan is formatted as text, for example "2001-01-01 22:00:00", so that it can
            // be parsed onto a fixed date. If parsing fails, the out value is DateTime.MinValue.
            DateTime.TryParse("2001-01-01 " + cEventType.TimeStart, out callTimeStart);
            DateTime callTimeEnd;
            DateTime.TryParse("2001-01-01 " + cEventType.TimeEnd, out callTimeEnd);

            // Handles spans that cross midnight. For example, start 22:00 and end 06:00 parse to
            // the same date with end before start, so the end moves to the next day and the
            // difference is 480 minutes. An end equal to the start counts as a full 1440 minutes.
            if (callTimeEnd <= callTimeStart)
                callTimeEnd = callTimeEnd.AddDays(1);

            int tMinutes = (int)((callTimeEnd - callTimeStart).TotalMinutes);

            cEventType.TimeUnit = tMinutes - cEventType.BreakInMinutes.Value;

            int bIM = cEventType.BreakInMinutes.Value;

            // A break must fit inside the type's time range. If the overlap in minutes differs
            // from the break length, the break start is moved to TimeStart. With BreakInMinutes
            // set to 0 above, the else branch runs and BreakStartTime is null.
            if (bIM > 0)
            {
                cEventType.BreakStartTime = tBreakStartTime;

                TimeRange breakTimeRange = new TimeRange(tBreakStartTime, tBreakStartTime.Add(new TimeSpan(0, bIM, 0)));
                TimeRange masterTimeRange = new TimeRange(cEventType.TimeStart.Value, cEventType.TimeEnd.Value);
                double res = TimeRange.GetMatchingMinutes(breakTimeRange, masterTimeRange, false);

                if (bIM != Convert.ToInt32(res))
                    cEventType.BreakStartTime = cEventType.TimeStart.Value;
            }
            else
            {
                cEventType.BreakStartTime = null;
            }


            // The colour is stored without a leading '#'.
            if (cEventType.Color.Contains("#"))
            {
                cEventType.Color = cEventType.Color.Replace("#", "");
            }

            return cEventType;
        }

        /// <summary>
        /// Same construction as CreateGenericEventTypeKeepCache, but it first clears the caches for
        /// the current web user and company when a user is signed in.
        /// </summary>
        private tblEventType CreateGenericEventType(TimeSpan startTime, TimeSpan endTime, string name, string description, bool isCustom)
        {


            if (Util.RetriveCurrentWebUser() != null)
                this.CleraCache(Util.RetriveCurrentWebUser().pkId, Util.CompanyId());

            tblEventType cEventType = new tblEventType();
            cEventType.IsCustom = isCustom;
            cEventType.TimeStart = startTime;
            cEventType.TimeEnd = endTime;
            cEventType.Name = name;
            cEventType.Color = "2B9600";
            cEventType.isActive = true;
            cEventType.tblEventTypeClassification = new tblEventTypeClassification() { pkId = 9 };
            cEventType.BreakInMinutes = 0;

            TimeSpan tBreakStartTime = startTime;

            cEventType.Alias = description;

            DateTime callTimeStart;
            DateTime.TryParse("2001-01-01 " + cEventType.TimeStart, out callTimeStart);
            DateTime callTimeEnd;
            DateTime.TryParse("2001-01-01 " + cEventType.TimeEnd, out callTimeEnd);

            if (callTimeEnd <= callTimeStart)
                callTimeEnd = callTimeEnd.AddDays(1);

            int tMinutes = (int)((callTimeEnd - callTimeStart).TotalMinutes);

            cEventType.TimeUnit = tMinutes - cEventType.BreakInMinutes.Value;

            int bIM = cEventType.BreakInMinutes.Value;

            if (bIM > 0)
            {
                cEventType.BreakStartTime = tBreakStartTime;

                TimeRange breakTimeRange = new TimeRange(tBreakStartTime, tBreakStartTime.Add(new TimeSpan(0, bIM, 0)));
                TimeRange masterTimeRange = new TimeRange(cEventType.TimeStart.Value, cEventType.TimeEnd.Value);
                double res = TimeRange.GetMatchingMinutes(breakTimeRange, masterTimeRange, false);

                if (bIM != Convert.ToInt32(res))
                    cEventType.BreakStartTime = cEventType.TimeStart.Value;
            }
            else
            {
                cEventType.BreakStartTime = null;
            }


            if (cEventType.Color.Contains("#"))
            {
                cEventType.Color = cEventType.Color.Replace("#", "");
            }

            return cEventType;
        }


        public bool CreateObject(tblObject newObject, string companyId)
        {
            string pkId = "";
            return this.CreateObject(newObject, companyId, out pkId);
        }

        /// <summary>
        /// The cache is cleared before the user check, so the entries are gone even when no web
        /// user is present and the method returns false with an empty pkId. When a user is present,
        /// the data layer records that user as the creator and returns the new key through pkId.
        /// </summary>
        public bool CreateObject(tblObject newObject, string companyId, out string pkId)
        {
            CleraCache(newObject.pkId, companyId);

            if (Util.RetriveCurrentWebUser() != null)
                return ObjectManger.Instance.CreateObject(newObject, companyId, Util.RetriveCurrentWebUser().pkId, out pkId);

            pkId = "";
            return false;
        }

        public bool UpdateObject(tblObject obj, string companyId)
        {
            // CleraCache does not cover the per-object RetriveObject entry, so that entry is
            // deleted separately here to stop RetriveObject from returning the old copy.
            CleraCache(obj.pkId, companyId);
            CacheManager.DeleteCache("RetriveObject_" + obj.pkId);

            if (Util.RetriveCurrentWebUser() != null)
                return ObjectManger.Instance.UpdateObject(obj, companyId, Util.RetriveCurrentWebUser().pkId);

            return false;
        }

        public bool DeleteObject(string userId, string companyId)
        {
            // The id passed in is used both for the user cache key and as the id that the data
            // layer deletes.
            CleraCache(userId, companyId);
            return ObjectManger.Instance.DeleteObject(userId, companyId);
        }

        /// <summary>
        /// Checks are made in order. An event that cannot be loaded returns false with a fixed
        /// reload message. Any double booking returns false, with doubleBookingText set to all
        /// conflict texts joined together. A capacity overflow returns false with a fixed message.
        /// Only after that are the caches cleared and the users booked.
        /// </summary>
        public bool BookUserListToEvent(List<tblUsers> userlist, string eventId, ref string doubleBookingText)
        {
            tblEvent evt = SchemaManager.Instance.RetriveEventWithEventUsersAndEventType(eventId);

            if (evt != null)
            {
                Dictionary<string, string> doubleBookedInfo = SchemaManager.Instance.IsDoubledBookedByEventUserMappingBulkCheck(evt, userlist, Util.CompanyId());

                // Each value in the dictionary is a message ready to show. They are appended
                // without separators, in the dictionary's enumeration order.
                if (doubleBookedInfo != null && doubleBookedInfo.Count > 0)
                {
                    doubleBookingText = "";
                    foreach (KeyValuePair<string, string> info in doubleBookedInfo)
                    { doubleBookingText += info.Value; }
                    return false;
                }
                else if (evt.tblEventUserMapping.Count >= evt.tblEventType.userCount || (userlist.Count + evt.tblEventUserMapping.Count) > evt.tblEventType.userCount)
                {
                    doubleBookingText = "Du kan inte boka in så många personer. Avboka några först";
                    return false;
                }
                else
                {
                    CleraCache();
                    CacheManager.DeleteCache("RetriveEventUsers_" + evt.pkId);
                    return ObjectManger.Instance.BookUserListToEvent(userlist, evt);
                }
            }
            else
            {
                doubleBookingText = "Det gick inte att hämta data om passet, prova att ladda om sidan.";
                return false;
            }
        }

        /// <summary>
        /// Single-user booking loads the event from EventDB, not through the cached SchemaManager
        /// lookup. The double-booking check fills both message and doubleBookingText by ref.
        /// Pending requests are marked as booked before the mapping itself is written.
        /// </summary>
        public bool BookUserToEvent(string userId, string eventId, ref string doubleBookingText)
        {
            string message = "";
            tblEvent evt = EventDB.Instance.RetriveEventWithEventUsersAndEventType(eventId);
            bool isDoubleBooked = SchemaManager.Instance.IsDoubledBookedByEventUserMapping(evt, userId, ref message, ref doubleBookingText);

            if (!isDoubleBooked)
            {
                CleraCache();

                //RequestMapping
                if (evt.tblRequestEventMapping != null && evt.tblRequestEventMapping.Count() > 0)
                {
                    List<tblRequestEventMapping> reqEvtMappingList;
                    // If this booking leaves free places, only this user's requests are marked as
                    // booked. If it takes the last place, every request on the event is marked.
                    // For example, userCount 2 with one user already mapped gives 1 + 1 = 2, so
                    // all requests are marked.
                    if (evt.tblEventType.userCount != evt.tblEventUserMapping.Count + 1)
                    {
                        reqEvtMappingList = evt.tblRequestEventMapping.Where(x => x.FkUserId == userId).ToList();
                    }
                    else
                    {
                        reqEvtMappingList = evt.tblRequestEventMapping.ToList();
                    }

                    if (reqEvtMappingList != null)
                    {
                        foreach (tblRequestEventMapping reqEvtMapping in reqEvtMappingList)
                        {
                            // The event-with-type cache for this event is cleared only when a
                            // request row was actually updated.
                            if (RequestEventMappingDB.Instance.SetRequestEventMappingAsBooked(reqEvtMapping))
                                CacheManager.DeleteCacheStartsWith("RetriveEventWithEventType_" + Util.CompanyId() + "_" + eventId);
                        }
                    }
                }

                // Cleared before the write so that the next RetrieveEventUsers call reloads the
                // new mapping.
                CacheManager.DeleteCache("RetriveEventUsers_" + evt.pkId);
                return ObjectManger.Instance.BookUserToEvent(evt, userId);
            }
            else
            {
                return isDoubleBooked;
            }
        }

        public bool RemoveUserFromEvent(string userId, string eventId)
        {
            CleraCache();
            // The key uses the event id directly; it matches the key RetrieveEventUsers builds
            // from evt.pkId.
            CacheManager.DeleteCache("RetriveEventUsers_" + eventId);
            return ObjectManger.Instance.RemoveUserFromEvent(userId, eventId);
        }

        /// <summary>
        /// The result keeps the order of the repeater's id list. Ids that are not in the company's
        /// cached object list are dropped, so inactive or foreign objects do not show up. Each id
        /// is matched by a linear search, so the cost grows with the number of ids times the number
        /// of objects.
        /// </summary>
        public List<tblObject> GetObjectListFromSchemaRepeaterId(string schemaRepeaterId, string companyId)
        {
            string cacheKey = "GetObjectIdListFromSchemaRepeaterId_" + companyId + "_" + schemaRepeaterId;

            object cache = (System.Web.HttpContext.Current.Cache[cacheKey]);

            List<string> objectIdList = ObjectManger.Instance.GetObjectIdListFromSchemaRepeaterId(schemaRepeaterId);
            List<tblObject> ret = new List<tblObject>();
            List<tblObject> objList = GetObjectListFromCompanyId(companyId);

            foreach (string objId in objectIdList)
            {
                tblObject rt = objList.FirstOrDefault(x => x.pkId == objId);
                if (rt != null)
                    ret.Add(rt);
            }

            return ret;
        }

        public List<tblObject> GetObjectListFromCompanyId(string companyId)
        {
            return GetObjectListFromCompanyId(companyId, "");
        }

        /// <summary>
        /// Reads HttpContext.Current.Cache directly, so this must run inside a web request; with no
        /// HttpContext.Current it throws NullReferenceException. The optional suffix keeps several
        /// variants under the same prefix, and CleraCache removes all of them together.
        /// </summary>
        public List<tblObject> GetObjectListFromCompanyId(string companyId, string optinalCacheKey)
        {
            string cacheKey = "GetObjectListFromCompanyId_" + companyId + optinalCacheKey;

            List<tblObject> objList = System.Web.HttpContext.Current.Cache[cacheKey] as List<tblObject>;

            if (objList == null)
            {
                objList = ObjectManger.Instance.GetObjectListFromCompanyId(companyId);
                CacheManager.CreateCache(cacheKey, objList);
            }

            return objList;
        }

        public List<tblObject> GetObjectAllListFromCompanyId(string companyId)
        {
            return GetObjectAllListFromCompanyId(companyId, "");
        }

        /// <summary>
        /// Same caching pattern as GetObjectListFromCompanyId, using a separate key prefix that
        /// CleraCache also clears.
        /// </summary>
        public List<tblObject> GetObjectAllListFromCompanyId(string companyId, string optinalCacheKey)
        {
            string cacheKey = "GetObjectAllListFromCompanyId_" + companyId + optinalCacheKey;

            List<tblObject> objList = System.Web.HttpContext.Current.Cache[cacheKey] as List<tblObject>;

            if (objList == null)
            {
                objList = ObjectManger.Instance.GetObjectAllListFromCompanyId(companyId);
                CacheManager.CreateCache(cacheKey, objList);
            }

            return objList;
        }

        /// <summary>
        /// Passes the call to the data layer with no cache deletion. Any cached event-user lists
        /// for this event are left as they are.
        /// </summary>
        public bool DeleteAllUsersFromBookableItem(tblEvent evt, string companyId)
        {
            return ObjectManger.Instance.DeleteAllUsersFromBookableItem(evt, companyId);
        }
    }
}
