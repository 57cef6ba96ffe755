/*
 * Manages which users belong to a schema, the order they are shown in, and the schema's repeaters,
 * mostly by delegating to singleton DB classes. Read methods look up a cache key built from the
 * schema or company id and fill it from the database on a miss. Write methods delete the affected
 * keys ("ListUsersForSchema_", "GetSchemaRepeaterFromSchemaId_file_", and the event cache via
 * DeleteCacheEvent) so the next read reloads. Most methods catch exceptions, log them through
 * DBErrorLog with the current web user, and return null or false instead of throwing. Ordering
 * methods pass each sort value through CurrentUserOnTop, and the nested classes carry event,
 * break, class, addon and absence data between the web layer and this logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Web.Configuration;
using Ixnerix.BusinessLogic;

namespace Ixnerix.BusinessLogic
{
    public partial class SchemaManager
    {
        /// <summary>
        /// Static instance, created once when the type is first used.
        /// </summary>
        private static SchemaManager _instance = new SchemaManager();

        /// <summary>
        /// Static UserManger shared by all requests; CurrentUserOnTop creates its own UserManger
        /// instead of using this field.
        /// </summary>
        public static UserManger um = new UserManger();

        /// <summary>
        /// Both caches are cleared before the database call, so they are emptied even when the
        /// delete fails; the boolean comes straight from EventDB.
        /// </summary>
        public bool DeleteAllUpcomingEvents(string schemaId, string userId, DateTime deleteDate)
        {
            DeleteCacheEvent("");
            CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + schemaId);
            return EventDB.Instance.DeleteAllUpcomingEvents(schemaId, userId, deleteDate);
        }

        /// <summary>
        /// Only a repeater id is known here, not its schema, so every schema's cached repeater list
        /// is dropped by prefix instead of one key.
        /// </summary>
        public bool DeleteAllUpcomingEventsFromSchemaRepeaterId(string repaterId, DateTime deleteDate, string eventId)
        {
            DeleteCacheEvent("");
            CacheManager.DeleteCacheStartsWith("GetSchemaRepeaterFromSchemaId_file_");
            return EventDB.Instance.DeleteAllUpcomingEventsFromSchemaRepeaterId(repaterId, deleteDate, eventId);
        }

        /// <summary>
        /// Reads HttpContext.Current.Cache directly but writes through CacheManager.CreateCache
        /// under the same key, so it needs a live HTTP context. A cached empty list is non-null and
        /// is reused, unlike ListUsersForSchema, which refetches on an empty list.
        /// </summary>
        public List<tblSchemaRepeater> GetSchemaRepeatersFromSchemaId(string schemaId)
        {
            string fileDependency = "GetSchemaRepeaterFromSchemaId_file_" + schemaId;
            List<tblSchemaRepeater> repeaters = null;
            repeaters = HttpContext.Current.Cache[fileDependency] as List<tblSchemaRepeater>;
            if (repeaters == null)
            {
                repeaters = SchemaRepeaterDB.Instance.GetSchemaRepeatersFromSchemaId(schemaId);
                CacheManager.CreateCache(fileDependency, repeaters);
            }
            return repeaters;
        }

        public List<tblSchemaUserGroups> GetSchemaUserGroup(string schemaId)
        {
            return SchemaUserGroupsDB.Instance.GetSchemaUserGroup(schemaId);
        }

        public bool AddSchemaUserGroup(string name, string schemaId)
        {
            return SchemaUserGroupsDB.Instance.AddSchemaUserGroup(name, schemaId);
        }

        /// <summary>
        /// An empty cached list is treated as a miss, so a schema with no users queries the
        /// database on every call. On error it returns null, which callers that dereference the
        /// result must handle.
        /// </summary>
        public List<tblSchemaUsers> ListUsersForSchema(string schemaId)
        {
            try
            {
                string cachedId = "ListUsersForSchema_" + schemaId;
                List<tblSchemaUsers> cache = CacheManager.RetriveCache(cachedId) as List<tblSchemaUsers>;

                // Only a non-empty cached list short-circuits the database read.
                if (cache != null && cache.Any())
                {
                    return cache;
                }
                cache = SchemaUsersDB.Instance.ListUsersForSchema(schemaId);
                CacheManager.CreateCache(cachedId, cache);
                return cache;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListUsersForSchema", ex, schemaId);
                return null;
            }
        }

        /// <summary>
        /// Not cached; each call goes to the database, and null means an exception was logged.
        /// </summary>
        public List<pListUsersWithEventTimesOnSchemaAndDate> ListUsersAndTimesOnSchemaAndDate(DateTime date, string schemaId)
        {
            try
            {
                return SchemaUsersDB.Instance.ListUsersAndTimesOnSchemaAndDate(date, schemaId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListUsersAndTimesOnSchemaAndDate", ex, date, schemaId);
                return null;
            }
        }

        /// <summary>
        /// The key has no separator: companyId "42" gives "ListCompanyUsersAndSchemaView42". Empty
        /// results are refetched each time, as in ListUsersForSchema.
        /// </summary>
        public List<pListCompanyUsersAndSchemaView_Result> ListCompanyUsersAndSchemaView(string companyId)
        {
            try
            {
                string cachedId = "ListCompanyUsersAndSchemaView" + companyId;
                List<pListCompanyUsersAndSchemaView_Result> cache = CacheManager.RetriveCache(cachedId) as List<pListCompanyUsersAndSchemaView_Result>;

                if (cache != null && cache.Any())
                {
                    return cache;
                }

                cache = SchemaUsersDB.Instance.ListCompanyUsersAndSchemaView(companyId);
                CacheManager.CreateCache(cachedId, cache);
                return cache;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListCompanyUsersAndSchemaView", ex, companyId);
                return null;
            }
        }

        /// <summary>
        /// Adding a user who is already linked is a no-op that returns true with no database write.
        /// Otherwise the schema's user cache is dropped first, so the next ListUsersForSchema call
        /// sees the new row.
        /// </summary>
        public bool AddUserToSchema(string userId, string schemaId)
        {

            try
            {
                // If ListUsersForSchema returned null after an error, FirstOrDefault throws here
                // and the catch below turns it into false.
                tblSchemaUsers su = ListUsersForSchema(schemaId).FirstOrDefault(l => l.tblUsers.pkId == userId);
                if (su == null)
                {
                    CacheManager.DeleteCache("ListUsersForSchema_" + schemaId);

                    su = tblSchemaUsers.CreatetblSchemaUsers(-1, true);
                    // The schema and user relations are set by entity key alone, so neither entity
                    // has to be loaded to create the link.
                    su.tblSchemaReference.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);
                    su.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                    return SchemaUsersDB.Instance.AddSchemaUsers(su);

                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "AddUserToSchema", ex, schemaId);
                return false;
            }
        }


        /// <summary>
        /// Only users with UserLevel above 0 are considered. The membership list is read once up
        /// front, and AddUserToSchema checks again against a fresh cache for each user. Per-user
        /// results are not collected: the method returns null on both the success and the error
        /// path.
        /// </summary>
        public List<tblSchemaUsers> AddUsersToSchema(List<tblUsers> userList, string schemaId)
        {

            try
            {
                List<tblSchemaUsers> unitSchemaUser = ListUsersForSchema(schemaId);
                foreach (tblUsers u in userList.Where(l => l.UserLevel > 0))
                {
                    if (unitSchemaUser.FirstOrDefault(l => l.tblUsers.pkId == u.pkId) == null)
                    {
                        AddUserToSchema(u.pkId, schemaId);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "AddUsersToSchema", ex, schemaId);
                return null;
            }
        }

        /// <summary>
        /// Caches are cleared only when the database reports that a row was removed; a false result
        /// leaves them untouched.
        /// </summary>
        public bool RemoveUserFromSchemaAndDate(string userId, string schemaId, DateTime startDate)
        {
            try
            {
                // Event and repeater caches are dropped as well as the user list, because removing
                // a user from a date onward changes the schema's upcoming events.
                if (SchemaUsersDB.Instance.RemoveUserFromSchemaAndDate(userId, schemaId, startDate))
                {
                    DeleteCacheEvent("");
                    CacheManager.DeleteCache("GetSchemaRepeaterFromSchemaId_file_" + schemaId);
                    CacheManager.DeleteCache("ListUsersForSchema_" + schemaId);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "RemoveUserFromSchemaAndDate", ex, userId, schemaId, startDate);
                return false;
            }
        }

        /// <summary>
        /// Stores the order of the given users for the viewing user. Each user's position i becomes
        /// the sort order unless CurrentUserOnTop changes it to -1. A missing user-to-schema link
        /// (order id 0) is created first and then looked up again. On success the position-to-user
        /// map is cached, e.g. ["a","b"] gives {0:"a",1:"b"} under "SortBySchemaAndUser_" +
        /// schemaId + currentUserId.
        /// </summary>
        public bool CreateAndUpdateOrderBySchemaAndUsers(string[] userIdArray, string schemaId, string currentUserId, string currentCompanyId)
        {
            try
            {
                SchemaUsersDB schemaUserController = SchemaUsersDB.Instance;
                Dictionary<int, string> returnMap = new Dictionary<int, string>();
                bool successfullyCreated = false;
                string cacheFilePath = "ListUsersForSchema_" + schemaId;
                for (int i = 0; i < userIdArray.Length; i++)
                {
                    int sortOrder = CurrentUserOnTop(userIdArray[i], currentUserId, currentCompanyId, i);
                    // A result of 0 means the user has no link to this schema yet.
                    int userSchemaOrderId = schemaUserController.GetSchemaUserIdOrderByUserAndSchema(schemaId, userIdArray[i]);
                    //if user not found > create connection
                    if (userSchemaOrderId == 0)
                    {
                        CacheManager.DeleteCache(cacheFilePath);
                        // If the add fails, userSchemaOrderId stays 0 and is still passed on to
                        // CreateSchemaUserOrderByList below.
                        if (AddUserToSchema(userIdArray[i], schemaId))
                        {
                            userSchemaOrderId = schemaUserController.GetSchemaUserIdOrderByUserAndSchema(schemaId, userIdArray[i]);
                        }
                    }
                    // The flag is overwritten on every pass, so the return value reflects only the
                    // last user's write. An empty array leaves it false, so the method returns
                    // false without caching a map.
                    successfullyCreated = schemaUserController.CreateSchemaUserOrderByList(currentUserId, userIdArray[i], schemaId, userSchemaOrderId, sortOrder);
                    // Keys are positions, so a user id repeated in the array appears under two
                    // keys without a duplicate-key error.
                    returnMap.Add(i, userIdArray[i]);
                }
                CacheManager.DeleteCache("ListUsersForSchema_" + schemaId);
                if (!successfullyCreated)
                {
                    return false;
                }

                // The old map is deleted before the new one is stored, so the fresh map replaces
                // any earlier entry under the same key.
                CacheManager.DeleteCache("SortBySchemaAndUser_" + schemaId + currentUserId);
                CacheManager.CreateCache("SortBySchemaAndUser_" + schemaId + currentUserId, returnMap);
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateAndUpdateOrderBySchemaAndUsers", ex, userIdArray, schemaId, currentUserId);
                return false;
            }
        }

        /// <summary>
        /// Unlike the list version, this never creates a missing user-to-schema link: an order id
        /// of 0 is passed through as is. It also leaves the "SortBySchemaAndUser_" cache unchanged.
        /// </summary>
        public bool CreateAndUpdateOrderBySchemaAndUser(string userId, string schemaId, string currentUserId, string currentCompanyId, int sortOrder)
        {
            try
            {
                SchemaUsersDB schemaUserController = SchemaUsersDB.Instance;

                sortOrder = CurrentUserOnTop(userId,currentUserId,currentCompanyId,sortOrder);

                int userSchemaOrderId = schemaUserController.GetSchemaUserIdOrderByUserAndSchema(schemaId, userId);
                bool successfullyCreated = schemaUserController.CreateSchemaUserOrderByList(currentUserId, userId, schemaId, userSchemaOrderId, sortOrder);
                CacheManager.DeleteCache("ListUsersForSchema_" + schemaId);
                return successfullyCreated;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, userId, schemaId, currentUserId, sortOrder);
                return false;
            }
        }

        /// <summary>
        /// Returns -1 only when the company has the CurrentUserOnTop setting with val_bool true,
        /// the user's UserLevel is 100, and the user is the viewing user. Otherwise it returns
        /// sortOrder unchanged. Example: position 3 with the setting on, for the viewing user at
        /// level 100, gives -1, which sorts before position 0. The setting and the user are fetched
        /// on every call, including once per user inside the list loop.
        /// </summary>
        private static int CurrentUserOnTop(string userId, string currentUserId, string currentCompanyId, int sortOrder)
        {
            tblCompanySettingsMapping compSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(currentCompanyId, (int)Constants.CompanySettings.CurrentUserOnTop);
            tblUsers u = new UserManger().RetriveUser(userId, true);
            if (compSetting != null)
            {
                // A missing setting row and a null val_bool are both treated as off.
                if (compSetting.val_bool.HasValue)
                {
                    if (compSetting.val_bool.Value)
                    {
                        if (u.UserLevel == 100 && userId == currentUserId)
                        {
                            sortOrder = -1; //Current user should be on top
                        }
                    }
                }
            }
            return sortOrder;
        }


        /// <summary>
        /// Returns the order stored for this viewer and schema, keyed by user id; null means an
        /// error was logged.
        /// </summary>
        public Dictionary<string, int> ListUsersOrderByUserAndSchema(string currentSchemaId, string currentUserId)
        {
            try
            {
                return SchemaUsersDB.Instance.ListUsersOrderByUserAndSchema(currentSchemaId, currentUserId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns position-to-user entries for the viewer and schema, in the same shape as the map
        /// cached by CreateAndUpdateOrderBySchemaAndUsers; null on error.
        /// </summary>
        public Dictionary<int, string> RetreiveSchemaUserOrder(string schemaId, string currentUserId, string userId)
        {
            try
            {
                return SchemaUsersDB.Instance.RetreiveUserOrderByUserAndSchema(schemaId, currentUserId, userId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "RetreiveSchemaUserOrder", ex, userId, schemaId, currentUserId);
                return null;
            }
        }

        /// <summary>
        /// A null StartTime allows a break length without a fixed start.
        /// </summary>
        public class BreakStartAndLength
        {
            public TimeSpan? StartTime { get; set; }
            public int LengthInMinutes { get; set; }
        }

        public bool CreateUserSchemaRepeaterMapping(tblUserSchemaRepeaterMapping newUserSchemaRepeaterMapping)
        {
            return UserSchemaRepeaterMappingDB.Instance.CreateUserSchemaRepeaterMapping(newUserSchemaRepeaterMapping);
        }

        public bool DeleteUserSchemaRepeaterMapping(tblUserSchemaRepeaterMapping newUserSchemaRepeaterMapping)
        {
            return UserSchemaRepeaterMappingDB.Instance.DeleteUserSchemaRepeaterMapping(newUserSchemaRepeaterMapping);
        }

        public List<tblUserSchemaRepeaterMapping> GetUserSchemaReapeterMapping(string repeaterId)
        {
            return UserSchemaRepeaterMappingDB.Instance.GetUserSchemaReapeterMapping(repeaterId);
        }

        public List<tblUserSchemaRepeaterMapping> ListUserSchemaReapeterMappingByUserId(string userId)
        {
            return UserSchemaRepeaterMappingDB.Instance.ListUserSchemaReapeterMappingByUserId(userId);
        }

        /// <summary>
        /// Wrapper so a list of events can be passed as one object.
        /// </summary>
        public class EventList
        {
            public List<EventObject> Events;
        }
        /// <summary>
        /// Every value is a string, so dates, times, flags and colors must be formatted by the code
        /// that fills this and parsed by the code that reads it.
        /// </summary>
        public class EventObject
        {
            public string Id;
            public string EventDate;
            public string Start;
            public string End;
            public string BreakStart;
            public string BreakMin;
            public string Name;
            public string Desc;
            public string Station;
            public string Schema;
            public string SchemaId;
            public string Color;
            public string Category;
            public string CanQueue;
            public string CanBook;
            public string CanSickLeave;
            public string CanMoveToNeeds;
            public string CanGive;
            public string CanSplit;
            public string Absence;
            public string AbsenceStart;
            public string AbsenceEnd;
            public List<EventClassObject> Eventclasses;
        }
        /// <summary>
        /// A named time span inside an event, with start and end kept as strings.
        /// </summary>
        public class EventClassObject
        {
            public string Name;
            public string Start;
            public string End;
        }

        /// <summary>
        /// Event-class row as sent from the web, with every field, including the factor and the
        /// flag, held as a string for the consumer to parse.
        /// </summary>
        public class EventClassRow
        {
            public string fkEventClassType { get; set; }
            public string startTime { get; set; }
            public string endTime { get; set; }
            public string factor { get; set; }
            public string exportClassDespiteAbsence { get; set; }
        }

        /// <summary>
        /// Holds both the full start and end DateTimes of an event and its times of day as
        /// TimeSpans, along with the break start.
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
        /// Event edit data posted from the web. Only row, breakInMin, eventTypeClassficationId and
        /// changeUpcomingEvents are typed; dates, times and flags are strings to be parsed
        /// downstream.
        /// </summary>
        public class EventInfoFromWeb
        {
            public string userId { get; set; }
            public string schemaId { get; set; }
            public string companyId { get; set; }
            public string date { get; set; }
            public int row { get; set; }
            public string eventId { get; set; }
            public string timeStart { get; set; }
            public string timeEnd { get; set; }
            public string text { get; set; }
            public string comment { get; set; }
            public string color { get; set; }
            public int breakInMin { get; set; }
            public string breakStart { get; set; }
            public string bgImage { get; set; }
            public string saveAsTemplate { get; set; }
            public string saveTemplateOnAllSchema { get; set; }
            public string hfAccountable { get; set; }
            public bool changeUpcomingEvents { get; set; }
            public EventClassFromWeb eventClass { get; set; }
            public EventAddonFromWeb eventAddon { get; set; }
            public int eventTypeClassficationId { get; set; }
            public string CompetenceIds { get; set; }
        }

        /// <summary>
        /// Groups the event-class rows posted with an event.
        /// </summary>
        public class EventClassFromWeb
        {
            public List<EventClassRow> rows;
        }

        /// <summary>
        /// Groups the addon rows posted with an event.
        /// </summary>
        public class EventAddonFromWeb
        {
            public List<EventAddonRow> rows;
        }

        /// <summary>
        /// One addon for an event, with its type and value both as strings.
        /// </summary>
        public class EventAddonRow
        {
            public string fkEventAddonType { get; set; }
            public string addonValue { get; set; }
        }

        /// <summary>
        /// Absence form input, carried entirely as strings, including the dates, times, checkbox
        /// values and break minutes, so all parsing happens in the code that consumes it.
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


    }
}
