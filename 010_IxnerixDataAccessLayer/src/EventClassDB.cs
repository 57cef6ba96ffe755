/*
 * Creates and deletes event class rows, each call in its own entity context from
 * IxnerixEntitiesFactory. Errors are logged through DBErrorLog and turned into null or false, and
 * the single shared instance is reached through Instance.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Objects.SqlClient;

namespace Ixnerix.DataAccessLayer
{
    public class EventClassDB
    {
        private static EventClassDB _instance = new EventClassDB();

        private EventClassDB()
        { }

        public static EventClassDB Instance
        {
            get
            {
                return EventClassDB._instance;
            }
        }

        /// <summary>
        /// Inserts an event class under a new GUID key, linked by key to its event type, class type
        /// and creating user, and stamped with the current local time. Returns the saved entity, or
        /// null if the key already exists or anything fails.
        /// </summary>
        public tblEventClass CreateEventClass(string fkEventTypeId, int fkEventClassTypeId, TimeSpan startTime, TimeSpan endTime, string fkCreatedById, double factor, Boolean exportDespiteAbsence)
        {
            string pkid = Guid.NewGuid().ToString();
            
            try
            {
                // The transaction scope wraps the existence check and the insert; it commits only
                // when Complete is reached, so an early exit or an exception rolls it back.
                using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, new System.Transactions.TransactionOptions() { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Checks that the new GUID is not already in the table; if it is, nothing is
                    // written and null is returned.
                    if (entities.tblEventClass.FirstOrDefault(e => e.pkId == pkid) == null)
                    {
                        tblEventClass newEventClass = tblEventClass.CreatetblEventClass(pkid, fkEventTypeId, fkEventClassTypeId, startTime, endTime, DateTime.Now, fkCreatedById, factor, exportDespiteAbsence);

                        newEventClass.tblEventTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblEventType", "pkId", fkEventTypeId);
                        // The class type is keyed by its int "id" column, unlike the string "pkId"
                        // keys on either side.
                        newEventClass.tblEventClassTypeReference.EntityKey = new EntityKey("IxnerixEntities.tblEventClassType", "id", fkEventClassTypeId);
                        newEventClass.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", fkCreatedById);

                        entities.AddTotblEventClass(newEventClass);
                        entities.SaveChanges();
                        transaction.Complete();

						return newEventClass;
					}
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateEvent", ex);
            }

            return null;
        }

        /// <summary>
        /// Deletes the row with the given key and returns true; false means the row was missing or
        /// the delete failed.
        /// </summary>
        public bool DeleteEventClass(string pkid)
        {
            try
            {
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // First throws when no row matches, so a missing key ends in the catch and
                    // returns false.
                    tblEventClass EventClass = entities.tblEventClass.First(e => e.pkId == pkid);

                    if (EventClass != null)
                    {
                        entities.DeleteObject(EventClass);
                        entities.SaveChanges();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RemoveEventClass", ex);
            }

            return false;
        }
    }
}
