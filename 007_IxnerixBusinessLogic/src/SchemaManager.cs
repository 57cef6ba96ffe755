/*
 * Business-layer facade that forwards station, unit, object-group, employee-group, event-class,
 * event and request-booking calls to data-layer singletons (StationDB, UnitDB, ObjectGroupDB,
 * EmployeeGroupDB, EventDB, RequestEventMappingDB and others), and is itself reached through the
 * static Instance property. Several reads go through CacheManager with string keys made of a
 * method-like prefix plus ids and dates, and the writes that change those lists delete the
 * matching keys or key prefixes first. A request code leads to a request-event mapping, which then
 * drives booking or queueing and comes back as integer status codes. When a user is booked from a
 * queue, the code sends an SMS/message, an email and a push, each gated by its own company or
 * schema setting.
 */
namespace Ixnerix.BusinessLogic
{
    using Ixnerix.DataAccessLayer;
    using System;
    using System.Collections.Generic;
    using Ixnerix.Common;
    using Ixnerix.BusinessLogic.UrbanAirship;
    using Ixnerix.MessageSystem;
    using System.Linq;
    public partial class SchemaManager
    {
        /// <summary>
        /// Wraps the out overload and discards the key the data layer generates. Callers that need
        /// the new station id must use the overload below.
        /// </summary>
        public tblStation CreateStation(tblStation currStation)
        {
            string pkId;
            return StationDB.Instance.CreateStation(currStation, out pkId);
        }

        public tblStation CreateStation(tblStation currStation, out string pkId)
        {
            return StationDB.Instance.CreateStation(currStation, out pkId);
        }

        /// <summary>
        /// Goes to a separate data-layer method that also receives the company id, where the other
        /// two overloads pass only the station.
        /// </summary>
        public tblStation CreateStation(tblStation currStation, string companyId, out string pkId)
        {
            return StationDB.Instance.CreateStationWithCompanyId(currStation, companyId, out pkId);
        }

        public tblStation GetStationById(string pkId) { return StationDB.Instance.GetStationById(pkId); }

        public List<tblStation> ListAllStationsByCompanyId(string companyId) { return StationDB.Instance.ListAllStationsByCompanyId(companyId); }
        public Boolean UpdateStation(tblStation currStation) { return StationDB.Instance.UpdateStation(currStation); }
        public Boolean DeleteStation(tblStation currStation) { return StationDB.Instance.DeleteStation(currStation); }
        public List<tblSchema> ListSchemasByStationId(string stationId) { return StationDB.Instance.ListSchemasByStationId(stationId); }
        public Boolean DeleteStationCheckSchemas(tblStation currStation, out string errorMsg)
        {
            // Looks up all schemas linked to the station. A null list and an empty list both count
            // as "none linked" and lead to the success branch.
            List<tblSchema> tmp_result = ListSchemasByStationId(currStation.pkId);
            if (tmp_result != null && tmp_result.Count() > 0)
            {
                // On failure the message is built as HTML: a fixed lead text followed by one line
                // per linked schema, each ending in <br>.
                errorMsg = "Kostnadsställe kan ej tas bort. Det finns scheman knytna:<br>";
                foreach (tblSchema schema in tmp_result)
                {
                    // Schema names are HTML-encoded before they are joined with <br>, so a name
                    // holding markup characters shows as text and does not change the message's
                    // HTML. Example: two schemas "A" and "B<1>" give the lead text, then
                    // "A<br>B&lt;1&gt;<br>".
                    errorMsg += System.Net.WebUtility.HtmlEncode(schema.name) + "<br>";
                }
                // false means the station has linked schemas, and errorMsg lists them. No
                // data-layer call is made on either branch, so the result is only a verdict plus a
                // message for the caller.
                return false;
            }
            else
            {
                errorMsg = "Kostnadsstället är nu borttaget!";
                return true;
            }
        }


        public Boolean SetStationUnionDealFk(string stationId, string fkUnionDealId, string companyId)
        {
            // Drops every cached event list whose key starts with these company-scoped prefixes,
            // for both the normal and the salary variant, because those results depend on the
            // station's union deal. The clearing runs before the data-layer update, and the method
            // returns the update's result.
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompany_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForSalary_" + companyId);

            return (StationDB.Instance.SetStationUnionDealFk(stationId, fkUnionDealId));
        }

        public List<tblStationUnitMapping> GetStationUnitsMappingsFromUnitId(String unitId) { return UnitDB.Instance.GetStationUnitsMappingsFromUnitId(unitId); }
        public List<tblStationUnitMapping> GetStationUnitsMappingsFromStationId(String stationId) { return UnitDB.Instance.GetStationUnitsMappingsFromStationId(stationId); }
        /// <summary>
        /// The list of tblUnit entities is handed to UnitDB unchanged, and UnitDB creates one
        /// mapping per unit for the given station.
        /// </summary>
        public Boolean CreateStationUnitsMappingsFromStationIdArray(string stationId, List<tblUnit> unitId)
        {
            return UnitDB.Instance.CreateStationUnitsMappingsFromStationIdArray(stationId, unitId);
        }

