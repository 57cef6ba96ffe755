/*
 * Reads and writes schema rows and the per-week personnel cost goals stored for them. Each
 * operation opens a fresh IxnerixEntities context from IxnerixEntitiesFactory. UpdateSchema runs
 * in stages: it calls the pSchemaUpdateFKIds function import, then attaches a key object and
 * applies new values, then calls UpdateSchemaDates. That method reloads the company's active
 * schemas through GetSchemaFromCompanyIdList and saves the date fields in yet another context.
 * Deletion only clears active, and both list readers filter on active, so a deleted schema drops
 * out of them. Week turnover rows copy a schema's seven daily goal values for one unit and one
 * week start. Errors are logged through DBErrorLog and reported as false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Ixnerix.DataAccessLayer
{
    public class SchemaDB
    {
        /// <summary>
        /// Initialize singlton instance when class is instanced
        /// </summary>
        private static SchemaDB _instance = new SchemaDB();

        /// <summary>
        /// Default constructor
        /// </summary>
        private SchemaDB()
        {
        }

        /// <summary>
        /// Gets the singelton instance the DAL
        /// </summary>
        public static SchemaDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Saves a detached schema through three separate contexts in a row, so the stages do not
        /// share a transaction. If a later stage throws, the earlier ones stay saved and the method
        /// still returns false.
        /// </summary>
        public bool UpdateSchema(tblSchema schemaToUpdate, string companyId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Calls the pSchemaUpdateFKIds function import with the schema key and
                    // FkStationId in its own context, before the entity values are applied.
                    ixnerixEntities.pSchemaUpdateFKIds(schemaToUpdate.pkId, schemaToUpdate.FkStationId);
                }

                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The new object is built with the key and several flags already filled in,
                    // then attached. It is tracked with those values as its starting state.
                    tblSchema updateSchema = new tblSchema
                    {
                        pkId = schemaToUpdate.pkId,
                        EntityKey = schemaToUpdate.EntityKey,
                        active = schemaToUpdate.active,
                        IsEnabled = schemaToUpdate.IsEnabled,
                        CreateNeedFromAbsence = schemaToUpdate.CreateNeedFromAbsence,
                        OverbemannaSchema = schemaToUpdate.OverbemannaSchema,
                        ShowStaffWithoutEvents = schemaToUpdate.ShowStaffWithoutEvents,
                        MaxHoursDay = schemaToUpdate.MaxHoursDay,
                        MHDIncludeNeeds = schemaToUpdate.MHDIncludeNeeds,
                        MHDIncludeWorkRequest = schemaToUpdate.MHDIncludeWorkRequest,
                        GiveEvent = schemaToUpdate.GiveEvent,
                        OnlyDisplayCurrentUserEvents = schemaToUpdate.OnlyDisplayCurrentUserEvents
                    };
                    // Sets the key from pkId even when schemaToUpdate had no EntityKey. Station
                    // and user links are set by key only, so those rows are not loaded.
                    updateSchema.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schemaToUpdate.pkId);
                    updateSchema.tblStationReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblStation", "pkId", schemaToUpdate.FkStationId);
                    updateSchema.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", schemaToUpdate.FkUserId);

                    ixnerixEntities.Attach(updateSchema);

                    // Values assigned after Attach are recorded by change tracking. The published
                    // and visible dates are not set here; UpdateSchemaDates writes them
                    // afterwards.
                    updateSchema.IsEnabled = schemaToUpdate.IsEnabled;
                    updateSchema.active = schemaToUpdate.active;
                    updateSchema.name = schemaToUpdate.name;
                    updateSchema.OverbemannaSchema = schemaToUpdate.OverbemannaSchema;
                    updateSchema.ShowStaffWithoutEvents = schemaToUpdate.ShowStaffWithoutEvents;
                    updateSchema.CreateNeedFromAbsence = schemaToUpdate.CreateNeedFromAbsence;
                    updateSchema.DayOffAsEventTemplate = schemaToUpdate.DayOffAsEventTemplate;
                    updateSchema.alias = schemaToUpdate.alias;
                    updateSchema.persCostGoalPrcFriday = schemaToUpdate.persCostGoalPrcFriday;
                    updateSchema.persCostGoalPrcMonday = schemaToUpdate.persCostGoalPrcMonday;
                    updateSchema.persCostGoalPrcSaturday = schemaToUpdate.persCostGoalPrcSaturday;
                    updateSchema.persCostGoalPrcSunday = schemaToUpdate.persCostGoalPrcSunday;
                    updateSchema.persCostGoalPrcThursday = schemaToUpdate.persCostGoalPrcThursday;
                    updateSchema.persCostGoalPrcTuesday = schemaToUpdate.persCostGoalPrcTuesday;
                    updateSchema.persCostGoalPrcWednesday = schemaToUpdate.persCostGoalPrcWednesday;
                    updateSchema.MaxHoursDay = schemaToUpdate.MaxHoursDay;
                    updateSchema.MHDIncludeNeeds = schemaToUpdate.MHDIncludeNeeds;
                    updateSchema.MHDIncludeWorkRequest = schemaToUpdate.MHDIncludeWorkRequest;
                    updateSchema.GiveEvent = schemaToUpdate.GiveEvent;
                    updateSchema.OnlyDisplayCurrentUserEvents = schemaToUpdate.OnlyDisplayCurrentUserEvents;
                    updateSchema.DisconnectNeeds = schemaToUpdate.DisconnectNeeds;
                    updateSchema.AllowGhostEvents = schemaToUpdate.AllowGhostEvents;
                    updateSchema.GiveEventPush = schemaToUpdate.GiveEventPush;
                    updateSchema.QueueEventPush = schemaToUpdate.QueueEventPush;
                    
                    // Applies the current values to the tracked entity with the same key, which
                    // here is updateSchema itself, then saves.
                    ixnerixEntities.ApplyPropertyChanges(updateSchema.EntityKey.EntitySetName, updateSchema);
                    ixnerixEntities.SaveChanges();
                }

                // Dates are written only after the main save succeeded, in a separate context, by
                // loading the schema again through the company's list.
                UpdateSchemaDates(schemaToUpdate, companyId);
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, schemaToUpdate, companyId);
            }

            return success;
        }

        /// <summary>
        /// Updates the schema sort order
        /// </summary>
        /// <param name="currentSchemaId"></param>
        /// <param name="sortOrderEnum"></param>
        /// <returns></returns>
        public bool UpdateSortOrderEnumBySchemaId(string currentSchemaId, int sortOrderEnum)
        {
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // SingleOrDefault returns null when no row has the key and throws when more
                    // than one does.
                    tblSchema schema = ixnerixEntities.tblSchema.Where(sc => sc.pkId == currentSchemaId).SingleOrDefault();
                    // A missing schema counts as success, so callers get true even though nothing
                    // was written.
                    if (schema == null) return true; // The schema does not exists

                    schema.SortOrderEnum = sortOrderEnum;
                    // The schema is tracked by this context, so setting SortOrderEnum is enough
                    // for SaveChanges to write it. ApplyCurrentValues copies the entity's values
                    // onto the tracked entity with the same key, which is the same object.
                    ixnerixEntities.ApplyCurrentValues(schema.EntityKey.EntitySetName, schema);

                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, currentSchemaId, sortOrderEnum);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the tblschema obejtc date properties on the objects
        /// contained in the list and the database.
        /// </summary>
        private void UpdateSchemaDates(tblSchema schemaToUpdate, string companyId)
        {
            // Does not catch anything, so failures reach the catch in UpdateSchema. If the company
            // list read fails it returns null, and FirstOrDefault then throws on the null source.
            // A schema that is inactive or belongs to another company is not found, and no dates
            // are saved.
            using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                // The schema comes from a detached list loaded in another context; the
                // ixnerixEntities here is used only to attach a key stub and apply values.
                tblSchema s
                    = this.GetSchemaFromCompanyIdList(companyId).FirstOrDefault(item => item.pkId == schemaToUpdate.pkId);

                if (s != null)
                {
                    // ModifyDate always gets the server's local time rather than a value from the
                    // caller.
                    s.ModifyDate = DateTime.Now;
                    s.PublishedStartDate = schemaToUpdate.PublishedStartDate;
                    s.PublishedStopDate = schemaToUpdate.PublishedStopDate;
                    s.VisibleUntilDate = schemaToUpdate.VisibleUntilDate;

                    // Attaches a key-only object and copies the scalar values of s onto it.
                    // Besides the dates, the other columns are written with the values just read.
                    ixnerixEntities.Attach(new tblSchema { pkId = s.pkId, EntityKey = s.EntityKey });
                    ixnerixEntities.ApplyPropertyChanges(s.EntityKey.EntitySetName, s);
                    ixnerixEntities.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Inserts a new schema under a Guid key that is returned through schemaId. schemaId is
        /// assigned before SaveChanges, so it holds the new key even when saving fails and false is
        /// returned.
        /// </summary>
        public bool CreateSchema(tblSchema newSchema, string companyId, ref string schemaId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    schemaId = Guid.NewGuid().ToString();

                    // Used as the schema type key when newSchema has no tblSchemaType loaded.
                    int schemaTypeId = 1;

                    // Two date arguments get DateTime.Now instead of values from newSchema. The
                    // published start and stop dates are taken from newSchema.
                    tblSchema schema = tblSchema.CreatetblSchema(schemaId, newSchema.name, newSchema.persCostGoalPrcMonday,
                                                                 newSchema.persCostGoalPrcTuesday, newSchema.persCostGoalPrcWednesday,
                                                                 newSchema.persCostGoalPrcThursday, newSchema.persCostGoalPrcFriday,
                                                                 newSchema.persCostGoalPrcSaturday, newSchema.persCostGoalPrcSunday,
                                                                 newSchema.active, newSchema.IsEnabled, DateTime.Now, DateTime.Now, newSchema.PublishedStartDate, 
                                                                 newSchema.PublishedStopDate, newSchema.OverbemannaSchema, newSchema.ShowStaffWithoutEvents, 
                                                                 newSchema.CreateNeedFromAbsence, newSchema.DayOffAsEventTemplate,
                                                                 newSchema.MaxHoursDay, newSchema.MHDIncludeNeeds, newSchema.MHDIncludeWorkRequest, 
                        newSchema.GiveEvent, newSchema.OnlyDisplayCurrentUserEvents, 
                        newSchema.DisconnectNeeds, newSchema.AllowGhostEvents, newSchema.GiveEventPush, 
                        newSchema.QueueEventPush);

                    // newSchema.tblStation and newSchema.tblUsers must be loaded; if either is
                    // null, this throws and the method returns false. Only their keys are used, so
                    // no station or user row is added.
                    schema.tblStationReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblStation", "pkId", newSchema.tblStation.pkId);
                    schema.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", newSchema.tblUsers.pkId);

                    if (newSchema.tblSchemaType != null)
                        schemaTypeId = newSchema.tblSchemaType.pkId;

                    schema.tblSchemaTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchemaType", "pkId", schemaTypeId);
                    // alias is not among the factory arguments, so it is set separately.
                    schema.alias = newSchema.alias;

                    ixnerixEntities.AddTotblSchema(schema);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, newSchema, companyId);
            }

            return success;
        }

        public bool DeleteSchema(tblSchema deleteSchema, string companyId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // companyId is not used to find the row; it only goes to the error log.
                    tblSchema schema
                        = ixnerixEntities.tblSchema.Where(sc => sc.pkId == deleteSchema.pkId).FirstOrDefault();                    

                    // Soft deletion
                    if (schema != null)
                    {
                        // Clearing active hides the schema from both list readers, which filter on
                        // active. The row and its links stay in the database, and
                        // GetAvaliableSchema does not filter on active.
                        schema.active = false;
                        ixnerixEntities.tblSchema.ApplyCurrentValues(schema);
                    }

                    // Runs even when no row matched, in which case there is nothing to save.
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteSchema", exc, deleteSchema, companyId);
            }

            return success;
        }

        /// <summary>
        /// Sets the fk for the union deal in the current schema
        /// </summary>
        /// <param name="schemaId">The pkId for the schema</param>
        /// <param name="fkUnionDealId">The fk pkId for union deal that should be set as fk</param>
        /// <returns></returns>
        public bool SetSchemaUnionDealFk(string schemaId, string fkUnionDealId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A null or empty schemaId skips the call and still returns true.
                    // fkUnionDealId is passed to the pSchemaUpdateFkUnionDealId function import
                    // exactly as given.
                    if (!String.IsNullOrEmpty(schemaId))
                    {
                        ixnerixEntities.pSchemaUpdateFkUnionDealId(schemaId, fkUnionDealId);
                    }
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, schemaId);
            }

            return success;
        }

        /// <summary>
        /// Gets the schema list
        /// </summary>
        /// <param name="companyId">The companies pkId</param>
        /// <returns>List of tblschema objects</returns>
        public List<tblSchema> GetSchemaFromCompanyIdList(string companyId)
        {
            List<tblSchema> schemaList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only active schemas on stations of this company are returned. Include loads
                    // tblUnionDeal with each schema so it can be read after the context is
                    // disposed.
                    schemaList =
                        ixnerixEntities.tblSchema
                        .Include("tblUnionDeal")
                        .Where(s => s.tblStation.tblCompany.pkId == companyId && s.active == true).ToList();
                }
            }
            catch (Exception exc)
            {
                schemaList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemaFromCompanyIdList", exc, companyId);
            }

            return schemaList;
        }

        /// <summary>
        /// Gets the schema list
        /// </summary>
        /// <param name="companyId">The companies pkId</param>
        /// <returns>List of tblschema objects</returns>
        public List<tblSchema> GetSchemaAndStationFromCompanyIdList(string companyId)
        {
            List<tblSchema> schemaList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Same filter as GetSchemaFromCompanyIdList, but Include loads tblStation
                    // instead of tblUnionDeal.
                    schemaList =
                        ixnerixEntities.tblSchema
                        .Include("tblStation")                        
                        .Where(s => s.tblStation.tblCompany.pkId == companyId && s.active == true).ToList();
                }
            }
            catch (Exception exc)
            {
                schemaList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemaFromCompanyIdList", exc, companyId);
            }

            return schemaList;
        }

        /// <summary>
        /// Gets the Avaliable schema from the company
        /// This schema is specily created for the avaliable employees in the Need View
        /// </summary>
        /// <param name="companyId">The companies pkId</param>
        /// <returns>The tblschema object</returns>
        public tblSchema GetAvaliableSchema(string companyId)
        {
            tblSchema schema = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Matches the shared constant name and takes the first match. Unlike the list
                    // readers, this does not filter on active, so a schema with that name is found
                    // even when active is false.
                    schema =
                        ixnerixEntities.tblSchema
                        .Where(s => s.tblStation.tblCompany.pkId == companyId && s.name == Ixnerix.Common.Constants.AVALIALBE_SCHEMA_NAME).FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                schema = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetAvaliableSchema", exc, companyId);
            }

            return schema;
        }
        
        /// <summary>
        /// Copies the schema's seven daily goal values as they are now into a new row for one unit
        /// and one week start; later changes to the schema leave the row unchanged. Nothing here
        /// checks that startMondayDate is a Monday or that a row for the same schema, unit and week
        /// is not already present.
        /// </summary>
        public bool CreateWeekTurnoverBySchema(tblSchema schema, DateTime startMondayDate, string unitId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblWeekTurnoverSchema newWeekTurnoverBySchema = tblWeekTurnoverSchema.CreatetblWeekTurnoverSchema(0, startMondayDate, schema.persCostGoalPrcMonday, schema.persCostGoalPrcTuesday, schema.persCostGoalPrcWednesday, schema.persCostGoalPrcThursday, schema.persCostGoalPrcFriday, schema.persCostGoalPrcSaturday, schema.persCostGoalPrcSunday);
                    // Unit and schema are linked by key only; the schema object is read just for
                    // its goal values and pkId.
                    newWeekTurnoverBySchema.tblUnitReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUnit", "pkId", unitId);
                    newWeekTurnoverBySchema.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schema.pkId);

                    ixnerixEntities.AddTotblWeekTurnoverSchema(newWeekTurnoverBySchema);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateWeekTurnoverBySchema", exc, schema);
            }

            return success;
        }

        /// <summary>
        /// Writes all scalar values of a detached turnover row back to the database without reading
        /// it first.
        /// </summary>
        public bool UpdateWeekTurnoverBySchema(tblWeekTurnoverSchema turnovers)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A row built by hand has no key, so one is made from pkId, which must already
                    // hold the row's key.
                    if (turnovers.EntityKey == null)
                    {
                        turnovers.EntityKey
                            = new System.Data.EntityKey("IxnerixEntities.tblWeekTurnoverSchema", "pkId", turnovers.pkId);
                    }

                    // The tracked object carries only the key; ApplyPropertyChanges then copies
                    // the values of turnovers onto it for SaveChanges.
                    ixnerixEntities.Attach(
                        new tblWeekTurnoverSchema
                        {
                            pkId = turnovers.pkId,
                            EntityKey = turnovers.EntityKey
                        });

                    ixnerixEntities.ApplyPropertyChanges(turnovers.EntityKey.EntitySetName, turnovers);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateWeekTurnoverBySchema", exc, turnovers);
            }

            return success;
        }

        /// <summary>
        /// Matches startMondayDate exactly, so its time part must equal the stored value. If
        /// several rows share schema, unit and week start, the first one is returned.
        /// </summary>
        public tblWeekTurnoverSchema GetWeekTurnoverSchema(string schemaId, string unitId, DateTime startMondayDate)
        {
            tblWeekTurnoverSchema schemaList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    schemaList =
                        ixnerixEntities.tblWeekTurnoverSchema
                        .Where(s => s.tblSchema.pkId == schemaId && s.startMondayDate == startMondayDate && s.tblUnit.pkId == unitId).FirstOrDefault();
                }
            }
            catch (Exception exc)
            {
                schemaList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemaFromCompanyIdList", exc, schemaId, startMondayDate);
            }

            return schemaList;
        }

        /// <summary>
        /// Both ends of the range are inclusive. With start Monday S and end Monday S plus 28 days,
        /// the weeks starting S, S+7, S+14, S+21 and S+28 all match, five rows per schema and unit.
        /// </summary>
        public List<tblWeekTurnoverSchema> GetWeekTurnoverSchema(string schemaId, string unitId, DateTime startMondayDate, DateTime endMondayDate)
        {
            List<tblWeekTurnoverSchema> schemaList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    schemaList =
                        ixnerixEntities.tblWeekTurnoverSchema
                        .Where(s => s.tblSchema.pkId == schemaId && s.startMondayDate >= startMondayDate && s.startMondayDate <= endMondayDate && s.tblUnit.pkId == unitId).ToList();
                }
            }
            catch (Exception exc)
            {
                schemaList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemaFromCompanyIdList", exc, schemaId, startMondayDate);
            }

            return schemaList;
        }

        /// <summary>
        /// Returns the rows of every schema of the company for one exact week start, across all
        /// units.
        /// </summary>
        public List<tblWeekTurnoverSchema> GetWeekTurnoverSchemaByCompanyId(string companyId, DateTime startMondayDate)
        {
            List<tblWeekTurnoverSchema> schemaList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    schemaList =
                        ixnerixEntities.tblWeekTurnoverSchema
                        .Where(s => s.tblSchema.tblStation.tblCompany.pkId == companyId && s.startMondayDate == startMondayDate).ToList();
                }
            }
            catch (Exception exc)
            {
                schemaList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, companyId, startMondayDate);
            }

            return schemaList;
        }

        /// <summary>
        /// The end bound is exclusive here, unlike the schema overload. With start S and end S plus
        /// 28 days, only the four weeks S to S+21 match. Include loads tblSchema with each row so
        /// it can be read after the context is disposed.
        /// </summary>
        public List<tblWeekTurnoverSchema> GetWeekTurnoverSchemaByCompanyId(string companyId, DateTime startMondayDate, DateTime endMondayDate)
        {
            List<tblWeekTurnoverSchema> schemaList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    schemaList
                        = ixnerixEntities.tblWeekTurnoverSchema
                        .Include("tblSchema")
                        .Where(s => s.tblSchema.tblStation.tblCompany.pkId == companyId && s.startMondayDate >= startMondayDate && s.startMondayDate < endMondayDate).ToList();
                }
            }
            catch (Exception exc)
            {
                schemaList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, exc, companyId, startMondayDate, endMondayDate);
            }

            return schemaList;
        }
    }
}
