/*
 * Manages rows that link a request code to an event, a user and a mapping type, plus an optional
 * second event as a swap target. The class is a stateless singleton reached through Instance, and
 * each method opens and disposes its own context. Every method catches and logs exceptions with
 * DBErrorLog and signals failure through its return value: false, null, or an empty string for the
 * type-id lookup. CreateNewRequestCode gets a code from a stored procedure. The other methods
 * create mappings for a code, or look them up by code, by user or by event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Ixnerix.Common;
using System.Transactions;

namespace Ixnerix.DataAccessLayer
{
    public class RequestEventMappingDB
    {
        /// <summary>
        /// The only instance, since the constructor is private.
        /// </summary>
        private static RequestEventMappingDB _instance = new RequestEventMappingDB();

        private RequestEventMappingDB()
		{
		}
        
        public static RequestEventMappingDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Deletes the row with the given object's pkId, re-reading it in a fresh context so that a
        /// detached instance can be passed in. Returns false for null input or after a logged
        /// exception, and true otherwise, including when no row has that pkId.
        /// </summary>
        public bool DeleteRequestEventMapping(tblRequestEventMapping rem)
        {
            bool retVal = false;
            if (rem == null)
            {
                return retVal;
            }
            try
            {                
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The parameter is overwritten with the loaded row. The catch therefore logs
                    // that row, or null if none matched, rather than the caller's object.
                    rem = context.tblRequestEventMapping.FirstOrDefault(e => e.pkId == rem.pkId);
                    if (rem != null)
                    {
                        context.DeleteObject(rem);
                        context.SaveChanges();
                    }
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteRequestEventMapping", ex, new object[] { rem });
            }
            return retVal;
        }

        /// <summary>
        /// Marks the row with the given pkId as booked and stamps bookedDateTime with the server's
        /// local time. Return values follow the same rules as DeleteRequestEventMapping.
        /// </summary>
        public bool SetRequestEventMappingAsBooked(tblRequestEventMapping rem)
        {
            bool retVal = false;
            if (rem == null)
            {
                return retVal;
            }
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    rem = context.tblRequestEventMapping.FirstOrDefault(e => e.pkId == rem.pkId);
                    if (rem != null)
                    {
                        rem.booked = true;
                        rem.bookedDateTime = DateTime.Now;
                        // Builds a key from pkId when the loaded row has none, because
                        // ApplyCurrentValues needs the key's entity set name.
                        if (rem.EntityKey == null)
                        {
                            rem.EntityKey = new EntityKey("IxnerixEntities.tblRequestEventMapping", "pkId", rem.pkId);
                        }
                        // ApplyCurrentValues copies rem's scalar values onto the tracked entry
                        // with the same key, so SaveChanges writes booked and bookedDateTime.
                        context.ApplyCurrentValues(rem.EntityKey.EntitySetName, rem);
                        context.SaveChanges();
                    }
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SetRequestEventMappingAsBooked", ex, new object[] { rem });
            }
            return retVal;
        }

        /// <summary>
        /// Returns the first mapping whose requestCode matches, with its mapping type eager-loaded
        /// for use after the context closes. Returns null when none matches or after a logged
        /// exception.
        /// </summary>
        public tblRequestEventMapping GetRequestEventMappingFromCode(String requestCode)
        {
            try
            {
                tblRequestEventMapping retVal = null;
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retVal = context.tblRequestEventMapping.Include("tblRequestEventMappingType").Where(r => r.requestCode == requestCode).FirstOrDefault();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetRequestEventMappingFromCode", ex, new object[] { requestCode });
                return null;
            }
        }

        /// <summary>
        /// Creates a mapping with a new GUID key for requestCode and returns that key, or null
        /// after a logged exception.
        /// </summary>
        public String CreateRequestEventMapping(String requestCode, String eventId, String userId, Ixnerix.Common.Constants.RequestEventMappingType requestEventMappingType, String eventIdTargetForSwap)
        {
            try
            {
                String retVal = "";
                
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    String strType = requestEventMappingType.ToString();                    
                    tblRequestEventMapping rem = tblRequestEventMapping.CreatetblRequestEventMapping(Guid.NewGuid().ToString(), requestCode, false);
                    // Matches the enum value's name against the Name column of
                    // tblRequestEventMappingType; if no row has that name, the type reference is
                    // set to null.
                    rem.tblRequestEventMappingType = context.tblRequestEventMappingType.Where(r=>r.Name == strType).FirstOrDefault();

                    // Links the event and the user by key only, without loading either row.
                    rem.tblEventReference.EntityKey = new EntityKey("IxnerixEntities.tblEvent", "pkId", eventId);
                    rem.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                    // Sets the swap target only for a non-empty id, so null and the empty string
                    // both mean no swap.
                    if (!string.IsNullOrEmpty(eventIdTargetForSwap))
                    {
                        rem.tblEventTargetForSwapReference.EntityKey = new EntityKey("IxnerixEntities.tblEvent", "pkId", eventIdTargetForSwap);
                    }
                    context.AddTotblRequestEventMapping(rem);

                    context.SaveChanges();
                    retVal = rem.pkId;
                }
                
                return retVal;
            }
            catch (Exception ex)
            {
                // Logs only requestCode and eventId, not userId or the type.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateRequestEventMapping", ex, new object[] { requestCode, eventId });
            }
            return null;
        }

        /// <summary>
        /// Runs the pCreateNewRequestCode function import and returns its first row. Returns null
        /// if the import yields no row or throws.
        /// </summary>
        public tblRequestCode CreateNewRequestCode()
        {
            try
            {
                tblRequestCode retVal = null;
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retVal = context.pCreateNewRequestCode().FirstOrDefault();
                }
                return retVal;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateNewRequestCode", ex, new object[] { });
            }
            return null;
        }
        /// <summary>
        /// Returns the event pkId of every mapping for the user, one entry per mapping, so an event
        /// mapped twice appears twice. Returns null after a logged exception and an empty list if
        /// none exist.
        /// </summary>
        public List<string> GetMappingEventIdFromUserId(string userId)
        {
            List<string> retVal = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retVal = context.tblRequestEventMapping.Where(map => map.tblUsers.pkId == userId).Select(map => map.tblEvent.pkId).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetMappingEventIdFromUserId", ex, new object[] { userId });
            }
            return retVal;
        }
        /// <summary>
        /// Returns the tblRequestEventMappingType pkId of the first mapping for the event, or an
        /// empty string when none exists or the query fails. For example, two matching rows give a
        /// two-element list and element 0 is returned. No OrderBy is applied, so which row comes
        /// first is up to the database.
        /// </summary>
        public String GetEventMappingIdFromEventId(string eventId)
        {
            List<string> retVals = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retVals = context.tblRequestEventMapping.Where(e => e.tblEvent.pkId == eventId).Select(e => e.tblRequestEventMappingType.pkId).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under the name GetEventMappingFromEventId.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventMappingFromEventId", ex, new object[] { eventId });
                return "";
            }
            if (retVals.Count >= 1)
            {
                return retVals[0];
            }
            return "";
        }
        /// <summary>
        /// Returns the request codes of mappings that match the event, the user and the type.
        /// requestType is compared with the type's pkId, whereas CreateRequestEventMapping looks
        /// the type up by Name. Returns null after a logged exception and an empty list if nothing
        /// matches.
        /// </summary>
        public List<string> GetEventMappingCodeFromUserAndEventId(string userId, string eventId, String requestType)
        {
            List<string> retVal = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retVal = context.tblRequestEventMapping.Where(e => e.tblEvent.pkId == eventId && e.tblUsers.pkId == userId && e.tblRequestEventMappingType.pkId == requestType).Select(e => e.requestCode).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetEventMappingCodeFromUserAndEventId", ex, new object[] { userId, eventId });
            }
            return retVal;
        }
    }
}