        public void DeleateAllStationUnitsMappingsFromStationId(string stationId)
        {
            UnitDB.Instance.DeleteAllStationUnitsMappingsFromStationId(stationId);
        }

        public tblUnit CreateUnit(tblUnit currUnit)
        {
            // The generated key is discarded here. Use the overload with out pkId to learn the new
            // unit's id.
            string pkId = "";

            return UnitDB.Instance.CreateUnit(currUnit, out pkId);
        }

        public tblUnit CreateUnit(tblUnit currUnit, out string pkId)
        {
            return UnitDB.Instance.CreateUnit(currUnit, out pkId);
        }

        public tblUnit GetUnitById(string pkId) { return UnitDB.Instance.GetUnitById(pkId); }

        public List<tblUnit> ListAllUnitsByCompanyId(string companyId) { return UnitDB.Instance.ListAllUnitsByCompanyId(companyId); }
        public List<tblStationUnitMapping> ListAllStationUnitsBySchemaId(string schemaId) { return UnitDB.Instance.ListAllStationUnitsBySchemaId(schemaId); }
        public List<tblStationUnitMapping> ListAllStationUnitsNotBySchemaId(string schemaId, string companyId) { return UnitDB.Instance.ListAllStationUnitsNotBySchemaId(schemaId, companyId); }

        public Boolean UpdateUnit(tblUnit currUnit) { return UnitDB.Instance.UpdateUnit(currUnit); }
        public Boolean DeleteUnit(tblUnit currUnit) { return UnitDB.Instance.DeleteUnit(currUnit); }

        /// <summary>
        /// Private constructor: code outside the class gets the shared object through Instance.
        /// Inside the class, new SchemaManager() still works, as StaffNeedsQueueBookUser does.
        /// </summary>
        private SchemaManager()
        {

        }

        /// <summary>
        /// Returns the single shared _instance that the Instance.* calls in this class use.
        /// </summary>
        public static SchemaManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public tblEventClass CreateEventClass(string fkEventTypeId, int fkEventClassTypeId, TimeSpan startTime, TimeSpan endTime, string createdById, double factor, Boolean export)
        {
            return EventClassDB.Instance.CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, createdById, factor, export);
        }

        /// <summary>
        /// Read-through cache. On a miss the result comes from ObjectEventDB and is stored under
        /// the key, and the next call with the same arguments gets the cached list.
        /// </summary>
        public List<tblEvent> GetObjectEventsAndFullInfoFromDateAndObjectIdAndCompanyId(DateTime dateStart, DateTime dateEnd, String objectId, string companyId)
        {
            // companyId is used only in the cache key, not in the data-layer query, so entries for
            // the same object and dates stay apart per company. The dates are formatted with
            // DateTime.ToString(), which depends on the current culture, so the key text depends
            // on it too.
            string key = "GetObjectEventsAndFullInfoFromDateAndObjectId_" + companyId + "_" + objectId + "_" + dateStart.ToString() + "_" + dateEnd.ToString();

            // The "as" cast yields null both for a missing entry and for an entry of another type,
            // and either case triggers a fresh query.
            List<tblEvent> EventList = CacheManager.RetriveCache(key) as List<tblEvent>;
            if (EventList == null)
            {
                EventList = ObjectEventDB.Instance.GetObjectEventsAndFullInfoFromDateAndObjectId(dateStart, dateEnd, objectId);
                CacheManager.CreateCache(key, EventList);
            }
            return EventList;
        }

        /// <summary>
        /// Same read-through pattern as above. The company id comes from Util.CompanyId() for the
        /// current context instead of from a parameter.
        /// </summary>
        public List<tblEvent> GetObjectEventsAndFullInfoFromDateAndSchemaId(DateTime dateStart, DateTime dateEnd, String schemaId)
        {
            string companyId = Util.CompanyId();
            // Key is prefix + company + schema + start + end. Different date ranges are cached as
            // separate entries, and no overlap is shared between them.
            string key = "GetObjectEventsAndFullInfoFromDateAndSchemaId_" + companyId + "_" + schemaId + "_" + dateStart.ToString() + "_" + dateEnd.ToString();

            List<tblEvent> EventList = CacheManager.RetriveCache(key) as List<tblEvent>;
            if (EventList == null)
            {
                EventList = ObjectEventDB.Instance.GetObjectEventsAndFullInfoFromDateAndSchemaId(dateStart, dateEnd, schemaId);
                CacheManager.CreateCache(key, EventList);
            }
            return EventList;
        }

