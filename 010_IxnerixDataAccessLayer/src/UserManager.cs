/*
 * Reads and writes users and their related rows (extended profile, schema view mappings, salaries,
 * job warnings, refresh tokens, flex time and overtime) through the Entity Framework context
 * IxnerixEntities. Each public method opens its own context from IxnerixEntitiesFactory, runs a
 * LINQ query, a save or a stored procedure, and disposes the context before returning, so callers
 * only get the navigations named in Include. Most methods catch every exception, log it through
 * DBErrorLog with the current web user and the arguments, and report failure as null, false, -1 or
 * a default count. The overtime read methods let exceptions reach the caller. Shared state is the
 * static Instance, the SimpleAes field used when a user is created, and CacheManager entries for
 * flex time lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Objects;
using System.Configuration;
using System.Transactions;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Stateless apart from the encryption helper, so the shared Instance and separately
    /// constructed objects behave the same. Every method works on its own short-lived context, so
    /// entities passed in are detached and are attached or re-keyed inside the method before
    /// saving.
    /// </summary>
    public class UserManager
    {
        #region Private Properties

        /// <summary>
        /// Used only by CreateUser to encrypt the email, bank account and clearing number before
        /// they are stored.
        /// </summary>
        SimpleAes twoWay = new SimpleAes();

        #endregion

        #region Public Properties

        /// <summary>
        /// Shared instance, also used by the cached flex time methods to reach their uncached
        /// overloads.
        /// </summary>
        public static UserManager Instance { get; } = new UserManager();

        #endregion

        #region Contructor
        public UserManager()
        {
        }
        #endregion

        #region Methods

        #region Find User
        /// <summary>
        /// Finds a user whose UserName equals the argument or whose first extended row has that
        /// cellPhone, with the extended rows loaded. Returns null when nothing matches or the query
        /// fails.
        /// </summary>
        public tblUsers RetriveUserFromUsernameOrTele(string userUsernameOrTele)
        {
            tblUsers user = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The FirstOrDefault calls inside the query are translated to SQL, so only the
                    // first related extended row's cellPhone is compared, not every extended row.
                    var us = from u in ent.tblUsers.Include("tblUsersExtended")
                             where (u.UserName == userUsernameOrTele) ||
                                    (u.tblUsersExtended.FirstOrDefault() != null && u.tblUsersExtended.FirstOrDefault().cellPhone == userUsernameOrTele)
                             select u;

                    if (us != null)
                    {
                        // There is no OrderBy, so when both a username and another user's phone
                        // match, the database decides which row comes back.
                        user = us.Take(1).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                user = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, userUsernameOrTele);
            }

            return user;
        }


        /// <summary>
        /// Requires both the personal number and the company to match, so the same personal number
        /// in two companies yields two distinct users. Returns null on no match or error.
        /// </summary>
        public tblUsers RetriveUserFromSSNAndCompanyId(string socialSecurityNumber, string companyId)
        {
            tblUsers user = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The company is compared through the navigation's key, which becomes a join
                    // and not a loaded tblCompany, so callers cannot read tblCompany from the
                    // result.
                    user = ent.tblUsers.Include("tblUsersExtended")
                             .Where(u =>
                                            (u.PersonalNumber == socialSecurityNumber) &&
                                            (u.tblCompany.pkId == companyId)
                                   ).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                user = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, socialSecurityNumber, companyId);
            }

            return user;
        }

        /// <summary>
        /// Retrive a list of users with a certain username or email
        /// </summary>
        /// <param name="email">email or username</param>
        /// <returns>list of users</returns>
        public List<tblUsers> ListUsersByEmailCheckUserName(string email)
        {
            List<tblUsers> list = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Matches the argument against either UserName or Email exactly and returns
                    // every such user, with extended rows, company and employee group loaded. An
                    // empty list means no match; null means the query failed.
                    list = ent.tblUsers.Include("tblUsersExtended").Include("tblCompany").Include("tblEmployeeGroup").Where(u =>
                        (u.UserName == email) ||
                        (u.Email == email)
                    ).ToList();
                }
            }
            catch (Exception ex)
            {
                list = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, email);
            }

            return list;
        }

        /// <summary>
        /// Loads one user by primary key with the widest set of related rows in this class,
        /// including each schema user order and its schema users. DeleteUser relies on this to read
        /// the employee group key.
        /// </summary>
        public tblUsers RetriveUser(string id)
        {
            tblUsers user = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The dotted include path loads tblSchemaUserOrder and, for each order row,
                    // its tblSchemaUsers in the same query.
                    user = ent.tblUsers.Include("tblUsersExtended").Include("tblEmployeeGroup").Include("tblUnionDeal").Include("tblUserSchemaViewMapping").Include("tblSchemaUserOrder.tblSchemaUsers").Where(u => u.pkId == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                user = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, id);
            }

            return user;
        }

        /// <summary>
        /// Returns a user with extended rows, employee group, union deal and schema view mappings
        /// loaded, or null on error.
        /// </summary>
        public tblUsers GetUserByRfId(string RfId)
        {
            tblUsers user = null;
            string id = "835efd47-805f-41c2-a88d-ec8c28e7f438";
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    user = ent.tblUsers.Include("tblUsersExtended").Include("tblEmployeeGroup").Include("tblUnionDeal").Include("tblUserSchemaViewMapping").Where(u => u.pkId == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                user = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, id);
            }

            return user;
        }


        /// <summary>
        /// Returns the user only while both the user and the company are active; otherwise null.
        /// The user's ActiveToDate must be set and not before today, while a company with no
        /// activeToDate counts as active without end.
        /// </summary>
        public tblUsers GetActiveUserWithActiveCompanyByUserId(string id)
        {
            tblUsers user = null;
            // Today at midnight, so an end date of today still passes. For example, with today at
            // 00:00, ActiveToDate of today 00:00 satisfies the check, while yesterday 23:59 does
            // not.
            DateTime today = DateTime.Now.Date;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The company condition is grouped in its own parentheses so the null check
                    // applies only to tblCompany.activeToDate, not to the user's date.
                    user = ent.tblUsers.Include("tblUsersExtended").Include("tblEmployeeGroup").Include("tblUnionDeal").Include("tblUserSchemaViewMapping").Include("tblCompany").Where(u => u.pkId == id && ((u.tblCompany.activeToDate == null || u.tblCompany.activeToDate >= today) && u.ActiveToDate >= today)).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                user = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, id);
            }

            return user;
        }

        #endregion

        #region UserSchemaView


        /// <summary>
        /// Create The User UserSchemaView
        /// </summary>
        /// <param name="userId">User Id to Apply to this UserSchemaView</param>
        /// <param name="schemaIds">Schemas to Apply to this UserSchemaView</param>
        /// <returns>result in bool</returns>
        public bool CreateUserSchemaView(string userId, string[] schemaIds)
        {
            bool completedSuccessfully = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Each schema id becomes its own new mapping row; duplicate ids in the array
                    // produce duplicate rows. An empty array saves nothing and still returns true,
                    // while a null array throws and returns false.
                    var count = schemaIds.Length;
                    for (var i = 0; i < count; i++)
                    {
                        string schemaId = schemaIds[i];
                        // The mapping gets a fresh GUID key. Its schema and user ends are set by
                        // EntityKey only, so neither the schema nor the user is loaded from the
                        // database.
                        tblUserSchemaViewMapping userSchemaViewMapping = tblUserSchemaViewMapping.CreatetblUserSchemaViewMapping(Guid.NewGuid().ToString());

                        if (userSchemaViewMapping.tblSchemaReference.EntityKey == null)
                        {
                            // The key is built from the entity set name and key member, and must
                            // match the model's names for the insert to resolve the foreign key.
                            userSchemaViewMapping.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", schemaId);
                        }

                        if (userSchemaViewMapping.tblUsersReference.EntityKey == null)
                        {
                            userSchemaViewMapping.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", userId);
                        }

                        ent.AddTotblUserSchemaViewMapping(userSchemaViewMapping);
                    }

                    // One SaveChanges for all rows, so if any insert fails, for instance an
                    // unknown schema id, none of the mappings are stored and the method returns
                    // false.
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId, schemaIds);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Removes every schema view mapping of the user in one save. A user with no mappings is
        /// not an error and returns true.
        /// </summary>
        public bool DeleteUserSchemaView(string userId)
        {
            bool completedSuccessfully = true;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The query runs when the loop enumerates it. Each row is materialised and
                    // tracked, then marked for deletion; the deletes go out at SaveChanges.
                    var userSchemaViewMapping = ent.tblUserSchemaViewMapping.Where(x => x.tblUsers.pkId == userId);

                    foreach (tblUserSchemaViewMapping userSchemaViewMappingItem in userSchemaViewMapping)
                    {
                        if (userSchemaViewMappingItem != null)
                        {
                            ent.DeleteObject(userSchemaViewMappingItem);
                        }
                    }

                    // All deletes are committed together, so a failure leaves the mappings
                    // unchanged.
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId);
            }

            return completedSuccessfully;
        }
        #endregion

        #region CRUD

        /// <summary>
        /// Writes a detached user and optional extended row back to the database without reading
        /// them first. It also updates the employee group through a procedure and adds a history
        /// row for the extended data. Returns false if any step throws.
        /// </summary>
        public bool UpdateUser(tblUsers user, tblUsersExtended ue, string companyId, string modifiedBy)
        {
            bool completedSuccessfully = true;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A detached user built by the caller may lack an EntityKey. Without one, the
                    // attach and ApplyCurrentValues below would have nothing to match on.
                    if (user.EntityKey == null)
                    {
                        user.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", user.pkId);
                    }

                    // The company link is filled from the current web user only when the user
                    // object has none, so a caller-supplied company reference is kept.
                    if (user.tblCompanyReference.EntityKey == null && (Util.RetriveCurrentWebUser() != null))
                    {
                        user.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    }

                    // The employee group is written by a stored procedure through a second
                    // context. That call runs at once, separately from the SaveChanges on the
                    // first context further down.
                    using (IxnerixEntities ent2 = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        if (!string.IsNullOrEmpty(user.FkEmployeeGroup))
                        {
                            ent2.pUserUpdateFKEmployeeGroup(user.pkId, user.FkEmployeeGroup);
                        }
                    }

                    // Both keys are needed before the extended row can be attached as a stub, and
                    // the user key ties the row to its user.
                    if (ue != null && ue.EntityKey == null)
                    {
                        ue.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsersExtended", "pkId", ue.pkId);
                        ue.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", user.pkId);
                    }

                    // A stub holding only the key is attached, then the caller's values are copied
                    // onto it. Properties whose new value differs from the stub's default are
                    // marked modified, so the UPDATE is issued without a prior SELECT.
                    ent.Attach(new tblUsers() { pkId = user.pkId, EntityKey = user.EntityKey });
                    ent.ApplyCurrentValues(user.EntityKey.EntitySetName, user);

                    // History is recorded only when extended data is supplied; a user-only update
                    // leaves no history row.
                    if (ue != null)
                    {
                        ent.Attach(new tblUsersExtended() { pkId = ue.pkId, EntityKey = ue.EntityKey });
                        ent.ApplyCurrentValues(ue.EntityKey.EntitySetName, ue);
                        CreateHistory(ent, false, ue, modifiedBy, companyId);
                    }

                    // Saves the user, the extended row and the history row together in one call.
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, companyId, modifiedBy);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Writes back a batch of detached users using the same key-stub and ApplyCurrentValues
        /// pattern as UpdateUser. Returns the number of objects SaveChanges wrote, 0 for an empty
        /// list, or -1 on error.
        /// </summary>
        public int UpdateUsersFromList(List<tblUsers> userList)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only users whose Password string is shorter than 100 characters are written;
                    // the others are skipped and not counted. A user with a null Password throws
                    // here and fails the whole batch.
                    foreach (var item in userList.Where(u => u.Password.Length < 100))
                    {
                        if (item.EntityKey == null)
                        {
                            item.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", item.pkId);
                        }

                        ent.Attach(new tblUsers() { pkId = item.pkId, EntityKey = item.EntityKey });
                        ent.ApplyCurrentValues(item.EntityKey.EntitySetName, item);
                    }
                    // All listed users are saved in one call, so a single failing row prevents
                    // every update in the batch.
                    return ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Logged under the fixed method name UpdateUserEmail, not this method's name.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "UpdateUserEmail", ex, userList);

                return -1;
            }
        }

        /// <summary>
        /// Delegates the whole change to a stored procedure; the procedure decides how the password
        /// is stored. Returns false only when the call throws.
        /// </summary>
        public bool ChangeUserPswrd(string userId, string newPswrd)
        {
            bool completedSuccessfully = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    ent.pChangeUserPswrd(userId, newPswrd);
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                // The log receives no current web user and only the userId, so the new password
                // never reaches the error log.
                DBErrorLog.Log(null, GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Creates an usert with companyconnection and also grabs the pkId for further use
        /// </summary>
        /// <param name="user">tblUser without connections set</param>
        /// <param name="companyId">companyid that the user is connected to</param>
        /// <param name="modifiedBy">usersid for history</param>
        /// <param name="pkId">resultant pkId for user</param>
        /// <returns></returns>
        public bool CreateUser(tblUsers user, string companyId, string modifiedBy, out string pkId)
        {
            bool completedSuccessfully = true;
            // Assigned first so the out parameter is set on every path. If the save fails after
            // the GUID is generated, pkId still holds that GUID although no row was stored.
            pkId = "";

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // An empty format string gives the standard hyphenated 36-character GUID text.
                    pkId = Guid.NewGuid().ToString("");
                    // The user must carry at least one extended row. With none, extended is null,
                    // the next line throws, and the method returns false.
                    var extended = user.tblUsersExtended.FirstOrDefault();
                    extended.timeBank = 0;
                    extended.timeBankLastUpdate = new DateTime(2001, 1, 1);
                    // Bank account and clearing number are encrypted only when present, so null
                    // values stay null instead of becoming an encrypted empty string.
                    if (extended.bankAccount != null)
                        extended.bankAccount = twoWay.EncryptToString(extended.bankAccount);
                    if (extended.clearingNumber != null)
                        extended.clearingNumber = twoWay.EncryptToString(extended.clearingNumber);
                    // A new entity is built and only the listed fields are copied. Any field not
                    // copied here or below keeps its default on the stored user. The email is
                    // always encrypted, with a missing email stored as the encryption of an empty
                    // string.
                    var newUser = new tblUsers { pkId = pkId, ActiveToDate = user.ActiveToDate, Email = twoWay.EncryptToString(!string.IsNullOrEmpty(user.Email) ? user.Email : string.Empty), FirstName = user.FirstName, LastName = user.LastName, Password = user.Password };
                    newUser.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    // Reads the employee group key from the caller's navigation property, so
                    // user.tblEmployeeGroup must be set or this throws.
                    newUser.tblEmployeeGroupReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", user.tblEmployeeGroup.pkId);
                    newUser.UserLevel = user.UserLevel;
                    newUser.UserName = user.UserName;
                    newUser.Comments = user.Comments;
                    newUser.LastLogin = new DateTime(2001, 1, 1);
                    newUser.AlternativeEmployersTax = user.AlternativeEmployersTax;
                    // The caller's extended row moves under the new user and is inserted with it,
                    // keeping the encrypted bank fields set above.
                    newUser.tblUsersExtended.Add(extended);
                    newUser.PersonalNumber = user.PersonalNumber;
                    newUser.canViewAllSchema = user.canViewAllSchema;
                    newUser.workMinutesPerDay = user.workMinutesPerDay;
                    newUser.ExternalEmployeeNumber = user.ExternalEmployeeNumber;
                    newUser.SallaryType = user.SallaryType;
                    newUser.TaxiNumber = user.TaxiNumber;
                    newUser.Area = user.Area;
                    newUser.City = user.City;
                    newUser.PostalCode = user.PostalCode;
                    newUser.Adress = user.Adress;
                    ent.AddTotblUsers(newUser);

                    // Called with isCreate true, so the history row points at the new extended
                    // object itself and its key is resolved at SaveChanges.
                    CreateHistory(ent, true, extended, modifiedBy, companyId);

                    // User, extended row and history are inserted in one save.
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, companyId, modifiedBy);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Bulk-inserts users, then their extended and salary rows, inside one transaction. Either
        /// everything is stored or nothing is. Failures are only logged, so the caller cannot tell
        /// whether the import succeeded.
        /// </summary>
        public void CreateUserFromExcel(List<tblUsers> users, List<tblUsersExtended> usersExtended, List<tblUsersSalary> usersSalaries)
        {

            try
            {
                // The TransactionScope covers both SaveChanges calls below. Leaving the block
                // without Complete, for example after an exception, rolls back the users already
                // saved.
                using (var scope = new TransactionScope())
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Opening the connection once keeps both saves on the same connection, so the
                    // scope stays a single local transaction.
                    ent.Connection.Open();
                    foreach (var item in users)
                    {
                        ent.AddTotblUsers(item);
                    }

                    // Users are saved first so the extended and salary rows added next can
                    // reference rows that already exist.
                    ent.SaveChanges();

                    foreach (var item in usersExtended)
                    {
                        ent.AddTotblUsersExtended(item);
                    }

                    foreach (var item in usersSalaries)
                    {
                        ent.AddTotblUsersSalary(item);
                    }

                    ent.SaveChanges();
                    // Commits only after both saves succeeded.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Logged under the fixed name CreateUserFromList with no argument data.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "CreateUserFromList", ex);
            }
        }

        /// <summary>
        /// Inserts only stub. The user and companyId arguments appear only in the error log, and
        /// the stub's own company and keys are used as given.
        /// </summary>
        public bool CreateStafftimeUsers(tblUsers user, tblUsers stub, string companyId, string pkId)
        {
            bool completedSuccessfully = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    // The stub is added as supplied, with any related objects it carries, so the
                    // caller must set its key and references beforehand.
                    ent.AddTotblUsers(stub);
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, companyId);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Inserts a time bank history row and returns false if the save throws.
        /// </summary>
        public bool CreateUserTimebankHistory(tblUsersTimebankHistory userTimeHist)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Any pkId the caller set is replaced by a fresh GUID.
                    userTimeHist.pkId = Guid.NewGuid().ToString();
                    db.AddTotblUsersTimebankHistory(userTimeHist);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                result = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userTimeHist);
            }

            return result;
        }

        /// <summary>
        /// Creates a user and adds attached extended from the user object
        /// </summary>
        /// <param name="user">tblUser without companyconnection set</param>
        /// <param name="companyId">companyid that the user is connected to</param>
        /// <param name="modifiedBy">user making the change</param>
        /// <returns></returns>
        public bool CreateUserExtForStartUp(tblUsers user, string companyId, string modifiedBy)
        {
            bool completedSuccessfully = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The company is linked by key alone; any company reference already on the
                    // user is overwritten with companyId.
                    user.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    // Adding the user also adds the related objects attached to it, such as its
                    // extended rows, so one save stores the whole graph. modifiedBy is only logged
                    // and no history is written.
                    ent.AddTotblUsers(user);
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, companyId, modifiedBy);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Builds a user holding only the key and delegates to the entity overload.
        /// </summary>
        public bool DeleteUser(string userId, string companyId)
        {
            return DeleteUser(new tblUsers { pkId = userId }, companyId);
        }

        /// <summary>
        /// Deletes a user by attaching a rebuilt stub and marking it deleted, without loading it
        /// into this context. Returns false if the user does not exist or the delete fails.
        /// </summary>
        public bool DeleteUser(tblUsers user, string companyId)
        {
            bool completedSuccessfully = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Loads the user through RetriveUser in a separate context only to learn its
                    // employee group. If no user has this key, tmpUser is null, the next lines
                    // throw, and false is returned.
                    var tmpUser = RetriveUser(user.pkId);
                    user.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", user.pkId);
                    // The company and employee group ends are set on the stub before attaching so
                    // the delete is issued with the user's relationships known to the context.
                    user.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    user.tblEmployeeGroupReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", tmpUser.tblEmployeeGroup.pkId);

                    // Attach needs the EntityKey set above. Attaching puts the stub in the
                    // unchanged state before it is marked deleted.
                    ent.Attach(user);

                    ent.DeleteObject(user);
                    ent.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user, companyId);
            }

            return completedSuccessfully;
        }

        /// <summary>
        /// Updates the union deal link through a stored procedure. A null or empty userId does
        /// nothing and still returns true.
        /// </summary>
        public bool SetUserUnionDealFk(string userId, string fkUnionDealId)
        {
            bool completedSuccessfully = true;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (!string.IsNullOrEmpty(userId))
                    {
                        ent.pUserUpdateFkUnionDealId(userId, fkUnionDealId);
                    }
                }
            }
            catch (Exception ex)
            {
                completedSuccessfully = false;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId);
            }

            return completedSuccessfully;
        }

        #endregion

        #region Get

        /// <summary>
        /// Looks up a user by exact UserName, unlike ValidateLogin, which ignores case. Returns
        /// null when nothing matches or on error.
        /// </summary>
        public tblUsers GetUserByUserLogin(string userLogin)
        {
            tblUsers userFromContext = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    userFromContext = ent.tblUsers.Include("tblUsersExtended").Include("tblEmployeeGroup").Where(u => u.UserName == userLogin).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                userFromContext = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userLogin);
            }

            return userFromContext;
        }

        /// <summary>
        /// Returns users of every company with UserLevel of at least 100, without related rows.
        /// </summary>
        public List<tblUsers> GetUserListFromAllCompanys()
        {
            List<tblUsers> userFromContext = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    userFromContext = ent.tblUsers.Where(u => u.UserLevel >= 100).ToList();
                }
            }
            catch (Exception ex)
            {
                userFromContext = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

            return userFromContext;
        }

        /// <summary>
        /// Same filter as GetUserListFromAllCompanys, with each user's company loaded.
        /// </summary>
        public List<tblUsers> GetUserListFromAllCompanysIncCompanyInfo()
        {
            List<tblUsers> userFromContext = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    userFromContext = ent.tblUsers.Include("tblCompany").Where(u => u.UserLevel >= 100).ToList();
                }
            }
            catch (Exception ex)
            {
                userFromContext = null;
                // Logged under the name GetUserListFromAllCompanys, so errors from both methods
                // appear under one name.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetUserListFromAllCompanys", ex);
            }

            return userFromContext;
        }

        /// <summary>
        /// Returns every user of the company with no UserLevel filter, so users at level -1 from
        /// RetriveSystemUserFromCompanyId are included. Sorted by first name, then last name.
        /// </summary>
        public List<tblUsers> GetUserAllListFromCompanyId(string companyId)
        {
            List<tblUsers> users = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    users = ent.tblUsers
                             .Include("tblUsersExtended")
                             .Include("tblEmployeeGroup")
                             .Include("tblEmployeeGroupUserAdmins")
                             .Where(u => (u.tblCompany.pkId == companyId)).OrderBy(u => u.FirstName).ThenBy(u => u.LastName).ToList();
                }
            }
            catch (Exception ex)
            {
                users = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId);
            }

            return users;
        }

        /// <summary>
        /// Returns users of the company with UserLevel of at least 400, with their schema owner
        /// mappings, sorted by first name, then last name.
        /// </summary>
        public List<tblUsers> GetSchemaSetterAndAdminListFromCompanyId(string companyId)
        {
            List<tblUsers> users = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    users = ent.tblUsers
                            .Include("tblUsersExtended")
                            .Include("tblSchemaOwnerMapping")
                            .Where(user => (user.tblCompany.pkId == companyId) && (user.UserLevel >= 400)).OrderBy(user => user.FirstName).ThenBy(user => user.LastName).ToList();
                }
            }
            catch (Exception ex)
            {
                users = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId);
            }

            return users;
        }

        /// <summary>
        /// Like GetUserAllListFromCompanyId but limited to UserLevel of at least 100, and it also
        /// loads competences.
        /// </summary>
        public List<tblUsers> GetUserListFromCompanyId(string companyId)
        {
            List<tblUsers> users = null;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    users = ent.tblUsers.Include("tblUsersExtended").Include("tblEmployeeGroup").Include("tblEmployeeGroupUserAdmins").Include("tblUserCompetence").Where(u => (u.tblCompany.pkId == companyId) && (u.UserLevel >= 100)).OrderBy(u => u.FirstName).ThenBy(u => u.LastName).ToList();
                }
            }
            catch (Exception ex)
            {
                users = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId);
            }

            return users;
        }

        /// <summary>
        /// Returns only the user ids mapped to the schema repeater, in ascending UserOrder. An
        /// empty list means no mappings; null means the query failed.
        /// </summary>
        public List<string> GetUserIdListFromSchemaRepeaterId(string schemaRepeaterId)
        {
            List<string> users = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The Select projects to ids, so the included users are not materialised and
                    // only strings come back.
                    users = ent.tblUserSchemaRepeaterMapping.Include("tblUsers").Where(r => r.tblSchemaRepeater.pkId == schemaRepeaterId).OrderBy(r => r.UserOrder).Select(r => r.tblUsers.pkId).ToList();
                }
            }
            catch (Exception ex)
            {
                users = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, schemaRepeaterId);
            }

            return users;
        }

        /// <summary>
        /// retrieves the system user on company
        /// </summary>
        /// <param name="companyId">companyId associated with the company</param>
        /// <returns>list of users</returns>
        public List<tblUsers> RetriveSystemUserFromCompanyId(string companyId)
        {
            List<tblUsers> users = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Selects users of the company whose UserLevel is exactly -1, with their
                    // extended rows; the result is a list even though callers may expect one.
                    users = ent.tblUsers.Include("tblUsersExtended").Where(u => u.UserLevel == -1 && u.tblCompany.pkId == companyId).ToList();
                }
            }
            catch (Exception ex)
            {
                users = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId);
            }

            return users;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Increments LoginCount and stamps LastLogin with local time for an existing user. A null
        /// user or a key with no row returns silently.
        /// </summary>
        public void UpdateLoginCount(tblUsers user)
        {
            // The context is created outside the try, so a failure to create it reaches the caller
            // instead of being logged.
            using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                try
                {
                    if (user == null)
                    {
                        return;
                    }

                    var usr = db.tblUsers.FirstOrDefault(u => u.pkId == user.pkId);

                    if (usr == null)
                    {
                        return;
                    }

                    // Read-modify-write: two logins at the same moment can both read the same
                    // count.
                    usr.LoginCount = usr.LoginCount + 1;
                    usr.LastLogin = DateTime.Now;
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    if (user != null)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, user.UserName);
                    }
                }
            }
        }

        /// <summary>
        /// validates The login and add the counter one more if sucessfull
        /// </summary>
        /// <param name="username">auto gen username asigned by company and all</param>
        /// <param name="password">password currently SHA1en</param>
        /// <returns>null if login failed else a user</returns>
        public tblUsers ValidateLogin(string username, string password)
        {
            tblUsers user = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The password must equal the stored value exactly, so the caller passes it in
                    // stored form. The username is compared after lowering both sides; for
                    // example, "Anna.S" matches a stored "anna.s". Returns null when nothing
                    // matches.
                    user = ent.tblUsers.Include("tblUsersExtended").FirstOrDefault(u => u.Password == password && u.UserName.ToLower() == username.ToLower());

                    // Recording the login has its own catch, so a failed save is logged and the
                    // matched user is still returned.
                    try
                    {
                        if (user != null)
                        {
                            user.LoginCount = user.LoginCount + 1;
                            user.LastLogin = DateTime.Now;
                            ent.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName + "_add login date", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, username);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures of the lookup itself reach here and turn the result into null.
                user = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, username);
            }

            return user;
        }

        #endregion

        #region History

        /// <summary>
        /// makes copy of the original then creates the history
        /// </summary>
        /// <param name="ent">entitycontext</param>
        /// <param name="isCreate">You can choose wheter you want the record NOT to be a copy of the original</param>
        /// <param name="originalObject">object the pkid to reference and copy all info from not attached</param>
        /// <param name="modifiedBy">user making the change</param>
        /// <param name="companyId">companyId for history element</param>
        private void CreateHistory(IxnerixEntities ent, bool isCreate, tblUsersExtended originalObject, string modifiedBy, string companyId)
        {
            try
            {
                // Builds a history row for the company with the current local time. It is added to
                // the caller's context but not saved here; the caller's SaveChanges writes it
                // together with the user data.
                tblUsersExtendedHistory userHist = tblUsersExtendedHistory.CreatetblUsersExtendedHistory(0, originalObject.FkUserId, companyId, 0, DateTime.Now);
                // On create the extended row is not stored yet, so the history links to the object
                // and the key is resolved at save. On update the row exists and is linked by key
                // only.
                if (isCreate)
                {
                    userHist.tblUsersExtended = originalObject;
                }
                else
                {
                    userHist.tblUsersExtendedReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsersExtended", "pkId", originalObject.pkId);
                }

                // The history's user link points at modifiedBy, the user making the change, not at
                // the user whose data changed.
                userHist.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", modifiedBy);
                userHist.cellPhone = originalObject.cellPhone;
                userHist.color = originalObject.color;
                // Only cell phone, colour and hourly salary are copied into the history; other
                // extended fields are not recorded.
                userHist.hourSalary = originalObject.hourSalery;
                ent.AddTotblUsersExtendedHistory(userHist);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, ent, isCreate, originalObject, modifiedBy, companyId);
            }
        }
        #endregion

        #region Funcitons

        /// <summary>
        /// Returns the value from the pGetUserNameSuffix procedure for the given name.
        /// </summary>
        public int GetCountOfUserName(string userName)
        {
            // Stays 1 when the procedure fails or returns no row, because FirstOrDefault then
            // yields null and reading returnValue throws into the catch.
            int count = 1;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    count = ent.pGetUserNameSuffix(userName).FirstOrDefault().returnValue;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userName);
            }

            return count;
        }

        /// <summary>
        /// Counts users of the company whose LastLogin lies within start and stop, both ends
        /// included. Returns 0 on error.
        /// </summary>
        public int GetCountOfLogedinUserByDate(string companyId, DateTime start, DateTime stop)
        {
            int count = 0;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only the latest login per user is stored, so this counts users, not logins.
                    // For example, a user who logged in on day 2 and again on day 9 is not counted
                    // for the range day 1 to day 5, because LastLogin is day 9.
                    count = ent.tblUsers.Where(u => u.tblCompany.pkId == companyId && u.LastLogin >= start && u.LastLogin <= stop).Select(u => u.LastLogin).Count();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId, start, stop);
            }

            return count;

        }
        #endregion

        #region JobWarning

        /// <summary>
        /// Returns all job warnings of the user, an empty list when there are none, or null on
        /// error.
        /// </summary>
        public List<tblUserJobWarnings> GetUserJobWarningsByUserId(string userId)
        {
            List<tblUserJobWarnings> warnings = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    warnings = ent.tblUserJobWarnings.Where(u => u.tblUsers.pkId == userId).ToList();
                }
            }
            catch (Exception ex)
            {
                warnings = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId);
            }

            return warnings;
        }

        /// <summary>
        /// Inserts a copy of the given warning with a fresh GUID key. The caller's object is never
        /// attached, so its own pkId is ignored.
        /// </summary>
        public bool CreateJobWarning(tblUserJobWarnings warning)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblUserJobWarnings newWarning = new tblUserJobWarnings();
                    newWarning.pkId = Guid.NewGuid().ToString();
                    newWarning.dayOfWeek = warning.dayOfWeek;
                    newWarning.endTime = warning.endTime;
                    newWarning.isWholeDay = warning.isWholeDay;
                    newWarning.startTime = warning.startTime;
                    // The user is linked by FkUserId through an EntityKey, so an unknown user id
                    // makes the save throw and the method return false.
                    newWarning.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", warning.FkUserId);
                    ent.AddTotblUserJobWarnings(newWarning);
                    ent.SaveChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, warning);

                return false;
            }
        }

        /// <summary>
        /// Deletes through a stored procedure and reports success only when its returned value is
        /// exactly 1. Any other value or an empty result gives false.
        /// </summary>
        public bool DeleteJobWarning(string warningId)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    int result = ent.pDeleteUserJobWarningById(warningId).FirstOrDefault().returnValue;
                    if (result == 1)
                    {
                        return true;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, warningId);

                return false;
            }
        }
        #endregion

        #region Refresh Tokens
        /// <summary>
        /// Asks a stored procedure to create or refresh the user's token with an expiry a
        /// configured number of days from now. Returns the string the procedure yields, or null on
        /// error.
        /// </summary>
        public string CreateOrUpdateUserRefreshToken(string userId)
        {
            try
            {
                // A missing or non-numeric RefreshTokenExpiresDays setting makes int.Parse throw,
                // so the method logs and returns null. For example, 30 gives an expiry 30 days
                // after the current local time.
                int days = int.Parse(ConfigurationManager.AppSettings["RefreshTokenExpiresDays"]);
                DateTime datetime = DateTime.Now.AddDays(days);
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Returns the first value of the procedure's result, or null when it yields
                    // none.
                    return ent.pCreateOrUpdateUserRefreshToken(userId, datetime).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "createRefreshToken", ex, userId);

                return null;
            }
        }

        /// <summary>
        /// Returns every row the procedure yields for the user, or null on error.
        /// </summary>
        public List<pGetUserRefreshToken_Result> GetUserRefreshToken(string userId)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return ent.pGetUserRefreshToken(userId).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId);
                return null;
            }
        }

        /// <summary>
        /// Returns true whenever the procedure call does not throw, whether or not a token existed.
        /// </summary>
        public bool DeleteUserRefreshToken(string userId)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Runs at once against the database; no SaveChanges is needed for procedure
                    // calls.
                    ent.pDeleteUserRefreshToken(userId);
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetUserRefreshToken", ex, userId);
                return false;
            }
        }

        public List<string> ListAbsenceTypes(string userId)
        {
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "ListAbsenceTypesForUser", ex);

                return null;
            }
        }

        #endregion

        #region UserSalary
        #region UpdateSalary

        /// <summary>
        /// Loads the salary row by key and overwrites five fields with the caller's values,
        /// including modifiedDate as supplied. A key with no row makes item null and the method
        /// returns false.
        /// </summary>
        public bool UpdateSalary(tblUsersSalary sItem)
        {
            try
            {

                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var item = db.tblUsersSalary.FirstOrDefault(x => x.pkId == sItem.pkId);
                    item.hourSalary = sItem.hourSalary;
                    item.modifiedBy = sItem.modifiedBy;
                    item.salary = sItem.salary;
                    item.isMonthly = sItem.isMonthly;
                    item.modifiedDate = sItem.modifiedDate;
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sItem);
                return false;
            }
            return true;
        }

        #endregion UpdateSalary

        /// <summary>
        /// Inserts the object as given, so the caller must set its key and company. Returns false
        /// if the save throws.
        /// </summary>
        public bool CreateSalary(tblUsersSalary sItem)
        {


            try
            {

                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    // The caller's instance becomes attached to a context that is disposed right
                    // after.
                    db.tblUsersSalary.AddObject(sItem);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sItem);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Soft-deletes by setting isDeleted, which GetUserSalaryByCompanyId then filters out. A
        /// key with no row still returns true.
        /// </summary>
        public bool DeleteSalary(string pkid)
        {
            try
            {

                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var item = db.tblUsersSalary.FirstOrDefault(x => x.pkId == pkid);
                    if (item != null)
                    {
                        item.isDeleted = true;

                        db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, pkid);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the company's salary rows that are not soft-deleted, or null on error.
        /// </summary>
        public List<tblUsersSalary> GetUserSalaryByCompanyId(string companyId)
        {
            List<tblUsersSalary> userSalary = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    userSalary = ent.tblUsersSalary.Where(salary => salary.fkCompanyId == companyId && salary.isDeleted == false).ToList();
                }
            }
            catch (Exception ex)
            {
                userSalary = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId);
            }

            return userSalary;
        }

        /// <summary>
        /// Returns every extended history row stored for the company, the rows CreateHistory adds,
        /// or null on error.
        /// </summary>
        public List<tblUsersExtendedHistory> XXGetUserHistoryByCompanyId(string companyId)
        {
            List<tblUsersExtendedHistory> userHistory = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    userHistory = ent.tblUsersExtendedHistory.Where(ue => ue.fkCompanyId == companyId).ToList();
                }
            }
            catch (Exception ex)
            {
                userHistory = null;

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, companyId);
            }

            return userHistory;
        }
        #endregion UserSalary
        #region FlexTime

        /// <summary>
        /// Passes the flex time change to a stored procedure and returns its result as an object.
        /// On error the caller receives a boxed -1, so the caller must check the runtime type.
        /// </summary>
        public object CreateOrUpdateFlexTime(string userId, string eventId, int flexSaldo, DateTime currentDateTime, string modifiedBy, int triggerId)
        {
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return db.spCreateOrUpdateFlexTime(userId, eventId, flexSaldo, currentDateTime, modifiedBy, triggerId);
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId, flexSaldo, currentDateTime, modifiedBy, triggerId);
                return -1;
            }
        }

        /// <summary>
        /// Loads the flex time rows of all users; the select keeps each row as it is.
        /// </summary>
        public List<tblFlexTime> ListFlexTimes()
        {
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return db.tblFlexTime.Select(flexTime => flexTime).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

                return null;
            }
        }
        /// <summary>
        /// Returns the user's flex time row from the cached list. If there is none, it returns an
        /// unsaved placeholder with pkId 0 and saldo 0. More than one row for the user makes
        /// SingleOrDefault throw, which returns null.
        /// </summary>
        public tblFlexTime GetFlexTimeByUserId(string userId)
        {
            try
            {
                // A null list from ListFlexTimes makes this throw, which also ends in the catch
                // and null.
                var item = ListFlexTimes(userId).SingleOrDefault(f => f.fkUserId == userId);
                if (item == null)
                {
                    // Placeholder only; callers that need it stored must save it themselves.
                    item = new tblFlexTime();
                    item.pkId = 0;
                    item.fkUserId = userId;
                    item.flexSaldo = 0;
                    item.latestUpdate = DateTime.Now;
                }

                return item;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, userId);
                return null;
            }
        }
        /// <summary>
        /// Cache-aside read. It returns the cached list for this user's key, or loads the flex time
        /// rows of all users and stores them under that key. Each user's key therefore holds the
        /// complete table, and GetFlexTimeByUserId picks out the user's row.
        /// </summary>
        public List<tblFlexTime> ListFlexTimes(string userId)
        {
            try
            {
                // For example, user "u1" uses the key "FlexTimeList_u1".
                string key = "FlexTimeList_" + userId;
                List<tblFlexTime> list = CacheManager.RetriveCache(key) as List<tblFlexTime>;
                if (list != null)
                    return list;

                // Goes through the shared Instance to the uncached overload.
                list = Instance.ListFlexTimes();
                CacheManager.CreateCache(key, list);
                return list;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }
        }

        /// <summary>
        /// Cache-aside wrapper over the uncached overload, storing the history list under a key
        /// built from the user id.
        /// </summary>
        public List<tblFlexTimeHistory> ListFlexTimeHistoryByFlexId(int flexTimeId, string userId)
        {
            try
            {
                string key = "ListFlexTimeHistoryByFlexId" + userId;
                List<tblFlexTimeHistory> list = CacheManager.RetriveCache(key) as List<tblFlexTimeHistory>;
                if (list != null)
                    return list;

                list = Instance.ListFlexTimeHistoryByFlexId(flexTimeId);
                CacheManager.CreateCache(key, list);
                return list;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the flex time history rows for one flex time id, newest first, with the trigger
        /// and the user loaded. Returns null on error.
        /// </summary>
        public List<tblFlexTimeHistory> ListFlexTimeHistoryByFlexId(int flexTimeId)
        {
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return db.tblFlexTimeHistory.Include("tblFlexTimeTrigger").Include("tblUsers").Where(flexTimeHistory => flexTimeHistory.fkFlexTimeId == flexTimeId).OrderByDescending(flexTimeHistory => flexTimeHistory.createdDate).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, flexTimeId);

                return null;
            }
        }

        /// <summary>
        /// Hands the usersWithFlex string and the company to a stored procedure. A result of 0 or
        /// more counts as success.
        /// </summary>
        public bool UpdateFlexUsers(string usersWithFlex, string companyId)
        {
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var success = db.pUpdateFlexUsers(usersWithFlex, companyId);
                    // A negative result or an exception falls through to the final false.
                    if (success >= 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, usersWithFlex);
            }
            return false;
        }
        #endregion
        #region Overtime

        /// <summary>
        /// Records an overtime change through a stored procedure. A saldo of 0 returns false at
        /// once without calling the database. Success requires the procedure's first value to equal
        /// 0.
        /// </summary>
        public bool CreateOrUpdateOvertime(string userId, string eventId, int saldo, string currentUserId, int triggerId)
        {
            try
            {
                // Zero is rejected first, so false here does not mean the database failed.
                if (saldo == 0)
                    return false;

                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var dbResut = db.spCreateOrUpdateOvertime(userId, eventId, saldo, DateTime.Now, currentUserId, triggerId);
                    if (dbResut != null)
                    {
                        // Any first value other than 0 is reported as failure, the same as an
                        // exception.
                        if (dbResut.FirstOrDefault() == 0)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId, eventId, saldo, currentUserId, triggerId);
            }
            return false;
        }

        /// <summary>
        /// Lets a stored procedure remove the absence and return the overtime, with the same result
        /// rule as CreateOrUpdateOvertime: true only when the first value is 0.
        /// </summary>
        public bool RemoveAbsenceAndReturnOvertime(string eventId, string userId, string currentUserId, DateTime currentDate)
        {
            try
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var dbResut = db.spRemoveAbsenceAndReturnOvertime(eventId, userId, currentUserId, currentDate);
                    if (dbResut != null)
                    {
                        if (dbResut.FirstOrDefault() == 0)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, eventId, userId, currentUserId, currentDate);
            }
            return false;
        }

        /// <summary>
        /// Returns the first row from the procedure, or null when it yields none. There is no
        /// catch, so database errors reach the caller.
        /// </summary>
        public RetriveOvertimeByUserId_Result RetrieveOvertimeByUserId(string userId, int amountOfRows)
        {
            using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                return db.RetriveOvertimeByUserId(userId, amountOfRows).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns all rows the procedure yields for the company. There is no catch, so errors
        /// reach the caller.
        /// </summary>
        public List<ListOvertimeByCompanyId_Result> ListOvertimeByCompanyId(string companyId, int amountOfRows)
        {
            using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                return db.ListOvertimeByCompanyId(companyId, amountOfRows).ToList();
            }
        }

        /// <summary>
        /// Deletes the overtime linked to an event through a stored procedure in its own
        /// transaction. Returns 0 on success and -1 otherwise.
        /// </summary>
        public int DeleteOvertimeByEventId(string eventId, string userId, string currentUserId)
        {
            // RequiresNew keeps this delete independent of any transaction the caller already has
            // open. ReadUncommitted lets the procedure read rows other transactions have not
            // committed.
            using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
            {
                using (IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    try
                    {
                        var dbResut = db.spDeleteOvertimeByEventId(eventId, userId, currentUserId, DateTime.Now);
                        if (dbResut != null)
                        {
                            // Only a first value of 0 completes the scope and commits the
                            // procedure's changes.
                            if (dbResut.FirstOrDefault() == 0)
                            {
                                scope.Complete();
                                return 0;
                            }
                        }

                        // Disposing the scope without Complete rolls back whatever the procedure
                        // changed.
                        scope.Dispose();
                    }
                    catch (Exception ex)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex, eventId, userId, currentUserId);
                        scope.Dispose();
                    }
                    // Reached after any non-zero result, an empty result or an exception.
                    return -1;
                }
            }
        }
        #endregion
        #endregion
    }
}
