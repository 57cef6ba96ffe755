/*
 * Reads, creates, updates and deletes schema repeaters, and moves events from one repeater id to
 * another through a stored procedure. The shared Instance holds no state, and every method uses
 * its own short-lived entity context, so entities returned by reads are detached once the method
 * ends. UpdateSchemaRepeater works without reading the row first: it attaches a stub that holds
 * only the key and copies the new values onto it. CreateSchemaRepeater hands back the new id,
 * which can then be passed with the old id to UpdateSchemaRepeaterOnEvent. Errors are logged and
 * turned into null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    public class SchemaRepeaterDB
    {
        private static SchemaRepeaterDB _instance = new SchemaRepeaterDB();

        private SchemaRepeaterDB()
        {
        }

        public static SchemaRepeaterDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Get the list of schemaRepeaters from a schemaId
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns></returns>
        public List<tblSchemaRepeater> GetSchemaRepeatersFromSchemaId(string schemaId)
        {
            // Null on failure; otherwise a list that is empty when the schema has no repeaters.
            List<tblSchemaRepeater> srList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The three Include paths load the repeating type, the user mappings and the
                    // activation rows in the same query, so these are filled on the returned
                    // entities after the context is disposed.
                    srList = ixnerixEntities.tblSchemaRepeater.Include("tblSchemaRepeatingType").Include("tblUserSchemaRepeaterMapping").Include("tblSchemaRepaterActivation").Where(s => s.tblSchema.pkId == schemaId).ToList();
                }
            }
            catch (Exception e)
            {
                srList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetSchemaRepeatersFromSchemaId", e, schemaId);
            }
            return srList;
        }

        /// <summary>
        /// Update events when schemaRepeater is updated and a new one is created
        /// </summary>
        /// <param name="oldId">old id</param>
        /// <param name="newId">new id</param>
        /// <returns>bool result</returns>
        public bool UpdateSchemaRepeaterOnEvent(string oldId, string newId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The function import runs the stored procedure directly against the database,
                    // so no SaveChanges is needed. False only means the call threw.
                    ixnerixEntities.pUpdateRepeaterIdOnEvent(oldId, newId);
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateSchemaRepeaterOnEvent", e, oldId, newId);
            }
            return result;
        }

        /// <summary>
        /// Writes Alias, Name, StartDate, EndDate and the schema link of an existing repeater
        /// without reading it first. No other columns are taken from srToUpdate.
        /// </summary>
        public bool UpdateSchemaRepeater(tblSchemaRepeater srToUpdate)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // tempSr only carries the new values and is never attached itself.
                    tblSchemaRepeater tempSr = new tblSchemaRepeater();

                    tempSr.pkId = srToUpdate.pkId;
                    tempSr.EntityKey = new EntityKey("IxnerixEntities.tblSchemaRepeater", "pkId", srToUpdate.pkId);
                    tempSr.Alias = srToUpdate.Alias;
                    tempSr.Name = srToUpdate.Name;
                    tempSr.StartDate = srToUpdate.StartDate;
                    tempSr.EndDate = srToUpdate.EndDate;

                    tempSr.tblSchemaReference.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId", srToUpdate.FkSchemaId);

                    // A separate stub holding only the key becomes the tracked entity, giving
                    // ApplyCurrentValues an object with the same key to copy tempSr's scalar
                    // values onto.
                    ixnerixEntities.Attach(new tblSchemaRepeater() { pkId = tempSr.pkId, EntityKey = tempSr.EntityKey as EntityKey });
                    
                    // The entity set name comes from the key built above, so it matches the set
                    // the stub was attached to.
                    ixnerixEntities.ApplyCurrentValues(tempSr.EntityKey.EntitySetName, tempSr);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateSchemaRepeater", e, srToUpdate);
            }
            return result;
        }

        /// <summary>
        /// Delete a schemaRepeater
        /// </summary>
        /// <param name="srToDelete"></param>
        /// <returns></returns>
        public bool DeleteSchemaRepeater(tblSchemaRepeater srToDelete)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The row is looked up again by key in this context, since only the pkId of
                    // srToDelete is used. When no row matches, nothing is deleted and the method
                    // still returns true.
                    tblSchemaRepeater sr = ixnerixEntities.tblSchemaRepeater.Where(s => s.pkId == srToDelete.pkId).FirstOrDefault();
                    if (sr != null)
                    {
                        ixnerixEntities.DeleteObject(sr);
                        ixnerixEntities.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, e, srToDelete);
            }
            return result;
        }

        /// <summary>
        /// Inserts a new repeater linked to its schema and repeating type, and returns its
        /// generated key through pkId.
        /// </summary>
        public bool CreateSchemaRepeater(tblSchemaRepeater newSchemaRepeater, ref string pkId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // pkId is assigned before SaveChanges, so the caller's variable holds the new
                    // Guid even when the save fails and false is returned.
                    pkId = Guid.NewGuid().ToString();
                    tblSchemaRepeater tempSchemaRepeater = new tblSchemaRepeater();
                    tempSchemaRepeater.pkId = pkId;

                    // The schema and repeating type are linked through the foreign key values on
                    // newSchemaRepeater. Besides these, only Name, Alias and StartDate are copied.
                    tempSchemaRepeater.tblSchemaReference.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId", newSchemaRepeater.FkSchemaId);
                    tempSchemaRepeater.tblSchemaRepeatingTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblSchemaRepeatingType", "pkId", newSchemaRepeater.FkSchemaRepeaterTypeId);
                    tempSchemaRepeater.Name = newSchemaRepeater.Name;
                    tempSchemaRepeater.Alias = newSchemaRepeater.Alias;
                    tempSchemaRepeater.StartDate = newSchemaRepeater.StartDate;

                    ixnerixEntities.AddTotblSchemaRepeater(tempSchemaRepeater);

                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSchemaRepeater", e, newSchemaRepeater, pkId);
            }
            return result;
        }
    }
}