        public List<tblEvent> GetObjectEventsFromDateAndCompanyId(DateTime dateStart, DateTime dateEnd, String companyId)
        {
            // Here companyId appears in both the key and the query, so each company and date range
            // pair has its own cache entry.
            string key = "GetObjectEventsFromDateAndCompanyId_" + companyId + "_" + dateStart.ToString() + "_" + dateEnd.ToString();

            List<tblEvent> EventList = CacheManager.RetriveCache(key) as List<tblEvent>;
            if (EventList == null)
            {
                EventList = ObjectEventDB.Instance.GetObjectEventsFromDateAndCompanyId(dateStart, dateEnd, companyId);
                CacheManager.CreateCache(key, EventList);
            }
            return EventList;
        }



        /// <summary>
        /// Removes the cached admin list for this object group and the current company's cached
        /// user list. Both can change when group admins are added or removed.
        /// </summary>
        private void ClearCacheObjectGroupAdmins(string objectGroupId) {
            CacheManager.DeleteCache("GetObjectGroupAdminsFromId_" + objectGroupId);
            CacheManager.DeleteCache("GetUserListFromCompanyId_" + Util.CompanyId());
        }

        public List<tblObjectGroupUserAdmins> GetObjectGroupAdmins(string objectGroupId)
        {
            // Same key text as the one ClearCacheObjectGroupAdmins deletes, which keeps
            // invalidation in step with this read.
            string key = "GetObjectGroupAdminsFromId_" + objectGroupId;

            List<tblObjectGroupUserAdmins> tblObjectGroupUserAdminsList = CacheManager.RetriveCache(key) as List<tblObjectGroupUserAdmins>;
            if (tblObjectGroupUserAdminsList == null)
            {
                tblObjectGroupUserAdminsList = ObjectGroupDB.Instance.GetObjectGroupAdmins(objectGroupId);
                CacheManager.CreateCache(key, tblObjectGroupUserAdminsList);
            }
            return tblObjectGroupUserAdminsList;
        }

        public Boolean CreateObjectGroupAdmins(string objectGroupId, string[] userId)
        {
            // Clears the cache before writing, so the next GetObjectGroupAdmins call reloads from
            // the data layer instead of returning the pre-change list.
            ClearCacheObjectGroupAdmins(objectGroupId);
            return ObjectGroupDB.Instance.CreateObjectGroupAdmins(objectGroupId, userId);
        }

        public Boolean DeleteObjectGroupAdmins(string objectGroupId)
        {
            // Same invalidation as create, and the delete result is returned unchanged.
            ClearCacheObjectGroupAdmins(objectGroupId);
            return ObjectGroupDB.Instance.DeleteObjectGroupAdmins(objectGroupId);
        }

        public List<tblObjectType> ListAllObjectTypes() { return ObjectGroupDB.Instance.ListAllObjectTypes(); }
        public List<tblObjectGroup> ListAllObjectGroupsByCompanyIdHavingUsers(string companyId) { return ObjectGroupDB.Instance.ListAllObjectGroupsByCompanyIdHavingUsers(companyId); }
        public List<tblObjectGroup> ListAllObjectGroupsByCompanyId(string companyId) { return ObjectGroupDB.Instance.ListAllByCompanyId(companyId); }
        public List<tblObjectGroup> ListAllObjectGroupsByCompanyIdInclInternal(string companyId) { return ObjectGroupDB.Instance.ListAllObjectGroupsByCompanyIdInclInternal(companyId); }
        public tblObjectGroup GetObjectGroupById(string pkId) { return ObjectGroupDB.Instance.GetById(pkId); }
        public Boolean UpdateObjectGroup(tblObjectGroup curr) { return ObjectGroupDB.Instance.Update(curr); }

        public Boolean CreateObjectGroup(tblObjectGroup curr)
        {
            // The generated id is discarded. Only the success flag from ObjectGroupDB.Create is
            // returned.
            string pkId = "";

            return ObjectGroupDB.Instance.Create(curr, out pkId);
        }

        public Boolean CreateObjectGroup(tblObjectGroup curr, out string pkId)
        {
            return ObjectGroupDB.Instance.Create(curr, out pkId);
        }

        public Boolean DeleteObjectGroup(tblObjectGroup curr) { return ObjectGroupDB.Instance.Delete(curr); }

        /// <summary>
        /// Clears the employee group's cached admin list and the current company's cached user
        /// list, because admin changes affect both.
        /// </summary>
        private void ClearCacheEmployeeGroupAdmins(string employeeGroupId)
        {
            CacheManager.DeleteCache("GetEmployeeGroupAdminsFromId_" + employeeGroupId);
            CacheManager.DeleteCache("GetUserListFromCompanyId_" + Util.CompanyId());
        }

