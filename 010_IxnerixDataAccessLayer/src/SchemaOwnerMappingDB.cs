/*
 * Reads and writes the rows that link users to a schema, each row carrying an isOwner flag and a
 * set of per-user permission flags. The class has one shared instance, reached through Instance.
 * Each method opens its own entity context from IxnerixEntitiesFactory and disposes it before
 * returning, so the methods share no state and can be called in any order. When the database call
 * throws, lookups return null and writes return false. In both cases the exception is passed to
 * DBErrorLog together with the current web user and the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

namespace Ixnerix.DataAccessLayer
{
    public class SchemaOwnerMappingDB
    {
        /// <summary>
        /// Created when the type is first used; the private constructor below keeps it the only
        /// instance.
        /// </summary>
        private static SchemaOwnerMappingDB _instance = new SchemaOwnerMappingDB();

        private SchemaOwnerMappingDB()
        {
        }

        public static SchemaOwnerMappingDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Returns the schema's mappings whose isOwner flag is true. An empty list means the schema
        /// has no owners, while null means the query threw.
        /// </summary>
        public List<tblSchemaOwnerMapping> GetOwnersFromSchemaId(string schemaId)
        {
            List<tblSchemaOwnerMapping> som = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    som = ixnerixEntities.tblSchemaOwnerMapping.Where(s => s.tblSchema.pkId == schemaId && s.isOwner == true).ToList();
                }
            }
            catch (Exception e)
            {
                som = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetOwnersFromSchemaId", e, schemaId);
            }
            return som;
        }

        /// <summary>
        /// Returns every mapping, across all schemas, in which the given user is marked as owner;
        /// null on failure.
        /// </summary>
        public List<tblSchemaOwnerMapping> GetSchemasOwnedByUserId(string userId)
        {
            List<tblSchemaOwnerMapping> som = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    som = ixnerixEntities.tblSchemaOwnerMapping.Where(s => s.tblUsers.pkId == userId && s.isOwner == true).ToList();
                }
            }
            catch (Exception e)
            {
                som = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemasOwnedByUserId", e, userId);
            }
            return som;
        }

        /// <summary>
        /// Unlike GetOwnersFromSchemaId, this keeps every mapping of the schema whatever its
        /// isOwner value, so each user's flags can be read.
        /// </summary>
        public List<tblSchemaOwnerMapping> GetOwnerStatusFromSchemaId(string schemaId)
        {
            List<tblSchemaOwnerMapping> som = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    som = ixnerixEntities.tblSchemaOwnerMapping.Where(s => s.tblSchema.pkId == schemaId).ToList();
                }
            }
            catch (Exception e)
            {
                som = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetOwnerStatusFromSchemaId", e, schemaId);
            }
            return som;
        }

        /// <summary>
        /// Inserts one mapping per entry of userIds for the schema. Each permission array is a set
        /// of user ids, and a flag is true only for users listed in that array. Example: userIds
        /// {"a","b"} with userSchemaOwner {"b"} gives "a" isOwner false and "b" isOwner true. A
        /// null array makes the call throw and return false; an empty userIds saves nothing and
        /// returns true.
        /// </summary>
        public bool CreateSchemaOwner(string schemaId, string[] userIds, string[] userSchemaOwner, string[] userIdEconomy, string[] userStaffSeeOnly, string[] userStaffNeedsQueue, string[] userStaffNeedsOnly, string[] userChangeOwnEvent, string[] userRecieveAbsenceMsg, string[] userMoveOwnEventToNeeds, string[] userCanSplitOwnEvents)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    //Iterate through the group of participants.
                    for (int index = userIds.Length, i = 0; i < index; i++)
                    {
                        string userId = userIds[i];

                        // Each mapping gets a new Guid key. The boolean arguments start as false
                        // and the flags are set from the arrays below.
                        tblSchemaOwnerMapping som = tblSchemaOwnerMapping.CreatetblSchemaOwnerMapping(
                                                                Guid.NewGuid().ToString(), userId,
                                                                schemaId, false, false, false, false, false, false, false, false, false);

                        // Setting the reference keys links the mapping to the schema and user rows
                        // by primary key without loading those rows.
                        som.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);
                        som.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", userId);

                        som.isOwner = userSchemaOwner.Contains(userId);
                        som.CanSeeEconomy = userIdEconomy.Contains(userId);
                        // Parameter names and flags do not match word for word: userStaffSeeOnly
                        // sets CanSeeStaffNeeds, userStaffNeedsOnly sets CanUseStaffNeeds and
                        // userStaffNeedsQueue sets CanNeedEventQueue.
                        som.CanSeeStaffNeeds = userStaffSeeOnly.Contains(userId);
                        som.CanReceiveAbsenceMsg = userRecieveAbsenceMsg.Contains(userId);
                        som.CanEditOwnEvents = userChangeOwnEvent.Contains(userId);
                        som.CanUseStaffNeeds = userStaffNeedsOnly.Contains(userId);
                        som.CanNeedEventQueue = userStaffNeedsQueue.Contains(userId);
                        som.CanMoveOwnEventToNeeds = userMoveOwnEventToNeeds.Contains(userId);
                        som.CanSplitOwnEvents = userCanSplitOwnEvents.Contains(userId);

                        ixnerixEntities.AddTotblSchemaOwnerMapping(som);
                    }
                    // All new mappings go out in one SaveChanges call, which the Entity Framework
                    // runs in a single transaction, so a failure on any row stores none of them.
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSchemaOwner", e, schemaId, userIds, userIdEconomy);
            }
            return result;
        }

        /// <summary>
        /// Removes every mapping of the schema, owners and non-owners alike. A schema with no
        /// mappings still returns true.
        /// </summary>
        public bool DeleteSchemaOwner(string schemaId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    foreach (tblSchemaOwnerMapping delRecord in ixnerixEntities.tblSchemaOwnerMapping.Where(x => x.tblSchema.pkId == schemaId))
                    {
                        if (delRecord != null)
                        {
                            ixnerixEntities.DeleteObject(delRecord);
                        }
                    }
                    // Rows are only marked deleted inside the loop; this single save sends all the
                    // deletes together.
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteSchemaOwner", e, schemaId);
            }
            return result;
        }
    }
}
