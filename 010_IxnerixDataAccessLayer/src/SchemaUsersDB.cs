/*
 * Maintains which users belong to which schema and the sort order each viewer gives those users.
 * Each call opens and disposes its own entity context through the shared Instance, so the methods
 * share no state. Removal, order creation, event-time listing and company listing go through
 * stored procedures, reading back a return code or result rows. The other methods query
 * tblSchemaUsers and tblSchemaUserOrder directly. A schema user is known both by its schema and
 * user pair and by a numeric schemaUsersId, which GetSchemaUserIdOrderByUserAndSchema resolves for
 * passing to CreateSchemaUserOrderByList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixnerix.Common;
using System.Data;

namespace Ixnerix.DataAccessLayer
{
    public class SchemaUsersDB
    {
        private static SchemaUsersDB _instance = new SchemaUsersDB();

        private SchemaUsersDB()
        {
        }

        public static SchemaUsersDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Inserts the given entity as it is through this call's context. It returns true once the
        /// save succeeds; any exception, including a save error, returns false.
        /// </summary>
        public bool AddSchemaUsers(tblSchemaUsers user)
        {
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    ixnerixEntities.AddTotblSchemaUsers(user);
                    ixnerixEntities.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListUsersForSchema", e, user);
                return false;
            }
        }

        /// <summary>
        /// List Users
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns></returns>
        public List<tblSchemaUsers> ListUsersForSchema(string schemaId)
        {
            List<tblSchemaUsers> schemaUsers = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The Includes load the schema, the user and the order rows along with each
                    // membership, so they stay readable after the context is disposed.
                    schemaUsers = ixnerixEntities.tblSchemaUsers.Include("tblSchema").Include("tblUsers").Include("tblSchemaUserOrder").Where(s => s.tblSchema.pkId == schemaId).ToList();
                }
            }
            catch (Exception e)
            {
                schemaUsers = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListUsersForSchema", e, schemaId);
            }
            return schemaUsers;
        }

        /// <summary>
        /// Gets users and how many times they are on a date
        /// </summary>
        /// <param name="date"></param>
        /// <param name="schemaId"></param>
        /// <returns></returns>
        public List<pListUsersWithEventTimesOnSchemaAndDate> ListUsersAndTimesOnSchemaAndDate(DateTime date, string schemaId)
        {
            List<pListUsersWithEventTimesOnSchemaAndDate> result = null;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the procedure and reads all its rows while the context is still
                    // open; result stays null if the call throws.
                    result = ixnerixEntities.pListUsersWithEventTimesOnSchemaAndDate(date, schemaId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListUsersAndTimesOnSchemaAndDate", e, date, schemaId);
            }
            return result;
        }

        /// <summary>
        /// Lists all users for company and assigns them to schemaviewer option
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public List<pListCompanyUsersAndSchemaView_Result> ListCompanyUsersAndSchemaView(string companyId)
        {
            List<pListCompanyUsersAndSchemaView_Result> result = null;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Passes the company id to the stored procedure and returns its rows as a
                    // list, or null on failure.
                    result = ixnerixEntities.pListCompanyUsersAndSchemaView(companyId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompanyUsersAndSchemaView", e, companyId);
            }
            return result;
        }

        /// <summary>
        /// Removes a user from schema 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="schemaId"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public bool RemoveUserFromSchemaAndDate(string userId, string schemaId, DateTime startDate)
        {
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The removal is done by a stored procedure; this method only interprets the
                    // return code it sends back.
                    var remove = ixnerixEntities.RemoveUserFromSchema(userId, schemaId, startDate);
                    tblReturnValue ret = remove.FirstOrDefault();
                    // Success needs a first row with returnValue 1. No row, or any other value
                    // such as 0, gives false, the same as an exception.
                    return ret != null && ret.returnValue == 1;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RemoveUserFromSchemaAndDate", e, userId, schemaId, startDate);
                return false;
            }
        }

        /// <summary>
        /// Retreives the schemaUserId by the combination of schema and user
        /// </summary>
        /// <param name="schemaId">User's schema</param>
        /// <param name="userId">User</param>
        /// <returns>0 no schemaUserId existed | -1 on error | other value -> id</returns>
        public int GetSchemaUserIdOrderByUserAndSchema(string schemaId, string userId)
        {
            // -1 remains only when the query throws.
            int result = -1;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // When no membership matches, FirstOrDefault yields the int default 0, which
                    // is where the documented 0 comes from.
                    result = ixnerixEntities.tblSchemaUsers.Where(schemaUser => schemaUser.tblSchema.pkId == schemaId && schemaUser.tblUsers.pkId == userId).Select(schemaUser => schemaUser.schemaUsersId).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListSchemaUserOrderByUserAndSchema", e, schemaId, userId);
            }
            return result;
        }

        /// <summary>
        /// Creates and Updateds the SchemaUserOrderList with a userId
        /// </summary>
        /// <param name="currentUserId">logged in user</param>
        /// <param name="userId"> the current user</param>
        /// <param name="schemaId"></param>
        /// <param name="schemaUserId"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public bool CreateSchemaUserOrderByList(string currentUserId, string userId, string schemaId, int schemaUserId, int sortOrder)
        {
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The procedure both creates and updates the order row; only a first returned
                    // row with returnValue 1 counts as success.
                    tblReturnValue result = ixnerixEntities.CreateAndUpdateSchemaUserOrder(currentUserId, userId, schemaId, schemaUserId, sortOrder).FirstOrDefault();
                    return (result != null && result.returnValue == 1);
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSchemaUserOrderByList", e);
                return false;
            }
        }

        /// <summary>
        /// List All Users inside this schema
        /// filtered by the current user's sortorder
        /// </summary>
        /// <param name="currentSchemaId">This schema</param>
        /// <param name="currentUserId">Current User</param>
        /// <returns>List of users and their ordering for this user</returns>
        public Dictionary<string, int> ListUsersOrderByUserAndSchema(string currentSchemaId, string currentUserId)
        {
            try
            {
                // Maps each user id to the sort order the current user gave them in this schema.
                // For example, order rows u1 → 2 and u2 → 1 give {u1: 2, u2: 1}.
                Dictionary<string, int> result = new Dictionary<string, int>();
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The first pass collects the user ids for which the current user has an order
                    // row in this schema.
                    var schemaUserIdsList = ixnerixEntities.tblSchemaUserOrder.Where(schemaUserOrder => schemaUserOrder.tblSchemaUsers.tblSchema.pkId == currentSchemaId && schemaUserOrder.fkUserId == currentUserId).Select(schemaUserOrder => schemaUserOrder.tblSchemaUsers.tblUsers.pkId).ToList();
                    foreach (string schemaUserId in schemaUserIdsList)
                    {
                        // A second query per user fetches the SortOrder, so N users cost N+1
                        // queries. If a user appears twice in the first list, Add throws and the
                        // whole method returns null.
                        int schemaUserIdOrder = ixnerixEntities.tblSchemaUserOrder.Where(userOrder => userOrder.tblSchemaUsers.tblUsers.pkId == schemaUserId && userOrder.fkUserId == currentUserId && userOrder.tblSchemaUsers.tblSchema.pkId == currentSchemaId).Select(userOrder => userOrder.SortOrder).ToList().FirstOrDefault();
                        result.Add(schemaUserId, schemaUserIdOrder);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListUsersOrderByUserAndSchema", e, currentSchemaId, currentUserId);
                return null;
            }
        }

        /// <summary>
        /// Retreives only one user order based on current user and schema
        /// </summary>
        /// <param name="schemaId"></param>
        /// <param name="currentUserId"></param>
        /// <param name="userId"></param>
        /// <returns>A List with max one order per user and schema</returns>
        public Dictionary<int, string> RetreiveUserOrderByUserAndSchema(string schemaId, string currentUserId, string userId)
        {
            try
            {
                Dictionary<int, string> result = new Dictionary<int, string>();
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Despite its name, schemaUsersIdList is a single int; it is 0 when the user
                    // is not a member of the schema.
                    var schemaUsersIdList = ixnerixEntities.tblSchemaUsers.Where(schemaUsers => schemaUsers.tblSchema.pkId == schemaId && schemaUsers.tblUsers.pkId == userId).Select(schemaUsers => schemaUsers.schemaUsersId).FirstOrDefault();
                    var userOrderObj = ixnerixEntities.tblSchemaUserOrder.Where(schemaUserOrder => schemaUserOrder.fkSchemaUserId == schemaUsersIdList && schemaUserOrder.fkUserId == currentUserId).FirstOrDefault();
                    // The dictionary is keyed by sort order with the user id as value, the reverse
                    // of ListUsersOrderByUserAndSchema. It holds at most one entry and is empty
                    // when no order row exists.
                    if (userOrderObj != null)
                    {
                        result.Add(userOrderObj.SortOrder, userId);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "RetreiveUserOrderByUserAndSchema", e, schemaId, userId);
                return null;
            }
        }
    }
}