        /// <summary>
        /// Clears only the cached schema-admin list. Unlike the admin variant, it leaves the
        /// company user list cached.
        /// </summary>
        private void ClearCacheEmployeeGroupSchemaAdmins(string employeeGroupId)
        {
            CacheManager.DeleteCache("GetEmployeeGroupSchemaAdminsFromId_" + employeeGroupId);
        }

        public List<tblEmployeeGroupUserAdmins> GetEmployeeGroupAdmins(string employeeGroupId)
        {
            // The key text must match ClearCacheEmployeeGroupAdmins, or writes would not
            // invalidate this cached list.
            string key = "GetEmployeeGroupAdminsFromId_" + employeeGroupId;

            List<tblEmployeeGroupUserAdmins> tblEmployeeGroupUserAdminsList = CacheManager.RetriveCache(key) as List<tblEmployeeGroupUserAdmins>;
            if (tblEmployeeGroupUserAdminsList == null)
            {
                tblEmployeeGroupUserAdminsList = EmployeeGroupDB.Instance.GetEmployeeGroupAdmins(employeeGroupId);
                CacheManager.CreateCache(key, tblEmployeeGroupUserAdminsList);
            }
            return tblEmployeeGroupUserAdminsList;
        }
        public List<tblEmployeeGroupSchemaViewMapping> GetEmployeeGroupSchemaAdmins(string employeeGroupId)
        {
            // Cached separately from the admin list under its own prefix, and cleared by
            // ClearCacheEmployeeGroupSchemaAdmins.
            string key = "GetEmployeeGroupSchemaAdminsFromId_" + employeeGroupId;

            List<tblEmployeeGroupSchemaViewMapping> tblEmployeeGroupSchemaAdminsList = CacheManager.RetriveCache(key) as List<tblEmployeeGroupSchemaViewMapping>;
            if (tblEmployeeGroupSchemaAdminsList == null)
            {
                tblEmployeeGroupSchemaAdminsList = EmployeeGroupDB.Instance.GetEmployeeGroupSchemaAdmins(employeeGroupId);
                CacheManager.CreateCache(key, tblEmployeeGroupSchemaAdminsList);
            }
            return tblEmployeeGroupSchemaAdminsList;
        }

        public List<tblEmployeeGroupSchemaViewMapping> GetEmployeeGroupIdByUser(string userId) { return EmployeeGroupDB.Instance.GetEmployeeGroupIdByUser(userId); }

        public List<tblNeedEventQueue> GetNeedEventQueue(string eventTypeId, DateTime date)
        {
            return EmployeeGroupDB.Instance.GetNeedEventQueue(eventTypeId, date);
        }

        /// <summary>
        /// usersCanEditSalary is passed to the data layer together with the admin ids. The cache is
        /// cleared first, so the next read reflects the new admins.
        /// </summary>
        public Boolean CreateEmployeeGroupAdmins(string employeeGroupId, string[] userId, string[] usersCanEditSalary)
        {
            ClearCacheEmployeeGroupAdmins(employeeGroupId);
            return EmployeeGroupDB.Instance.CreateEmployeeGroupAdmins(employeeGroupId, userId, usersCanEditSalary);
        }

        public Boolean DeleteEmployeeGroupAdmins(string employeeGroupId)
        {
            ClearCacheEmployeeGroupAdmins(employeeGroupId);
            return EmployeeGroupDB.Instance.DeleteEmployeeGroupAdmins(employeeGroupId);
        }

        /// <summary>
        /// Schema admins are written with only their user ids, and the schema-admin cache entry is
        /// cleared before the write.
        /// </summary>
        public Boolean CreateEmployeeGroupSchemaAdmins(string employeeGroupId, string[] userId)
        {
            ClearCacheEmployeeGroupSchemaAdmins(employeeGroupId);
            return EmployeeGroupDB.Instance.CreateEmployeeGroupSchemaAdmins(employeeGroupId, userId);
        }

        public Boolean DeleteEmployeeGroupSchemaAdmins(string employeeGroupId)
        {
            ClearCacheEmployeeGroupSchemaAdmins(employeeGroupId);
            return EmployeeGroupDB.Instance.DeleteEmployeeGroupSchemaAdmins(employeeGroupId);
        }

        public List<tblEmployeeNotInSchema> ListAllEmployeeGroupsNotInclCostInSchema()
        {
            // Scoped to the current context's company through Util.CompanyId(), not to a
            // parameter.
            return EmployeeGroupDB.Instance.ListAllEmployeeGroupsNotInclCostInSchema(Util.CompanyId());
        }
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyIdHavingAdminUsers(string companyId) { return EmployeeGroupDB.Instance.ListAllEmployeeGroupsByCompanyIdHavingAdminUsers(companyId); }
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyIdHavingUsers(string companyId) { return EmployeeGroupDB.Instance.ListAllEmployeeGroupsByCompanyIdHavingUsers(companyId); }
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyId(string companyId) { return EmployeeGroupDB.Instance.ListAllByCompanyId(companyId); }
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyIdInclInternal(string companyId) { return EmployeeGroupDB.Instance.ListAllEmployeeGroupsByCompanyIdInclInternal(companyId); }
        public tblEmployeeGroup GetEmployeeGroupById(string pkId) { return EmployeeGroupDB.Instance.GetById(pkId); }
        public Boolean UpdateEmployeeGroup(tblEmployeeGroup curr) { return EmployeeGroupDB.Instance.Update(curr); }

