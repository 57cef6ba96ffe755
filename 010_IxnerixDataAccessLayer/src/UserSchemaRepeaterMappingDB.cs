/*
 * Reads and writes the mappings that link users to schema repeaters through a singleton that opens
 * a new entity context per call. Failures are logged with the current web user; writes then return
 * false and lookups return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.DataAccessLayer
{
    public class UserSchemaRepeaterMappingDB
    {
        /// <summary>
        /// The single instance; the private constructor keeps callers on Instance.
        /// </summary>
        private static readonly UserSchemaRepeaterMappingDB _instance = new UserSchemaRepeaterMappingDB();

        private UserSchemaRepeaterMappingDB() {}

        public static UserSchemaRepeaterMappingDB Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Deletes by the given mapping's pkId only. First throws when no row matches, which is
        /// logged and returns false.
        /// </summary>
        public bool DeleteUserSchemaRepeaterMapping(tblUserSchemaRepeaterMapping usrmToDelete)
        {
            bool ret = true;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The row is loaded into this context first, because DeleteObject needs an
                    // entity the context tracks.
                    var usrm = conn.tblUserSchemaRepeaterMapping.First(u => u.pkId == usrmToDelete.pkId);
                    conn.DeleteObject(usrm);
                    conn.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ret = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteUserSchemaRepeaterMapping", ex, usrmToDelete);
            }
            return ret;
        }

        /// <summary>
        /// Inserts a mapping from the stub's UserOrder and the keys of its repeater and user. A
        /// stub whose tblSchemaRepeater or tblUsers is null throws inside the try, so the method
        /// returns false.
        /// </summary>
        public bool CreateUserSchemaRepeaterMapping(tblUserSchemaRepeaterMapping stubUserSchemaRepeaterMapping)
        {
            bool ret = true;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The generated factory takes the key first; 0 is passed, and the mapping's
                    // own key is not copied from the stub.
                    tblUserSchemaRepeaterMapping usrm = tblUserSchemaRepeaterMapping.CreatetblUserSchemaRepeaterMapping(0, stubUserSchemaRepeaterMapping.UserOrder);
                    // Linking by EntityKey writes the foreign keys without loading the repeater or
                    // user rows.
                    usrm.tblSchemaRepeaterReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchemaRepeater", "pkId", stubUserSchemaRepeaterMapping.tblSchemaRepeater.pkId);
                    usrm.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", stubUserSchemaRepeaterMapping.tblUsers.pkId);
                    conn.AddTotblUserSchemaRepeaterMapping(usrm);
                    conn.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ret = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateUserSchemaRepeaterMapping", ex, stubUserSchemaRepeaterMapping);
            }
            return ret;
        }

        /// <summary>
        /// Returns the repeater's mappings with event and user loaded, an empty list when none
        /// match, or null after a failure.
        /// </summary>
        public List<tblUserSchemaRepeaterMapping> GetUserSchemaReapeterMapping(string repeaterId)
        {
            List<tblUserSchemaRepeaterMapping> ret = null;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    ret = conn.tblUserSchemaRepeaterMapping
                        .Include("tblEvent")
                        .Include("tblUsers")
                        .Where(e => e.tblSchemaRepeater.pkId == repeaterId)
                            .ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetUserSchemaReapeterMapping", ex, repeaterId);
            }
            return ret;
        }

        /// <summary>
        /// Returns the user's mappings with the repeater and its repeating type loaded, so callers
        /// can read them after the context is disposed. The result is null after a failure.
        /// </summary>
        public List<tblUserSchemaRepeaterMapping> ListUserSchemaReapeterMappingByUserId(string userId)
        {
            List<tblUserSchemaRepeaterMapping> ret = null;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    ret = conn.tblUserSchemaRepeaterMapping
                        .Include("tblSchemaRepeater")
                        .Include("tblUsers")
                        .Include("tblSchemaRepeater.tblSchemaRepeatingType")
                        .Where(e => e.tblUsers.pkId == userId)
                            .ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListUserSchemaReapeterMappingByUserId", ex, userId);
            }
            return ret;
        }
    }
}
