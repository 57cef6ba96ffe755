/*
 * Loads the events in a date range together with their related objects, types and user mappings,
 * filtered by object, schema or company. Each method runs its query in its own entity context
 * under a read-uncommitted transaction scope and returns a detached list, or null after logging
 * when the query fails. The methods return only events whose schema is active and that are not
 * marked isDeletedMappedToRepeater.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Objects;
using System.Transactions;

namespace Ixnerix.DataAccessLayer
{
    public class ObjectEventDB
    {
        private static ObjectEventDB _instance = new ObjectEventDB();
        private ObjectEventDB()
        { }

        public static ObjectEventDB Instance
        {
            get
            {
                return ObjectEventDB._instance;
            }
        }

        /// <summary>
        /// Returns the events for one object whose dateStart falls within the range; the Include
        /// paths load the related rows eagerly so they stay usable after the context is disposed.
        /// </summary>
        public List<tblEvent> GetObjectEventsAndFullInfoFromDateAndObjectId(DateTime dateStart, DateTime dateEnd, string objectId)
        {
            List<tblEvent> retList = null;
            // The time parts are dropped, so the range runs from midnight of the start day to
            // midnight of the end day, with both ends inclusive; a dateEnd of 17:30 becomes 00:00
            // of that day.
            DateTime StartDate = dateStart.Date;
            DateTime EndDate = dateEnd.Date;

            try
            {
                // The scope sets the isolation level for the query. It is disposed without
                // Complete, which rolls it back, and because the query only reads there is nothing
                // to undo.
                using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, new System.Transactions.TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = entities.tblEvent.Include("tblObject")
                                                .Include("tblObject.tblObjectType")
                                                .Include("tblEventType")
                                                .Include("tblEventType.tblEventTypeClassification")
                                                .Include("tblEventUserMapping")
                                                .Include("tblEventUserMapping.tblUsers")
                                                .Include("tblEventUserMapping.tblUsers.tblUsersExtended")
                                                .Where(e => e.tblObject.pkId == objectId && e.dateStart >= StartDate && e.dateStart <= EndDate && e.isDeletedMappedToRepeater == false && e.tblSchema.active == true).ToList();
                }
            }
            catch (Exception ex)
            {
                // Returning null rather than an empty list lets callers tell a failed query from a
                // range with no events.
                retList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetObjectEventsAndFullInfoFromDateAndObjectId", ex, dateStart, dateEnd, objectId);
            }

            return retList;
        }

        /// <summary>
        /// Works like the object query but for one schema: it requires an attached object, and it
        /// also loads the schema, its station and the request mappings.
        /// </summary>
        public List<tblEvent> GetObjectEventsAndFullInfoFromDateAndSchemaId(DateTime dateStart, DateTime dateEnd, string schemaId)
        {
            DateTime StartDate = dateStart.Date;
            DateTime EndDate = dateEnd.Date;

            List<tblEvent> retList = null;

            try
            {
                using (System.Transactions.TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = entities.tblEvent.Include("tblObject")
                                               .Include("tblObject.tblObjectType")
                                               .Include("tblEventType")
                                               .Include("tblEventType.tblEventTypeClassification")
                                               .Include("tblEventUserMapping")
                                               .Include("tblEventUserMapping.tblUsers")
                                               .Include("tblEventUserMapping.tblUsers.tblUsersExtended")
                                               .Include("tblSchema")
                                               .Include("tblSchema.tblStation")
                                               .Include("tblRequestEventMapping")
                                               .Where(e => e.tblSchema.pkId == schemaId && e.tblObject != null && e.dateStart >= StartDate && e.dateStart <= EndDate && e.isDeletedMappedToRepeater == false && e.tblSchema.active == true).ToList();
                }
            }
            catch (Exception ex)
            {
                retList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetObjectEventsAndFullInfoFromDateAndSchemaId", ex, dateStart, dateEnd, schemaId);
            }

            return retList;
        }

        /// <summary>
        /// Works like the other queries but for a whole company, which is reached through schema
        /// and station. The schema is used in the SQL filter but is not loaded onto the returned
        /// events.
        /// </summary>
        public List<tblEvent> GetObjectEventsFromDateAndCompanyId(DateTime dateStart, DateTime dateEnd, string companyId)
        {
            List<tblEvent> retList = null;
            DateTime StartDate = dateStart.Date;
            DateTime EndDate = dateEnd.Date;

            try
            {
                using (System.Transactions.TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = entities.tblEvent.Include("tblObject")
                                               .Include("tblObject.tblObjectType")
                                               .Include("tblEventType")
                                               .Include("tblEventType.tblEventTypeClassification")
                                               .Include("tblEventUserMapping")
                                               .Include("tblEventUserMapping.tblUsers")
                                               .Include("tblEventUserMapping.tblUsers.tblUsersExtended")
                                               .Where(e => e.tblSchema.tblStation.tblCompany.pkId == companyId && e.tblObject != null && e.dateStart >= StartDate && e.dateStart <= EndDate && e.isDeletedMappedToRepeater == false && e.tblSchema.active == true).ToList();
                }
            }
            catch (Exception ex)
            {
                retList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetObjectEventsFromDateAndCompanyId", ex, dateStart, dateEnd, companyId);
            }

            return retList;
        }
    }
}