        public Boolean CreateEmployeeGroup(tblEmployeeGroup curr)
        {
            // The new key is discarded. Use the out overload to get the created group's id.
            string pkId = "";

            return EmployeeGroupDB.Instance.Create(curr, out pkId);
        }

        public Boolean CreateEmployeeGroup(tblEmployeeGroup curr, out string pkId)
        {
            return EmployeeGroupDB.Instance.Create(curr, out pkId);
        }

        public Boolean DeleteEmployeeGroup(tblEmployeeGroup curr) { return EmployeeGroupDB.Instance.Delete(curr); }

        public Boolean SetUserGroupUnionDealFk(string userGroupId, string fkUnionDealId, string companyId)
        {
            // Clears the same two company-scoped event cache prefixes as SetStationUnionDealFk,
            // because the union deal on a user group also feeds those cached results.
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompany_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForSalary_" + companyId);

            return (EmployeeGroupDB.Instance.SetUserGroupUnionDealFk(userGroupId, fkUnionDealId));
        }

        public string CreateRequestEventMapping(string requestCode, string eventId, string userId, Constants.RequestEventMappingType requestEventMappingType)
        {
            // Overload for mappings with no swap target: it forwards null as eventIdTargetForSwap.
            return CreateRequestEventMapping(requestCode, eventId, userId, requestEventMappingType, null);
        }

        public string CreateRequestEventMapping(string requestCode, string eventId, string userId, Constants.RequestEventMappingType requestEventMappingType, string eventIdTargetForSwap)
        {
            // Calls DeleteCacheEvent with an empty argument before storing the new mapping, then
            // returns the string produced by the data layer.
            DeleteCacheEvent("");
            return RequestEventMappingDB.Instance.CreateRequestEventMapping(requestCode, eventId, userId, requestEventMappingType, eventIdTargetForSwap);
        }

        /// <summary>
        /// Resolves a request code to its mapping and picks the booking path. It returns -101 when
        /// no mapping exists and 9999 when the mapping is already booked. Otherwise it returns the
        /// result of the chosen path.
        /// </summary>
        public int BookEventByRequest(string requestCode, ref string doubleBookedText) {
            tblRequestEventMapping req_evnt_map = RequestEventMappingDB.Instance.GetRequestEventMappingFromCode(requestCode);

            if (req_evnt_map != null)
            {

                if (req_evnt_map.booked)
                {
                    return 9999;
                }

                // Requests for a bookable item go to BookUserToBookableEvent. All other mapping
                // types use the event-booking overload below with the mapping's event and user.
                if (req_evnt_map.FkRequestEventMappingType == Constants.RequestEventMappingTypeId.RequestBookingToBookableItem) {
                    return BookUserToBookableEvent(requestCode, req_evnt_map.FkEventId, ref doubleBookedText, req_evnt_map.FkUserId);
                }

                return BookEventByRequest(requestCode, req_evnt_map.FkEventId, ref doubleBookedText, req_evnt_map.FkUserId);
            }
            else
            {
                return -101;
            }
        }

        /// <summary>
        /// Same dispatch as the overload above, but it also returns the id of any cloned event and
        /// can send a push when a given-away event is accepted. result starts at -101, which is
        /// what comes back when the code matches no mapping.
        /// </summary>
        public int BookEventByRequest(string requestCode, ref string doubleBookedText, ref string newEventPkId) {
            int result = -101;
            tblRequestEventMapping req_evnt_map = RequestEventMappingDB.Instance.GetRequestEventMappingFromCode(requestCode);
            if (req_evnt_map != null)
            {
                UrbanAirshipManager UAM = new UrbanAirshipManager();
                // The target event and its schema's GiveEventPush flag are loaded before the
                // booked check and before the booking call. So targetEvent reflects the event as
                // it was before this request was booked.
                tblEvent targetEvent = Instance.RetriveEvent(req_evnt_map.FkEventId);
                Boolean IsSchemaAllowed = Instance.GetSchema(targetEvent.FkSchemaId).GiveEventPush;

                if (req_evnt_map.booked)
                {
                    return 9999;
                }

                if (req_evnt_map.FkRequestEventMappingType == Constants.RequestEventMappingTypeId.RequestBookingToBookableItem)
                {
                    return BookUserToBookableEvent(requestCode, req_evnt_map.FkEventId, ref doubleBookedText, req_evnt_map.FkUserId);
                }

                result = BookEventByRequest(requestCode, req_evnt_map.FkEventId, ref doubleBookedText, ref newEventPkId, req_evnt_map.FkUserId);
                // The push is sent only when booking returned a non-negative status, the mapping
                // is a give-event request, and the event's schema allows it. It goes to
                // targetEvent.FkUserId with the requesting user and the event id.
                if ((result >= 0) && req_evnt_map.FkRequestEventMappingType == Constants.RequestEventMappingTypeId.RequestGiveEvent && IsSchemaAllowed) {
                    UAM.PushGiveEventAccepted(targetEvent.FkUserId, req_evnt_map.FkUserId, targetEvent.pkId);
                }
            }
            return result;
        }

