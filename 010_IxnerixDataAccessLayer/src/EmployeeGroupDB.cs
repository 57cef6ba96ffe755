/*
 * Reads and writes employee group rows, along with the admin rows and schema view mapping rows
 * that link groups to users, through the context from IxnerixEntitiesFactory. Each method opens
 * its own context, runs one query, one function call or one SaveChanges, and disposes the context
 * before returning. Entities therefore come back detached, and nothing is shared between calls.
 * Exceptions are caught and turned into null for queries or false for writes, and all methods
 * except GetIsInternal log them to DBErrorLog first. When Update or the two-argument Create gets a
 * group with no company key, the group is linked to the current web user's company.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Ixnerix.Common;

#endregion

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Has no instance state of its own. Each call builds and disposes its own context, so the
    /// shared instance carries nothing from one call to the next.
    /// </summary>
    public class EmployeeGroupDB
    {
        /// <summary>
        /// Built once when the type is initialized. Instance is the only way to obtain it because
        /// the constructor is private.
        /// </summary>
        private static readonly EmployeeGroupDB _instance = new EmployeeGroupDB();

        private EmployeeGroupDB()
        {
        }

        public static EmployeeGroupDB Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returnerar alla schemagrupper för angiven company som har korrekta användare.
        /// </summary>
        /// <param name="companyId">Id på company.</param>
        /// <returns>List<tblEmployeeGroup>/returns>
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyIdHavingUsers(string companyId)
        {
            // Stays null if the query throws. Null therefore means failure, while an empty list
            // means no group matched.
            List<tblEmployeeGroup> list = null;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The inner join pairs each group with each of its users. A group with no
                    // users drops out, and a group with several users appears once per user until
                    // Distinct collapses the copies. Example: non-internal group A with three
                    // users and non-internal group B with none, both in the company, gives [A].
                    list = context.tblEmployeeGroup.Join(context.tblUsers, e => e.pkId, u => u.tblEmployeeGroup.pkId,
                                                         (e, u) => new {e, u}).Where(
                                                             x =>
                                                             x.e.tblCompany.pkId == companyId &&
                                                             x.e.isInternal == false).Select(x => x.e).Distinct().ToList();

                    // Returning inside the using block still disposes the context, and ToList has
                    // already materialized the rows.
                    return list;
                }
            }
            catch (Exception ex)
            {
                // After logging, control falls through and the method returns null.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListAllEmployeeGroupsByCompanyIdHavingUsers", ex, companyId);
            }
            return list;
        }

        /// <summary>
        /// Lists the employee groups of the company that are not included in the schema,
        /// with each group's users loaded.
        /// </summary>
        /// <param name="companyId">company id for the company</param>
        /// <returns>List of employee groups not included in the schema</returns>
        public List<tblEmployeeNotInSchema> ListAllEmployeeGroupsNotInclCostInSchema(string companyId)
        {
            // Null is kept as the failure signal, so callers can tell an error apart from a
            // company with no such rows.
            List<tblEmployeeNotInSchema> list = null;
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The Include path loads each row's group and that group's users in the same
                    // query, so both are filled on the detached results. The company filter
                    // reaches the company through the group, so rows with no group cannot match.
                    list = context.tblEmployeeNotInSchema.Include("tblEmployeeGroup.tblUsers").Where(e => e.tblEmployeeGroup.tblCompany.pkId == companyId).ToList();

                    return list;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListAllEmployeeGroupsNotInclCostInSchema", ex, companyId);
            }
            return list;
        }

        /// <summary>
        /// Returnerar alla schemagrupper för angiven company som har korrekt chef.
        /// </summary>
        /// <param name="companyId">Id på company.</param>
        /// <returns>List<tblEmployeeGroup>/returns>
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyIdHavingAdminUsers(string companyId)
        {
            // Null on failure, empty list when no group qualifies.
            List<tblEmployeeGroup> list = null;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // SelectMany pairs each group with every user in its users collection. The
                    // filter keeps non-internal groups of the company that have a user with
                    // UserLevel 400 or more. It also requires that user's own group reference to
                    // point back at the same group. Example: users at levels 100 and 450 give the
                    // group once after Distinct; users at levels 100 and 300 exclude it.
                    list =
                        context.tblEmployeeGroup.SelectMany(e => e.tblUsers,
                                                            (e, u) => new {e, u}).Where(
                                                                x =>
                                                                x.e.tblCompany.pkId == companyId &&
                                                                x.e.isInternal == false && x.u.UserLevel >= 400 &&
                                                                x.e.pkId == x.u.tblEmployeeGroup.pkId).Select(x => x.e).
                            Distinct().ToList();
                }

              

                // The list is returned after the using block has disposed the context; ToList has
                // already run the query.
                return list;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListAllEmployeeGroupsByCompanyIdHavingAdminUsers", ex, companyId);
            }
            return list;
        }

        /// <summary>
        /// Lists all employeeGroups for company including internal groups
        /// </summary>
        /// <param name="companyId">company id for the company</param>
        /// <returns>List of employeeGroups for a company</returns>
        public List<tblEmployeeGroup> ListAllEmployeeGroupsByCompanyIdInclInternal(string companyId)
        {
            List<tblEmployeeGroup> list = null;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Company is the only filter. The result is the groups ListAllByCompanyId
                    // returns plus the company's internal groups.
                    list = context.tblEmployeeGroup.Where(e => e.tblCompany.pkId == companyId).ToList();

                   
                    return list;
                }
            }
            catch (Exception ex)
            {
                // Logs and returns null, so an error cannot be mistaken for a company with no
                // groups.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListAllEmployeeGroupsByCompanyIdInclInternal", ex, companyId);
            }
            return list;

        }

        /// <summary>
        /// Returnerar alla ickeinterna schemagrupper för angiven company.
        /// </summary>
        /// <param name="companyId">Id på company.</param>
        /// <returns>List<tblEmployeeGroup>/returns>
        public List<tblEmployeeGroup> ListAllByCompanyId(string companyId)
        {
            List<tblEmployeeGroup> list = null;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Unlike ListAllEmployeeGroupsByCompanyIdHavingUsers, this keeps groups
                    // whether or not any user belongs to them.
                    list = context.tblEmployeeGroup.Where(e => e.tblCompany.pkId == companyId && e.isInternal == false).ToList();

                    return list;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListAllByCompanyId", ex, companyId);
            }
            return list;
        }

        /// <summary>
        /// Lists the stafftimer employee group by the company id.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <returns></returns>
        public List<tblEmployeeGroup> ListStafftimerEmployeeGroupByCompanyId(string companyId)
        {
            List<tblEmployeeGroup> list = null;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Matches the group name exactly against a fixed string, so a renamed group no
                    // longer matches. A list is returned because nothing here stops a company from
                    // having several groups with that name.
                    list = context.tblEmployeeGroup.Where(e => e.tblCompany.pkId == companyId && e.name == "Skapad via stämpelklockan").ToList();

                    return list;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListStafftimerEmployeeGroupByCompanyId", ex, companyId);
            }
            return list;
        }

        /// <summary>
        /// Gets a value indicating if the employeegroup with the given id is internal or not.
        /// </summary>
        /// <param name="userId">Id som jämförs mot schemagruppens id.</param>
        /// <returns>True om gruppen är intern, annars false.</returns>
        public bool GetIsInternal(string userId)
        {
            try
            {
                bool returnValue;

                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The parameter is compared with the group's pkId. Projecting only the flag
                    // and taking FirstOrDefault yields false when no group matches. False
                    // therefore covers both a non-internal group and a missing one.
                    returnValue =
                        context.tblEmployeeGroup.Where(tblEmployeeGroup => tblEmployeeGroup.pkId == userId).Select(
                            tblEmployeeGroup => tblEmployeeGroup.isInternal).FirstOrDefault();
                }

                return returnValue;
            }
            catch (Exception)
            {
                // This is the only method that swallows errors without logging. A failure also
                // returns false, so it cannot be told apart from a non-internal group.
                return false;
            }
          
        }

        /// <summary>
        /// Returnerar en schemagrupp med angiven id.
        /// </summary>
        /// <param name="pkId">Id på angiven schemagrupp.</param>
        /// <returns>Schemagrupp med angiven id, annars null om inget hittas.</returns>
        public tblEmployeeGroup GetById(string pkId)
        {
            tblEmployeeGroup schemaGroup = null;

            try
            {
                // The read runs under ReadUncommitted isolation. The query does not wait on rows
                // locked by other open transactions and may see their uncommitted changes.
                var transactionOptions = new TransactionOptions();
                transactionOptions.IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted;
                // TransactionScopeOption.Required joins the caller's ambient transaction if there
                // is one; otherwise it starts a new transaction for this read.
                using (var scope = new TransactionScope(TransactionScopeOption.Required, transactionOptions))
                {
                    using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // Include loads the union deal together with the group, so it is readable
                        // after the context is gone. FirstOrDefault gives null when no group has
                        // this pkId.
                        schemaGroup =
                            context.tblEmployeeGroup.Include("tblUnionDeal").Where(e => e.pkId == pkId).FirstOrDefault();
                        return schemaGroup;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and returns null, the same value as a missing group.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetById", ex, pkId);
            }
            return schemaGroup;
        }

        /// <summary>
        /// Sätter schemagruppens FK för kollektivavtalet.
        /// </summary>
        /// <param name="groupId">Pk för schemagruppen som skall ha nytt FK.</param>
        /// <param name="fkUnionDealId">Nya kollektivavtalet som skall sättas.</param>
        /// <returns>Om det gick att uppdatera.</returns>
        public bool SetUserGroupUnionDealFk(string groupId, string fkUnionDealId)
        {
            var success = true;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A null or empty groupId skips the database call, and the method still
                    // reports true.
                    if (!string.IsNullOrEmpty(groupId))
                    {
                        // The change is made by this context function in the database, with no
                        // entity loaded or tracked. fkUnionDealId is passed through unchanged.
                        context.pEmployeeGroupUpdateFkUnionDealId(groupId, fkUnionDealId);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only an exception makes the result false. A call that matches no group still
                // counts as success here.
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "SetUserGroupUnionDealFk", ex, groupId, fkUnionDealId);
            }

            return success;
        }

        /// <summary>
        /// Uppdaterar angiven anställningsgrupp.
        /// </summary>
        /// <param name="curr">Grupp som skall uppdateras.</param>
        /// <returns>Om det gick att uppdatera.</returns>
        public bool Update(tblEmployeeGroup curr)
        {
            var success = true;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A group built in memory rather than loaded has no key, so one is formed from
                    // its pkId. The stub attached below is matched to the stored row through this
                    // key.
                    if (curr.EntityKey == null)
                    {
                        curr.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", curr.pkId);
                    }
                    // The company link is filled in only when it is missing and a web user exists.
                    // Otherwise the reference is left as the caller set it.
                    if (curr.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                    {
                        curr.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId",
                                                                           Util.RetriveCurrentWebUser().CompanyId);
                    }
                    // Attaches a stub that holds only the key, so the context tracks the row
                    // without reading it from the database.
                    context.Attach(new tblEmployeeGroup {pkId = curr.pkId, EntityKey = curr.EntityKey});
                    // Copies the scalar values of curr onto the attached stub. SaveChanges then
                    // writes them as an update of the row with this pkId.
                    context.ApplyPropertyChanges(curr.EntityKey.EntitySetName, curr);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                // Any failure, including a missing row or a constraint error, is logged with the
                // whole entity and reported as false.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "Update", ex, new object[] { curr });
            }

            return success;
        }

        /// <summary>
        /// Skapar en anställningsgrupp.
        /// </summary>
        /// <param name="curr">Schemagrupp som skall sparas.</param>
        /// <param name="pkId">Fick värde för den nya gruppens id.</param>
        /// <returns>Om det gick att skapa.</returns>
        public bool Create(tblEmployeeGroup curr, out string pkId)
        {
            // The Guid is assigned before the try block. The out value is therefore set even when
            // the method returns false and no row was stored.
            pkId = Guid.NewGuid().ToString();
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Overwrites any pkId the caller had put on the entity.
                    curr.pkId = pkId;

                    // With no web user and no existing company key, the group is added without a
                    // company reference.
                    if (curr.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                    {
                        curr.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId",
                                                                           Util.RetriveCurrentWebUser().CompanyId);
                    }
                    // The entity is added to this context, and the following SaveChanges inserts
                    // it.
                    context.AddTotblEmployeeGroup(curr);
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Logs and returns false, while pkId still holds the Guid generated above.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "Create", ex, new object[] { curr });
            }
            return false;
        }

        /// <summary>
        /// Skapar en anställningsgrupp.
        /// </summary>
        /// <param name="curr">Anställningsgrupp som skall sparas.</param>
        /// <param name="pkId">Pk-fältet för denna anställningsgrupp.</param>
        /// <param name="companyId">Id på company.</param>
        /// <returns>Om det gick att skapa.</returns>
        public bool Create(tblEmployeeGroup curr, out string pkId, string companyId)
        {
            // As in the other overload, the new id is generated and returned through pkId whether
            // or not the insert succeeds.
            pkId = Guid.NewGuid().ToString();
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    curr.pkId = pkId;

                    // The companyId argument is used only when curr has no company key yet; an
                    // existing key wins over the argument.
                    if (curr.tblCompanyReference.EntityKey == null)
                    {
                        curr.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    }
                    context.AddTotblEmployeeGroup(curr);
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The log receives the entity, the generated id and the company id.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "Create", ex, new object[] { curr, pkId, companyId });
            }
            return false;
        }

        /// <summary>
        /// Tar bort angiven anställningsgrupp.
        /// </summary>
        /// <param name="curr">Anställningsgrupp som skall tas bort.</param>
        /// <returns>Om det gick att ta bort.</returns>
        public bool Delete(tblEmployeeGroup curr)
        {
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // First throws when no row has this pkId. That exception is caught below,
                    // logged, and returns false, the same as any other failure.
                    tblEmployeeGroup scheduleGroup =
                        context.tblEmployeeGroup.First(r => r.pkId == curr.pkId);
                    if (scheduleGroup != null)
                    {
                        // The copy loaded into this context is the one deleted, because curr is
                        // not attached to it.
                        context.DeleteObject(scheduleGroup);
                        context.SaveChanges();
                        // True is returned only after SaveChanges has removed the row.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "Delete", ex, new object[] { curr });
            }
            return false;
        }

        /// <summary>
        /// Returnerar alla inställda anställningsgruppens administratörer.
        /// </summary>
        /// <param name="employeeGroupId">Anställningsgruppens id.</param>
        /// <returns>Objekt med anställdas användare och ändraSalary/nej.</returns>
        public List<tblEmployeeGroupUserAdmins> GetEmployeeGroupAdmins(string employeeGroupId)
        {
            // Null on failure, empty list when the group has no admins.
            List<tblEmployeeGroupUserAdmins> list = null;
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Both Includes load the group and the user for every returned row, so they
                    // can be read after the context is disposed.
                    list =
                        context.tblEmployeeGroupUserAdmins.Include("tblEmployeeGroup").Include("tblUsers").Where(
                            s => s.tblEmployeeGroup.pkId == employeeGroupId).
                            ToList();
                }
            }
            catch (Exception ex)
            {
                // Clears the variable explicitly, so the result is null on any failure.
                list = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetEmployeeGroupAdmins", ex, employeeGroupId);
            }
            return list;
        }

        /// <summary>
        /// Returnerar anställningsgruppens administratörer för schemavyn.
        /// </summary>
        /// <param name="employeeGroupId">Anställningsgruppens id.</param>
        /// <returns>Kopplingar mellan anställningsgruppen och användare.</returns>
        public List<tblEmployeeGroupSchemaViewMapping> GetEmployeeGroupSchemaAdmins(string employeeGroupId)
        {
            List<tblEmployeeGroupSchemaViewMapping> list = null;
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Filters on the foreign key column directly and loads no related entities.
                    list =
                        context.tblEmployeeGroupSchemaViewMapping.Where(s => s.fkEmployeeGroupId == employeeGroupId).
                            ToList();
                }
            }
            catch (Exception ex)
            {
                list = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetEmployeeGroupSchemaAdmins", ex, employeeGroupId);
            }
            return list;
        }

        /// <summary>
        /// Returnerar schemavyns kopplingar till anställningsgrupper för angiven användare.
        /// </summary>
        /// <param name="userId">Användarens id.</param>
        /// <returns>Kopplingar mellan användaren och anställningsgrupper.</returns>
        public List<tblEmployeeGroupSchemaViewMapping> GetEmployeeGroupIdByUser(string userId)
        {
            List<tblEmployeeGroupSchemaViewMapping> list = null;
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Returns one mapping row per group the user is linked to, or an empty list
                    // when there are none.
                    list =
                        context.tblEmployeeGroupSchemaViewMapping.Where(s => s.fkUserId == userId).
                            ToList();
                }
            }
            catch (Exception ex)
            {
                list = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetEmployeeGroupIdByUser", ex, userId);
            }
            return list;
        }

        /// <summary>
        /// Returnerar köade behovshändelser av angiven typ som startar angivet datum.
        /// </summary>
        /// <param name="eventTypeId">Händelsetypens id.</param>
        /// <param name="date">Behovets startdatum.</param>
        /// <returns>Köade behovshändelser.</returns>
        public List<tblNeedEventQueue> GetNeedEventQueue(string eventTypeId, DateTime date)
        {
            List<tblNeedEventQueue> list = null;
            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // needDateStart is compared with date for exact equality, time of day
                    // included. Example: a date of 08:00 does not match a row stored at midnight
                    // of the same day.
                    list =
                        context.tblNeedEventQueue.Where(s => s.fkEventTypeId == eventTypeId && s.needDateStart == date).
                            ToList();
                }
            }
            catch (Exception ex)
            {
                // Null on failure, so an empty list only means no queued event matched.
                list = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetNeedEventQueue", ex, eventTypeId, date);
            }
            return list;
        }

        /// <summary>
        /// Skapar anställningsgruppsadministratörer.
        /// </summary>
        /// <param name="employeeGroupId">Anställningsgruppens id.</param>
        /// <param name="userIds">Användare som valts.</param>
        /// <param name="usersCanEditSalary">Användare som kan ändra lön.</param>
        /// <returns>Om det gick att skapa cheferna.</returns>
        public bool CreateEmployeeGroupAdmins(string employeeGroupId, string[] userIds, string[] usersCanEditSalary)
        {
            var success = true;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A null userIds array throws here, and the method returns false. An empty
                    // array adds nothing, and the method returns true.
                    for (int i = 0; i < userIds.Length; i++)
                    {
                        string userId = userIds[i];
                        bool canEditSalary = false;
                        // A null salary list means no admin created here can edit salary.
                        if (usersCanEditSalary != null)
                        {
                            // Membership is decided by string equality. Example: userIds [a, b]
                            // with usersCanEditSalary [b] gives a the value false and b the value
                            // true.
                            canEditSalary = usersCanEditSalary.Contains(userId);
                        }
                        // Every row gets a fresh Guid, so the same user listed twice leads to two
                        // inserts in this loop.
                        var empGroupUserAdmin = tblEmployeeGroupUserAdmins.CreatetblEmployeeGroupUserAdmins(
                            Guid.NewGuid().ToString(),
                            canEditSalary);
                        // The user and group are linked by key only, without loading either entity
                        // in this context.
                        empGroupUserAdmin.tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId",
                                                                                      userId);
                        empGroupUserAdmin.tblEmployeeGroupReference.EntityKey = new EntityKey(
                            "IxnerixEntities.tblEmployeeGroup",
                            "pkId", employeeGroupId);
                        empGroupUserAdmin.CanEditSalary = canEditSalary;

                        context.AddTotblEmployeeGroupUserAdmins(empGroupUserAdmin);
                    }
                    // All new rows are saved in one SaveChanges, so they are inserted together or
                    // not at all. Existing admin rows for the group are left in place.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateEmployeeGroupAdmins", ex, employeeGroupId, userIds);
            }

            return success;
        }

        /// <summary>
        /// Skapar anställningsgruppsadministratörer för schemavyn.
        /// </summary>
        /// <param name="employeeGroupId">Anställningsgruppens id.</param>
        /// <param name="userIds">Användare som valts.</param>
        /// <returns>Om det gick att skapa cheferna.</returns>
        public bool CreateEmployeeGroupSchemaAdmins(string employeeGroupId, string[] userIds)
        {
            var success = true;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A null userIds array throws and yields false; an empty one saves nothing and
                    // yields true.
                    for (int i = 0; i < userIds.Length; i++)
                    {
                        string userId = userIds[i];
                       
                        // Each mapping is created with -1 as its first argument, together with the
                        // group id and the user id.
                        var empGroupUserAdmin = tblEmployeeGroupSchemaViewMapping.CreatetblEmployeeGroupSchemaViewMapping(
                            -1,employeeGroupId,userId);
                        context.AddTotblEmployeeGroupSchemaViewMapping(empGroupUserAdmin);
                    }
                    // One SaveChanges inserts all mappings together. Mappings that already exist
                    // for the group are not touched.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateEmployeeGroupSchemaAdmins", ex, employeeGroupId, userIds);
            }

            return success;
        }

        /// <summary>
        /// Tar bort angiven anställningsgrupps chefer.
        /// </summary>
        /// <param name="employeeGroupId">Anställningsgruppens id.</param>
        /// <returns>Om det gick att ta bort cheferna.</returns>
        public bool DeleteEmployeeGroupAdmins(string employeeGroupId)
        {
            var success = true;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The query runs against the database, and each returned row is marked deleted
                    // in this context. Nothing is removed until SaveChanges.
                    foreach (var admin in context.tblEmployeeGroupUserAdmins.Where(
                        x => x.tblEmployeeGroup.pkId == employeeGroupId))
                    {
                        if (admin != null)
                        {
                            context.DeleteObject(admin);
                        }
                    }
                    // With no matching rows there are no changes, and the method returns true.
                    // This call and CreateEmployeeGroupAdmins use separate contexts, so replacing
                    // a group's admins through both is not one transaction.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "DeleteEmployeeGroupAdmins", ex, employeeGroupId);
            }

            return success;
        }

        /// <summary>
        /// Tar bort angiven anställningsgrupps chefer för schemavyn.
        /// </summary>
        /// <param name="employeeGroupId">Anställningsgruppens id.</param>
        /// <returns>Om det gick att ta bort cheferna.</returns>
        public bool DeleteEmployeeGroupSchemaAdmins(string employeeGroupId)
        {
            var success = true;

            try
            {
                using (var context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Matches on the mapping's group foreign key column, and each match is marked
                    // for deletion in this context.
                    foreach (var admin in context.tblEmployeeGroupSchemaViewMapping.Where(
                        x => x.fkEmployeeGroupId == employeeGroupId))
                    {
                        if (admin != null)
                        {
                            context.DeleteObject(admin);
                        }
                    }
                    // All deletions are saved together, and when no mapping matched, nothing
                    // changes and the result is true.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "DeleteEmployeeGroupSchemaAdmins", ex, employeeGroupId);
            }

            return success;
        }
    }
}
