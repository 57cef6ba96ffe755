/*
 * Reads and writes object groups, their object types and their admin-user links through the Entity
 * Framework context that IxnerixEntitiesFactory creates. The class is a singleton, and each method
 * opens its own short-lived context, runs a single query or save, and disposes the context before
 * returning, so no context is shared between calls. Every method catches all exceptions and logs
 * them through DBErrorLog with the current web user and method name. The failure then shows up as
 * a null result for queries and false for writes, not as a thrown exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;
using System.Data;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Holds no instance state, so the shared instance can be used from any caller without setup.
    /// </summary>
    public class ObjectGroupDB
    {
        /// <summary>
        /// Created eagerly when the type is first touched; the private constructor below keeps this
        /// the only instance.
        /// </summary>
        private static ObjectGroupDB _instance = new ObjectGroupDB();
        private ObjectGroupDB()
        { }

        public static ObjectGroupDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Returns every object type, or null if the query failed; an empty table gives an empty
        /// list, not null.
        /// </summary>
        public List<tblObjectType> ListAllObjectTypes()
        {
            List<tblObjectType> objectTypes = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The return inside using disposes the context before the caller sees the
                    // list, so only data loaded by this query is in the returned entities.
                    objectTypes = (from ot in context.tblObjectType select ot).Distinct().ToList();

                    return objectTypes;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "ListAllObjectTypes",
                                ex,
                                "objectTypes");
            }

            return objectTypes;
        }

        /// <summary>
        /// Returns the company's non-internal groups that at least one tblObject row points to, or
        /// null on error.
        /// </summary>
        public List<tblObjectGroup> ListAllObjectGroupsByCompanyIdHavingUsers(string companyId)
        {
            List<tblObjectGroup> tblObjectGroups = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The join yields one row per matching object, so a group with three objects
                    // appears three times; Distinct collapses that to one entry. Groups with no
                    // objects drop out of the inner join.
                    tblObjectGroups = (from e in context.tblObjectGroup
                                       join o in context.tblObject
                                       on e.pkId equals o.tblObjectGroup.pkId
                                       where e.tblCompany.pkId == companyId && e.isInternal == false
                                       select e).Distinct().ToList();

                    return tblObjectGroups;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "ListAllObjectGroupsByCompanyIdHavingUsers",
                                ex,
                                companyId);
            }

            return tblObjectGroups;
        }

        /// <summary>
        /// Same company filter as ListAllByCompanyId but with no isInternal condition, so internal
        /// groups are included; no join, hence no Distinct.
        /// </summary>
        public List<tblObjectGroup> ListAllObjectGroupsByCompanyIdInclInternal(string companyId)
        {
            List<tblObjectGroup> tblObjectGroups = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblObjectGroups = (from e in context.tblObjectGroup
                                       where e.tblCompany.pkId == companyId
                                       select e).ToList();

                    return tblObjectGroups;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "ListAllObjectGroupsByCompanyIdInclInternal",
                                exc,
                                companyId);
            }

            return tblObjectGroups;
        }

        /// <summary>
        /// Non-internal groups of the company, whether or not any object uses them; null on error.
        /// </summary>
        public List<tblObjectGroup> ListAllByCompanyId(string companyId)
        {
            List<tblObjectGroup> tblObjectGroups = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblObjectGroups = (from e in context.tblObjectGroup
                                       where e.tblCompany.pkId == companyId && e.isInternal == false
                                       select e).ToList();

                    return tblObjectGroups;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "ListAllByCompanyId",
                                exc,
                                companyId);
            }

            return tblObjectGroups;
        }

        /// <summary>
        /// Returns null both when no group has this key and when the query throws, so callers
        /// cannot tell the two cases apart from the result.
        /// </summary>
        public tblObjectGroup GetById(string pkId)
        {
            tblObjectGroup tblObjectGroup = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblObjectGroup = (from e in context.tblObjectGroup
                                       where e.pkId == pkId
                                       select e).FirstOrDefault();

                    return tblObjectGroup;
                }
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "GetById",
                                exc,
                                pkId);
            }

            return tblObjectGroup;
        }

        /// <summary>
        /// Overwrites the stored group whose key is curr.pkId with all scalar values of curr. It
        /// returns true unless an exception was caught.
        /// </summary>
        public bool Update(tblObjectGroup curr)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A detached entity built in code has no EntityKey; the stub attach below
                    // needs one, so it is built from pkId.
                    if (curr.EntityKey == null)
                    {
                        curr.EntityKey = new EntityKey("IxnerixEntities.tblObjectGroup", "pkId", curr.pkId);
                    }

                    // When curr has no company key, it defaults to the logged-in user's company;
                    // with no user, the reference stays without a key.
                    if (curr.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                    {
                        curr.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    }

                    // A stub holding only the key is attached as unchanged. ApplyCurrentValues
                    // then copies the scalar values of curr onto it, and every property is marked
                    // modified so all of them are saved. This needs curr.EntityKey, which is set just
                    // above when it is missing.
                    context.Attach(new tblObjectGroup { pkId = curr.pkId, EntityKey = curr.EntityKey });
                    // ApplyCurrentValues returns the attached stub, now holding curr's values;
                    // marking it Modified makes SaveChanges write every column, not just changed
                    // ones.
                    tblObjectGroup attached = context.ApplyCurrentValues(curr.EntityKey.EntitySetName, curr);
                    context.ObjectStateManager.ChangeObjectState(attached, EntityState.Modified);
                    // If no row has this key, the update affects no rows and the context throws;
                    // this is caught below and the method returns false.
                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                result = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "Update",
                                exc,
                                curr);
            }

            return result;
        }

        /// <summary>
        /// Inserts curr under a new GUID key, replacing any pkId it already had. The company
        /// defaults to the current web user's company the same way Update does.
        /// </summary>
        public bool Create(tblObjectGroup curr, out string pkId)
        {
            // Assigned before the try, so pkId holds a GUID even when the insert fails; callers
            // must check the return value before using it.
            pkId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    curr.pkId = pkId;
                    if (curr.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                    {
                        curr.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    }
                    context.AddTotblObjectGroup(curr);
                    context.SaveChanges();
                }

                return true;
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "Create",
                                exc,
                                curr);
            }

            return false;
        }

        /// <summary>
        /// Same insert as the other Create overload, but when curr has no company key it uses the
        /// companyId argument instead of the web user's company. It does not need a logged-in user.
        /// </summary>
        public bool Create(tblObjectGroup curr, out string pkId, string companyId)
        {
            pkId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    curr.pkId = pkId;
                    // An existing company key on curr wins over the companyId argument.
                    if (curr.tblCompanyReference.EntityKey == null)
                    {
                        curr.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    }
                    context.AddTotblObjectGroup(curr);
                    context.SaveChanges();
                }

                return true;
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                exc,
                                curr);
            }

            return false;
        }

        /// <summary>
        /// Deletes the stored group with curr's key; only the key of curr is read.
        /// </summary>
        public bool Delete(tblObjectGroup curr)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // First throws when no row matches, so a missing group ends in the catch
                    // block, is logged, and returns false.
                    tblObjectGroup obj = context.tblObjectGroup.First(r => r.pkId == curr.pkId);

                    if (obj != null)
                    {
                        context.DeleteObject(obj);
                        context.SaveChanges();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "Delete",
                                ex,
                                curr);
            }

            return false;
        }

        /// <summary>
        /// Returns the admin links of the group whose key is employeeGroupId, or null on error; a
        /// group with no admins gives an empty list.
        /// </summary>
        public List<tblObjectGroupUserAdmins> GetObjectGroupAdmins(string employeeGroupId)
        {
            List<tblObjectGroupUserAdmins> tblObjectGroupUserAdmins = null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Include loads the group and user of each link in the same query. Without it,
                    // those navigation properties would not be loaded once the context is
                    // disposed.
                    tblObjectGroupUserAdmins = context.tblObjectGroupUserAdmins.Include("tblObjectGroup")
                        .Include("tblUsers").Where(s => s.tblObjectGroup.pkId == employeeGroupId)
                        .ToList();
                }
            }
            catch (Exception exc)
            {
                tblObjectGroupUserAdmins = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "GetObjectGroupAdmins",
                                exc,
                                employeeGroupId);
            }

            return tblObjectGroupUserAdmins;
        }

        /// <summary>
        /// Adds one admin link per user id to the group, each with a fresh GUID key. Nothing here
        /// filters repeated ids, so a user listed twice gets two links.
        /// </summary>
        public bool CreateObjectGroupAdmins(string employeeGroupId, string[] userId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A null userId array throws here and returns false; an empty array adds
                    // nothing and still returns true.
                    for (int i = 0; i < userId.Length; i++)
                    {
                        tblObjectGroupUserAdmins tblObjectGroupUserAdmins =
                            Ixnerix.DataAccessLayer.tblObjectGroupUserAdmins.CreatetblObjectGroupUserAdmins(Guid.NewGuid().ToString());

                        // Setting reference keys links the new row to the user and group without
                        // loading either entity; a key that matches no row fails at SaveChanges.
                        tblObjectGroupUserAdmins.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId[i]);
                        tblObjectGroupUserAdmins.tblObjectGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblObjectGroup", "pkId", employeeGroupId);

                        context.AddTotblObjectGroupUserAdmins(tblObjectGroupUserAdmins);
                    }

                    // One SaveChanges for all rows, so they are saved as a single batch in one
                    // context; on a failure the method returns false.
                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                result = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "CreateObjectGroupAdmins",
                                exc,
                                employeeGroupId,
                                userId);
            }

            return result;
        }

        /// <summary>
        /// Removes every admin link of the group and returns true even when there were none; false
        /// only on an exception.
        /// </summary>
        public bool DeleteObjectGroupAdmins(string employeeGroupId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The query runs as the loop enumerates it; DeleteObject only marks rows, and
                    // nothing is removed until SaveChanges below.
                    foreach (tblObjectGroupUserAdmins o in
                                context.tblObjectGroupUserAdmins.Where(x => x.tblObjectGroup.pkId == employeeGroupId))
                    {
                        if (o != null)
                        {
                            context.DeleteObject(o);
                        }
                    }

                    context.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                result = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(),
                                GetType().FullName,
                                "DeleteObjectGroupAdmins",
                                exc,
                                employeeGroupId);
            }

            return result;
        }
    }
}