        /// <summary>
        /// Queues the requesting user on the mapping's event according to GetBookingStatus. It
        /// returns 3 when the mapping is already booked, and 0, 1 or 2 from the status. A missing
        /// mapping or any other status string gives -101.
        /// </summary>
        public int QueueEventByRequest(string requestCode) {
            tblRequestEventMapping req_evnt_map = RequestEventMappingDB.Instance.GetRequestEventMappingFromCode(requestCode);
            if (req_evnt_map != null)
            {
                if (req_evnt_map.booked)
                {
                    return 3;
                }
                tblEvent targetEvent = Instance.RetriveEventWithEventType(req_evnt_map.FkEventId);
                string eventType = targetEvent.FkEventTypeId;
                // The status check is called with date.Date, so only the calendar day of the event
                // start counts and the time of day is dropped.
                DateTime date = targetEvent.dateStart;

                switch (GetBookingStatus(eventType, date.Date, req_evnt_map.FkUserId, targetEvent.FkSchemaId))
                {
                    // Only status "0" queues the user (QueueUser). Statuses "1" and "2" are
                    // returned as numbers without changing anything.
                    case "0":
                        QueueUser(req_evnt_map.FkUserId, targetEvent.pkId);
                        return 0;
                    case "1":
                        return 1;
                    case "2":
                        return 2;
                }
            }
            return -101;
        }

        /// <summary>
        /// Books userId onto eventId and returns an integer code: 0 when a cloned slot was moved to
        /// the user, -99 when that move failed, -100 or -102 when a double booking was found, and
        /// -101 when the clone could not be created. On the single-slot path it returns the data
        /// layer's own result.
        /// </summary>
        public int BookEventByRequest(string requestCode, string eventId, ref string doubleBookedText, string userId)
        {
            tblEvent target_event = RetriveEventWithRequestMapping(eventId);
            // The event's user reference is switched to the requesting user so the double-booking
            // check runs against that user. The original key is kept so it can be put back before
            // the event is saved on the clone path.
            System.Data.EntityKey originalUserKey = target_event.tblUsersReference.EntityKey;
            target_event.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
            string conflictDescription = "";

            // An event with Count > 1 holds several slots. One slot is split off as a new
            // single-slot event, so the original keeps the rest. Example: Count 3 gives a clone
            // with Count 1 and leaves the original at 2.
            if (target_event.Count > 1)
            {
                tblEvent clonedEvent = DataAccessLayer.Util.CloneEntity<tblEvent>(target_event);
                clonedEvent.Count = 1;
                // The dates are copied onto the clone explicitly after cloning, so the new event
                // keeps the original's start and end.
                clonedEvent.pkId = ""; //to force it to become a new
                clonedEvent.dateStart = target_event.dateStart;
                clonedEvent.dateEnd = target_event.dateEnd;
                string createdPkId = "";
                if (EventDB.Instance.CreateEvent(clonedEvent, ref createdPkId))
                {
                    // The clone is reloaded by its new key, so the conflict check sees the stored
                    // event.
                    clonedEvent = RetriveEvent(createdPkId);
                    if (!IsDoubledBooked(clonedEvent, ref conflictDescription, ref doubleBookedText))
                    {
                        // The count is decremented and the original user key restored before
                        // UpdateEvent. Without the restore, saving would also point the multi-slot
                        // event at the requesting user.
                        target_event.Count--;
                        target_event.tblUsersReference.EntityKey = originalUserKey;
                        EventDB.Instance.UpdateEvent(target_event);
                        DeleteCacheEvent("");
                    }
                    else
                    {
                        // On a conflict the freshly created clone is deleted, so no orphan slot is
                        // left, and the original's count stays unchanged.
                        EventDB.Instance.DeleteEvent(clonedEvent);
                        return -102;
                    }

                    // Runs only after a conflict-free split. It assigns the clone to userId at its
                    // own start time.
                    if (EventDB.Instance.EventMove(clonedEvent.pkId, clonedEvent.dateStart, userId))
                        return 0;
                    else
                        return -99;
                }
                else
                {
                    return -101;
                }
            }
            else
            {
                // Single-slot path: the event itself is checked with the swapped user reference.
                // If no conflict is found, the cache is cleared and the booking is done in the
                // data layer by request code, and its return value is passed through.
                if (!IsDoubledBooked(target_event, ref conflictDescription, ref doubleBookedText))
                {
                    DeleteCacheEvent("");
                    return EventDB.Instance.BookEventByRequest(requestCode);
                }
                else
                {
                    return -100;
                }
            }
        }

        /// <summary>
        /// Same steps and codes as the overload above, but the created clone's key is written to
        /// clonePkId. It is reset to "" first, so it stays empty on the single-slot path. After a
        /// -102 result it still holds the key of the clone that was deleted.
        /// </summary>
        public int BookEventByRequest(string requestCode, string eventId, ref string doubleBookedText, ref string clonePkId, string userId)
        {
            tblEvent target_event = RetriveEventWithRequestMapping(eventId);
            System.Data.EntityKey originalUserKey = target_event.tblUsersReference.EntityKey;
            target_event.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
            string conflictDescription = "";
            clonePkId = "";

            if (target_event.Count > 1)
            {
                tblEvent clonedEvent = DataAccessLayer.Util.CloneEntity<tblEvent>(target_event);
                clonedEvent.Count = 1;
                clonedEvent.pkId = ""; //to force it to become a new
                clonedEvent.dateStart = target_event.dateStart;
                clonedEvent.dateEnd = target_event.dateEnd;
                
                // CreateEvent fills clonePkId directly, so the caller's variable is set as soon as
                // the insert succeeds.
                if (EventDB.Instance.CreateEvent(clonedEvent, ref clonePkId))
                {
                    clonedEvent = RetriveEvent(clonePkId);
                    if (!IsDoubledBooked(clonedEvent, ref conflictDescription, ref doubleBookedText))
                    {
                        target_event.Count--;
                        target_event.tblUsersReference.EntityKey = originalUserKey;
                        EventDB.Instance.UpdateEvent(target_event);
                        DeleteCacheEvent("");
                    }
                    else
                    {
                        EventDB.Instance.DeleteEvent(clonedEvent);
                        return -102;
                    }

                    if (EventDB.Instance.EventMove(clonedEvent.pkId, clonedEvent.dateStart, userId))
                        return 0;
                    else
                        return -99;
                }
                else
                {
                    return -101;
                }
            }
            else
            {
                // The single-slot booking happens through the request code in the data layer. The
                // in-memory user-key change on target_event is used only for the conflict check.
                if (!IsDoubledBooked(target_event, ref conflictDescription, ref doubleBookedText))
                {                    
                    DeleteCacheEvent("");
                    return EventDB.Instance.BookEventByRequest(requestCode);
                }
                else
                {
                    return -100;
                }
            }
        }

        /// <summary>
        /// Queues currentUser on the given event. It returns false for an unknown event and for any
        /// exception, which is logged with the event id and user instead of being thrown.
        /// </summary>
        public Boolean QueueUser(string currentUser, string eventId)
        {
            Boolean status = false;
            try
            {
                tblEvent target_event = RetriveEvent(eventId);
                if (target_event != null)
                {
                    string eventType = target_event.FkEventTypeId;
                    DateTime date = target_event.dateStart;
                    tblUsers target_user = um.RetriveUser(target_event.FkUserId, true);
                    // The log action is chosen from the event's current owner: 2 when the owner's
                    // user name is "__RequestJobbUser", otherwise 0.
                    int logAction = (target_user.UserName == "__RequestJobbUser") ? 2 : 0;
                    // The queue entry is logged before the data-layer request, so a log row is
                    // written even if the request itself then returns false.
                    LogQueueEvent(target_event, logAction);
                    status = (EventDB.Instance.NeedEventQueueUserRequest(eventType, currentUser, date, target_user.pkId, target_event.FkSchemaId));
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "QueueUser", e, new object[]{eventId, currentUser});
            }
            return status;
        }

        /// <summary>
        /// Cancels currentUser's queue entry. The event's owner chooses only the log action, 3 for
        /// "__RequestJobbUser" and 1 otherwise, and the cancel call is the same in both branches.
        /// There is no try/catch here, so exceptions reach the caller.
        /// </summary>
        public Boolean QueueUserCancel(string currentUser, string eventId)
        {
            Boolean status = false;
            tblEvent target_event = RetriveEvent(eventId);
            if (target_event != null)
            {
                string eventType = target_event.FkEventTypeId;
                DateTime date = target_event.dateStart;
                tblUsers target_user = um.RetriveUser(target_event.FkUserId, true);
                if (target_user.UserName == "__RequestJobbUser")
                {
                    LogQueueEvent(target_event, 3);
                    // The cancel is keyed by user, event type and start date rather than by event
                    // id.
                    status = (EventDB.Instance.NeedEventQueueUserRequestCancel(currentUser, eventType, date));
                }
                else
                {
                    LogQueueEvent(target_event, 1);
                    status = (EventDB.Instance.NeedEventQueueUserRequestCancel(currentUser, eventType, date));
                }
            }
            return status;
        }

        public List<pNeedEventListQueues_Result> NeedEventListQueues(string eventTypeId, DateTime eventDate, String schemaId)
        {
            return EventDB.Instance.NeedEventListQueues(eventTypeId, eventDate, schemaId);
        }

        /// <summary>
        /// Books a queued user through the data layer, and only if that succeeds sends the
        /// notifications. Any exception is logged with all arguments and gives false, including one
        /// thrown after the booking was stored.
        /// </summary>
        public Boolean StaffNeedsQueueBookUser(string eventId, string bookerId, string userId, DateTime eventDate, string newEventId)
        {
            try
            {
                if (EventDB.Instance.NeedEventQueueBookUser(eventId, bookerId, userId, newEventId))
                {
                    MessageManager msgMgr = MessageManager.Instance;
                    CompanyManager companyMgr = CompanyManager.Instance;
                    SchemaManager schemaMgr = new SchemaManager();
                    UserManger userMgr = new UserManger();
                    UrbanAirshipManager UAM = new UrbanAirshipManager();
                    tblUsers target_user = userMgr.RetriveUser(userId, true);

                    // The event is loaded with its event type, because the notification text reads
                    // tblEventType.DisplayDateLableAndName.
                    tblEvent target_event = schemaMgr.RetriveEventWithEventType(eventId);
                    // Company settings 40 and 42 are read as booleans for the event's company. 42
                    // gates the message/SMS send below, and 40 gates the email.
                    var CompanyGiveEmail = companyMgr.GetCompanySettings<bool>(target_event.FKCompanyId, 40);
                    var CompanyGiveMessage = companyMgr.GetCompanySettings<bool>(target_event.FKCompanyId, 42);
                    var SchemaAllowsQueuePush = schemaMgr.GetSchema(target_event.FkSchemaId).QueueEventPush;
                    // An empty or null display text becomes "", so the message still reads "...
                    // <date>, ." rather than failing.
                    string eventSpecial = !String.IsNullOrEmpty(target_event.tblEventType.DisplayDateLableAndName) ? target_event.tblEventType.DisplayDateLableAndName : "";
                    // ToLongDateString formats with the current culture, so the date wording in
                    // every notification follows the server's culture.
                    string eventDateString = target_event.dateStart.ToLongDateString();
                    string queue_to_event_text = "Din intresseanmälan har blivit godkänd och du är nu bokad " + eventDateString + ", " + eventSpecial + ".";
                    string queue_to_event_text_sms = "Du har blivit bokad " + eventDateString + ", " + eventSpecial + ".";
                    DateTime curr_date = DateTime.Now;
                    Mail message = new Mail();
                    message.Subject = "Intresseanmälan Godkänd";
                    message.Body = queue_to_event_text;
                    message.fkUserIdFrom = bookerId;
                    message.fkUserIdTo = userId;
                    message.SendDate = curr_date;

                    if (CompanyGiveMessage)
                    {
                        // The SMS number comes from the user's first extended record. If there is
                        // none, FirstOrDefault returns null, the property access throws, and the
                        // catch below makes the method return false.
                        var smsTarget = target_user.tblUsersExtended.FirstOrDefault().cellPhone;
                        // The long text is used as the message body, and the shorter SMS text is
                        // passed for the SMS variant. The user's email and company go along for
                        // sending.
                        MessageManager.EmailAndSms curr_email_obj = msgMgr.GenerateMessageObjectForSending(smsTarget, queue_to_event_text, queue_to_event_text_sms, MessageManager.MessageTypesId.JOB_REQUEST_QUEUE_ANSWER, target_user.FkCompanyId, curr_date, target_user.Email, queue_to_event_text);
                        msgMgr.SendMessage(curr_email_obj, false, true);
                    }

                    if (CompanyGiveEmail)
                    {
                        // The email is sent through EmailManager.Send with the long confirmation
                        // text, independently of the message send above.
                        Ixnerix.BusinessLogic.Email.EmailManager.Send(queue_to_event_text, target_user.Email, "Bokningsbekräftelse", "Resursbokning");
                    }

                    if (SchemaAllowsQueuePush)
                    {
                        // The push uses the same short wording as the SMS text. It is sent only
                        // when the event's schema has QueueEventPush set.
                        UAM.PushMessageToUser(target_user.pkId, "Du har blivit bokad " + eventDateString + ", " + eventSpecial + ".");
                    }

                    // true means the data-layer booking succeeded and every enabled notification
                    // ran without throwing.
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Event.cs", "StaffNeedsQueueBookUser", e, new object[]{eventId, bookerId, userId, eventDate, newEventId});
            }
            return false;
        }
    }
}
