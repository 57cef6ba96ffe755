/*
 * Reads and writes company records and their related rows (contact info, invoice info, staff-timer
 * settings, sales activities, payroll software, per-company settings and schema component order)
 * through a singleton data-access object. Every method opens its own context from
 * IxnerixEntitiesFactory, runs one query, stored procedure or save, and disposes the context
 * before returning. Any entity handed back is detached from that context. Updates for objects
 * built outside a context attach a key-only stub and copy the caller's values onto it. Every
 * method except GetAllPayrollSoftwares catches all exceptions, logs them with DBErrorLog, and
 * returns a sentinel: null, false, -1 or an empty list.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Objects;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Web;
using Ixnerix.Common;
using IsolationLevel = System.Transactions.IsolationLevel;

#endregion

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Holds no per-call state, so one shared instance can serve every caller; the only field is
    /// the singleton reference itself.
    /// </summary>
    public class CompanyDB
    {
        /// <summary>
        /// Created eagerly when the class is first used, so Instance never returns null.
        /// </summary>
        private static CompanyDB _instance = new CompanyDB();

        /// <summary>
        /// Private, so Instance is the only way to reach the non-static methods; GetCompanySetting
        /// is static and is called on the type.
        /// </summary>
        private CompanyDB()
        {
        }

        public static CompanyDB Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns only activities whose nullable Alert flag is set to true; a null Alert is
        /// excluded just like false.
        /// </summary>
        public List<tblCompanyActivity> GetActivities()
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The two Include paths fill the company and its company info before the
                    // context is disposed; no other navigation is loaded.
                    List<tblCompanyActivity> ret =
                        jentities.tblCompanyActivity.Include("tblCompany").Include("tblCompany.tblCompanyInfo").Select(
                            ca => ca).Where(l => l.Alert.HasValue && l.Alert.Value == true).ToList();

                    return ret;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetActivities", ex);
                // Null, not an empty list, tells the caller the query failed.
                return null;
            }
        }

        /// <summary>
        /// Runs the ListCompanysThatOverDrawUsers function import and materialises its rows while
        /// the context is still open.
        /// </summary>
        public List<ListCompanysThatOverDrawUsers_Result> ListCompanysThatOverDrawUsers()
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList must run inside the using block, because the function-import result
                    // can only be enumerated while the context is alive.
                    List<ListCompanysThatOverDrawUsers_Result> result = jentities.ListCompanysThatOverDrawUsers().ToList();
                    return result;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompanysThatOverDrawUsers", e);
                return null;
            }
        }

        #region Company

        /// <summary>
        /// Builds a new company graph from the caller's object instead of adding that object, so
        /// only the fields copied here reach the database. The input must carry non-null
        /// tblCompanyInfo and tblCompanyInvoiceInfo; if either is missing, a NullReferenceException
        /// is caught, logged, and null is returned.
        /// </summary>
        public tblCompany CreateCompany(tblCompany company)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A caller-supplied pkId is kept; otherwise a new Guid string becomes the key,
                    // for example "3f2a…" in its default hyphenated format.
                    var newId = company.pkId ?? Guid.NewGuid().ToString();

                    var status = 0;
                    status = company.status;
                    // Name, status and fkUnionDealId come from the input; the creation time is the
                    // server's local DateTime.Now, and the remaining boolean arguments are fixed
                    // values for every new company.
                    tblCompany newCompany = tblCompany.CreatetblCompany(newId, company.Name, DateTime.Now, status,
                                                                        false, company.fkUnionDealId, false, false, true,
                                                                        false, true, true);

                    #region CompanyInfo

                    // The info row is created with 0 as its first argument and the caller's
                    // address and email fields; teleNumber is not a factory argument and is set
                    // separately.
                    tblCompanyInfo newCompanyInfo = tblCompanyInfo.CreatetblCompanyInfo(0, company.tblCompanyInfo.longname,
                                                                                        company.tblCompanyInfo.streetAddress,
                                                                                        company.tblCompanyInfo.zipCode,
                                                                                        company.tblCompanyInfo.city,
                                                                                        company.tblCompanyInfo.country,
                                                                                        company.tblCompanyInfo.email);
                    newCompanyInfo.teleNumber = company.tblCompanyInfo.teleNumber;

                    #endregion

                    #region companyInvoiceInfo

                    // The invoice info takes the address fields from the input and fixed zeros for
                    // its first and last factory arguments; custReference is copied afterwards.
                    tblCompanyInvoiceInfo newCompanyInvoiceInfo =
                        tblCompanyInvoiceInfo.CreatetblCompanyInvoiceInfo(0,
                                                                          company.tblCompanyInvoiceInfo.address,
                                                                          company.tblCompanyInvoiceInfo.zipCode,
                                                                          company.tblCompanyInvoiceInfo.city,
                                                                          company.tblCompanyInvoiceInfo.country, 0);

                    newCompanyInvoiceInfo.custReference = company.tblCompanyInvoiceInfo.custReference;

                    #endregion

                    // reseller is not part of the factory signature, so it has to be copied
                    // explicitly.
                    newCompany.reseller = company.reseller;

                    // Set connection between company and its companyInfo
                    newCompany.tblCompanyInfo = newCompanyInfo;
                    // Attaching both child objects to the new company lets a single
                    // AddTotblCompany and SaveChanges insert all three rows together.
                    newCompany.tblCompanyInvoiceInfo = newCompanyInvoiceInfo;

                    // activeToDate is copied only when the caller set it, so an unset value leaves
                    // the new entity's default in place.
                    if (company.activeToDate.HasValue)
                    {
                        newCompany.activeToDate = company.activeToDate.Value;
                    }
                    jentities.AddTotblCompany(newCompany);
                    jentities.SaveChanges();
                    // Returns the newly built entity as it stands after SaveChanges, not the
                    // caller's input object.
                    return newCompany;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateCompany", e, company);
                return null;
            }
        }

        /// <summary>
        /// Loads every company with four related collections eagerly, so the result can be large;
        /// nothing is filtered.
        /// </summary>
        public List<tblCompany> GetAllCompanys()
        {
            try
            {
                // The ReadUncommitted scope lets the read see rows from uncommitted transactions
                // instead of waiting on their locks, at the cost of possibly reading data that is
                // later rolled back.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        var ret = jentities.tblCompany.Include("tblCompanyInfo").Include("tblCompanyInvoiceInfo").Include("tblProductMapping").Include("tblCompanyActivity").Select(c => c).ToList();
                        // Complete is called only after ToList has run the query, so the scope
                        // ends normally before the method returns.
                        scope.Complete();
                        return ret;
                    }

                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetAllCompanys", e);
                return null;
            }
        }

        /// <summary>
        /// Delegates the update to the pCompanyUpdateFkUnionDealId stored procedure; fkUnionDealId
        /// is passed through unchanged, including null.
        /// </summary>
        public bool SetCompanyUnionDealFk(string fkUnionDealId, string companyId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // An empty or null companyId skips the call entirely, yet the method still
                    // returns true, because result only turns false in the catch block.
                    if (!String.IsNullOrEmpty(companyId))
                        jentities.pCompanyUpdateFkUnionDealId(companyId, fkUnionDealId);
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SetCompanyUnionDealFk", e, fkUnionDealId, companyId);
            }

            return result;
        }

        /// <summary>
        /// Looks up one company by exact pkId and fills its info, billing and invoice info; it
        /// returns null both when no row matches and when the query fails.
        /// </summary>
        public tblCompany GetCompanyAndBillingByCompanyId(string companyId)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // FirstOrDefault tolerates several rows with the same pkId and returns the
                    // first the store supplies.
                    var ret = jentities.tblCompany.Include("tblCompanyInfo").Include("tblBilling").Include("tblCompanyInvoiceInfo").Where(c => c.pkId == companyId).FirstOrDefault();
                    return ret;

                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCompanyAndBillingByCompanyId", e, companyId);
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetCompanyAndBillingByCompanyId but read under ReadUncommitted, and it
        /// loads product mappings with their products and units instead of billing.
        /// </summary>
        public tblCompany GetCompanyById(string companyId)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The dotted path "tblProductMapping.tblProduct" loads both the mappings
                        // and each mapping's product in the same query.
                        var ret = jentities.tblCompany.Include("tblCompanyInfo").Include("tblProductMapping.tblProduct").Include("tblUnit").Include("tblCompanyInvoiceInfo").Where(c => c.pkId == companyId).FirstOrDefault();

                        scope.Complete();
                        return ret;

                    }

                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCompanyById", e, companyId);
                return null;
            }
        }
        /// <summary>
        /// Loads the widest company graph in this class: info, products, units, invoice info,
        /// branches, GA info, and billing with the other companies linked through
        /// tblBillingExtraCompanyMapping.
        /// </summary>
        public tblCompany GetCompanyAndInvoiceInfoNoCacheByCompanyId(string companyId)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The query-expression form compiles to the same Where and FirstOrDefault
                        // as the method-chain lookups above.
                        var ret = (from x in jentities.tblCompany.Include("tblCompanyInfo").Include("tblProductMapping.tblProduct").Include("tblUnit").Include("tblCompanyInvoiceInfo").Include("tblBilling.tblBillingExtraCompanyMapping.tblCompany").Include("tblCompanyBranch").Include("tblCompanyInfoGA").Include("tblCompanyBranch")
                                   where (x.pkId == companyId)
                                   select x).FirstOrDefault();
                        scope.Complete();
                        return ret;

                    }

                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCompanyAndInvoiceInfoNoCacheByCompanyId", e, companyId);
                return null;
            }
        }

        /// <summary>
        /// Writes a company that was loaded elsewhere back to the database, together with its info
        /// and invoice info. tblCompanyInfo and tblCompanyInvoiceInfo must be non-null; otherwise
        /// the exception is caught and the method returns false.
        /// </summary>
        public bool UpdateCompany(tblCompany currComp)
        {
            bool result = true;
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // An object built outside a context has no EntityKey; one is built from pkId
                    // so Attach maps it to the existing row.
                    if (currComp.EntityKey == null)
                    {
                        currComp.EntityKey = new EntityKey("IxnerixEntities.tblCompany",
                                                           "pkId", currComp.pkId);

                    }

                    if (currComp.tblCompanyInfo.EntityKey == null)
                    {
                        currComp.tblCompanyInfo.EntityKey = new EntityKey("IxnerixEntities.tblCompanyInfo",
                                                                          "pkId", currComp.tblCompanyInfo.pkId);

                    }

                    if (currComp.tblCompanyInvoiceInfo.EntityKey == null)
                    {
                        currComp.tblCompanyInvoiceInfo.EntityKey = new EntityKey("IxnerixEntities.tblCompanyInvoiceInfo",
                                                                                 "pkId",
                                                                                 currComp.tblCompanyInvoiceInfo.pkId);

                    }

                    // Attach the company object we want to save
                    jentities.Attach(new tblCompany { pkId = currComp.pkId, EntityKey = currComp.EntityKey });

                    // Set all new values
                    jentities.ApplyCurrentValues(currComp.EntityKey.EntitySetName, currComp);

                    // Attach the company info object
                    jentities.Attach(new tblCompanyInfo { pkId = currComp.tblCompanyInfo.pkId, EntityKey = currComp.tblCompanyInfo.EntityKey });

                    // Set all new values for the company info object
                    jentities.ApplyCurrentValues(currComp.tblCompanyInfo.EntityKey.EntitySetName, currComp.tblCompanyInfo);

                    // Attach Invoice info
                    jentities.Attach(new tblCompanyInvoiceInfo { pkId = currComp.tblCompanyInvoiceInfo.pkId, EntityKey = currComp.tblCompanyInvoiceInfo.EntityKey });

                    // Set all new values for the  Invoice info object
                    jentities.ApplyCurrentValues(currComp.tblCompanyInvoiceInfo.EntityKey.EntitySetName, currComp.tblCompanyInvoiceInfo);

                    // Only the first branch in the collection is considered; any further elements
                    // are ignored.
                    if (currComp.tblCompanyBranch != null && currComp.tblCompanyBranch.Count() > 0)
                    {
                        // A pkId of -1 marks a branch that does not exist yet, so it is inserted
                        // with the first branch's fkBranchId and this company's id. Any other pkId
                        // is treated as an existing row and updated through the same
                        // attach-and-apply pattern.
                        if (currComp.tblCompanyBranch.FirstOrDefault().pkId == -1)
                            jentities.AddTotblCompanyBranch(new tblCompanyBranch { fkBranchId = currComp.tblCompanyBranch.FirstOrDefault().fkBranchId, fkCompanyId = currComp.pkId });
                        else
                        {
                            jentities.Attach(new tblCompanyBranch { pkId = currComp.tblCompanyBranch.FirstOrDefault().pkId, EntityKey = currComp.tblCompanyBranch.FirstOrDefault().EntityKey });
                            // This path needs the branch's EntityKey to be set already, because
                            // unlike the company keys above it is never built here.
                            jentities.ApplyCurrentValues(currComp.tblCompanyBranch.FirstOrDefault().EntityKey.EntitySetName, currComp.tblCompanyBranch.FirstOrDefault());
                        }
                    }
                    // A single SaveChanges writes the company, info, invoice info and branch
                    // changes, so either all of them are saved or, when it throws, none are.
                    jentities.SaveChanges();

                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateCompany", e, currComp);
            }

            return result;
        }

        /// <summary>
        /// Changes only activeToDate on a company fetched by pkId; it returns false when no company
        /// matches or the save fails.
        /// </summary>
        public bool UpdateCompanyActiveToDate(string companyId, DateTime date)
        {
            bool result = false;
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    tblCompany currComp =
                        jentities.tblCompany.Where(c => c.pkId == companyId).FirstOrDefault();
                    if (currComp != null)
                    {
                        {
                            // Set new value
                            currComp.activeToDate = date;

                            // currComp is already tracked by this context, so the new date would
                            // be saved even without this call; the call applies the entity's own
                            // values to itself.
                            jentities.ApplyCurrentValues(currComp.EntityKey.EntitySetName, currComp);
                            jentities.SaveChanges();
                            result = true;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateCompanyActiveToDate", e, companyId);
            }

            return result;
        }

        /// <summary>
        /// Sets five export flags and futureDaysToShow on one company and saves; the other columns
        /// are left unchanged because the entity is loaded and modified in place.
        /// </summary>
        public bool UpdateCompanyExport(string pkId, bool exportMonthlyWages, bool exportRegularHours,
                                        bool exportTimklasser, bool exportObRegularHours, bool exportObTimklasser,
                                        int futureDaysToShow)
        {
            bool result = false;

            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    // SingleOrDefault throws if two companies share the pkId; that exception is
                    // caught and leads to a false return.
                    tblCompany company = jentities.tblCompany.SingleOrDefault(tblCompany => tblCompany.pkId == pkId);

                    // An unknown pkId returns false without logging, unlike a failing query.
                    if (company == null) return false;

                    company.exportPaXmlForMonthlyWage = exportMonthlyWages;
                    company.exportRegularHours = exportRegularHours;
                    company.exportTimklasser = exportTimklasser;
                    company.exportObRegularHours = exportObRegularHours;
                    company.exportObTimklasser = exportObTimklasser;
                    company.futureDaysToShow = futureDaysToShow;

                    jentities.SaveChanges();

                    result = true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateCompanyExport", e, pkId, exportMonthlyWages, exportRegularHours, exportTimklasser, exportObRegularHours, exportObTimklasser, futureDaysToShow);
            }

            return result;

        }

        #endregion

        #region Union

        /// <summary>
        /// Finds the first company whose Name equals companyName exactly and loads its info,
        /// invoice info and users; duplicate names return only one of them.
        /// </summary>
        public tblCompany GetCompanyByName(string companyName)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        var ret =
                            jentities.tblCompany.Include("tblCompanyInfo").Include("tblCompanyInvoiceInfo").Include(
                                "tblUsers").Where(c => c.Name == companyName).FirstOrDefault();
                        scope.Complete();
                        return ret;
                    }

                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCompanyByName", e, companyName);
                return null;
            }
        }

        /// <summary>
        /// Returns every company with that exact Name, with users, their extended data and employee
        /// groups; no match yields an empty list and a failure yields null.
        /// </summary>
        public List<tblCompany> ListCompaniesByName(string companyName)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        var ret = jentities.tblCompany.Include("tblCompanyInfo").Include("tblUsers").Include("tblUsers.tblUsersExtended").Include("tblEmployeeGroup").Where(c => c.Name == companyName).ToList();
                        scope.Complete();
                        return ret;
                    }
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompaniesByName", e, companyName);
                return null;
            }
        }

        #endregion

        #region Stafftimer

        /// <summary>
        /// Saves staff-timer settings and the owning company from a detached object.
        /// item.tblCompany must be non-null, and a matching row must already exist; otherwise the
        /// method returns false.
        /// </summary>
        public bool UpdateStaffTimerInfo(tblCompanyStaffTimerInfo item)
        {
            bool result = true;
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Keys are built from pkId when missing, so both the settings row and its
                    // company can be attached as existing rows.
                    if (item.EntityKey == null)
                    {
                        item.EntityKey = new EntityKey("IxnerixEntities.tblCompanyStaffTimerInfo", "pkId", item.pkId);
                    }

                    if (item.tblCompany.EntityKey == null)
                    {
                        item.tblCompany.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", item.tblCompany.pkId);
                    }

                    jentities.Attach(new tblCompanyStaffTimerInfo { pkId = item.pkId, EntityKey = item.EntityKey });

                    // Copies the caller's scalar values onto the attached key-only stub.
                    jentities.ApplyCurrentValues(item.EntityKey.EntitySetName, item);

                    jentities.Attach(new tblCompany { pkId = item.tblCompany.pkId, EntityKey = item.tblCompany.EntityKey });

                    jentities.ApplyCurrentValues(item.tblCompany.EntityKey.EntitySetName, item.tblCompany);

                    // With the entity already attached, the query returns that tracked instance;
                    // if the database has no such row the result is null and the next line throws.
                    var currObj = jentities.tblCompanyStaffTimerInfo.Where(x => x.pkId == item.pkId).FirstOrDefault();

                    // The five permission flags are set directly on the tracked instance, so they
                    // are part of the change set written by SaveChanges along with the applied
                    // values.
                    currObj.allowQuickLogin = item.allowQuickLogin;
                    currObj.allowStaffTimerCreateEvents = item.allowStaffTimerCreateEvents;
                    currObj.allowStaffTimerBreaks = item.allowStaffTimerBreaks;
                    currObj.forceComments = item.forceComments;
                    currObj.allowCreateNewUser = item.allowCreateNewUser;

                    jentities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateStaffTimerInfo", e, item);
            }
            return result;
        }

        /// <summary>
        /// Inserts a new staff-timer settings row for an existing company; item.tblCompany must be
        /// non-null because only its pkId is read.
        /// </summary>
        public bool CreateStaffTimerInfo(tblCompanyStaffTimerInfo item)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Same key rule as CreateCompany: the caller's pkId when given, otherwise a
                    // new Guid string.
                    var newId = item.pkId ?? Guid.NewGuid().ToString();

                    tblCompanyStaffTimerInfo newItem = tblCompanyStaffTimerInfo.CreatetblCompanyStaffTimerInfo(newId, item.name, item.organizationNumber, item.workplaceName, item.workplaceAddress, item.workplaceZipCode, item.workplaceCity, item.allowQuickLogin, item.allowStaffTimerCreateEvents, item.forceComments, item.allowCreateNewUser, item.allowStaffTimerBreaks);
                    // staffTimerTimeOffset is not a factory argument, so it is copied separately.
                    newItem.staffTimerTimeOffset = item.staffTimerTimeOffset;

                    // Setting only the reference's EntityKey links the new row to the company
                    // without loading or inserting the company.
                    newItem.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", item.tblCompany.pkId);

                    jentities.AddTotblCompanyStaffTimerInfo(newItem);

                    jentities.SaveChanges();

                    return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateStaffTimerInfo", e, item);
                return false;
            }
        }

        /// <summary>
        /// Returns the first settings row whose company pkId matches, or null; the related company
        /// is not loaded.
        /// </summary>
        public tblCompanyStaffTimerInfo GetStaffTimerInfo(string companyId)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var ret = jentities.tblCompanyStaffTimerInfo.Where(c => c.tblCompany.pkId == companyId).FirstOrDefault();
                    return ret;

                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetStaffTimerInfo", e, companyId);
                return null;
            }
        }

        #endregion

        #region Sales

        /// <summary>
        /// Creates a sales contact through the CreateContact function import and returns its
        /// integer result, or -1 when the call throws. cmp.tblCompanyInfo must be loaded, since its
        /// email and phone are passed on.
        /// </summary>
        public int CreateSalesContact(tblCompanyActivity newItem, tblCompany cmp)
        {
            int result;

            try
            {
                int contact = 0;

                // Picks the contact value: AlertType exactly 1 gives 2, while any other value and
                // null give 6. The null check after the equality test never changes the outcome,
                // because a null AlertType already fails the equality test.
                if (newItem.AlertType == 1 && newItem.AlertType != null)
                    contact = 2;
                else
                    contact = 6;

                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The same AlertDateTime fills the follow-up, last-activity and last-contact
                    // arguments, and contact person and country code are sent as empty strings.
                    result = jentities.CreateContact(
                        cmp.Name, //@COMPANY
                        "", //@CONTACTPERSON
                        "", //@COUNTRYCODE
                        (DateTime?)newItem.CreateBy, //@CREATEDAT
                        newItem.AlertDateTime, //@FOLLOWUPDATE
                        newItem.AlertDateTime, //@LASTACTIVITY
                        newItem.AlertDateTime, //@LASTCONTACT
                        cmp.tblCompanyInfo.email, //@MAIL
                        cmp.tblCompanyInfo.teleNumber, //@PHONE
                        contact, //@FKNCCONTACTID
                        2, //@PROCESSSTATUS
                        newItem.Comment, //@NEXTACTION
                        newItem.PkId.ToString() //CoreActivityId
                        );
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSalesContact", e, newItem,
                               cmp.pkId);
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Runs the DeleteCompanyActivity function import; true only means the call did not throw,
        /// not that a row with that id existed.
        /// </summary>
        public bool DeleteCompanyActivity(int id)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    jentities.DeleteCompanyActivity(id);
                }

                return true;
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteCompanyActivity", e, id);
                return false;
            }
        }

        /// <summary>
        /// Inserts a new activity linked to the company with companyId and returns it after saving;
        /// null signals failure.
        /// </summary>
        public tblCompanyActivity CreateCompanyActivity(tblCompanyActivity newItem, string companyId)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblCompanyActivity newAct = null;
                    // The factory takes 1 as its first argument together with the comment, its
                    // author and CreateBy; the alert fields are copied afterwards.
                    newAct = tblCompanyActivity.CreatetblCompanyActivity(1, newItem.Comment, newItem.CommentBy,
                                                                         newItem.CreateBy);

                    newAct.Alert = newItem.Alert;
                    newAct.AlertDateTime = newItem.AlertDateTime;
                    newAct.AlertType = newItem.AlertType;

                    // The company is linked by key alone, so companyId must name an existing
                    // company or SaveChanges fails and null is returned.
                    newAct.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany",
                                          "pkId", companyId);

                    jentities.AddTotblCompanyActivity(newAct);
                    jentities.SaveChanges();
                    return newAct;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateCompanyActivity", e, newItem, companyId);
                return null;
            }

        }


        /// <summary>
        /// Returns all activities of one company; because the list starts empty and stays empty on
        /// failure, callers cannot tell an error from a company with no activities.
        /// </summary>
        public List<tblCompanyActivity> GetActivityFromCompanyId(string companyId)
        {
            List<tblCompanyActivity> result = new List<tblCompanyActivity>();
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = jentities.tblCompanyActivity.Where(c => c.tblCompany.pkId == companyId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetActivityFromCompanyId", e, companyId);
            }
            return result;
        }


        /// <summary>
        /// Both date bounds are inclusive, so an endDate at midnight leaves out alerts later that
        /// day. Rows with a null AlertDateTime or AlertType do not match.
        /// </summary>
        public List<tblCompanyActivity> ListActivityFromDateAndStatuses(DateTime startDate, DateTime endDate, List<int> statuses)
        {
            List<tblCompanyActivity> result = new List<tblCompanyActivity>();
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // statuses.Contains is translated into a set-membership test in the store
                    // query rather than evaluated in memory.
                    result = jentities.tblCompanyActivity.Include("tblCompany").Where(c => c.AlertDateTime >= startDate && c.AlertDateTime <= endDate && statuses.Contains(c.AlertType.Value)).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListActivityFromDateAndStatuses", e, startDate, endDate, statuses);
            }
            return result;
        }

        /// <summary>
        /// Wraps the ListLowActivityCompanies function import; failure yields an empty list, not
        /// null.
        /// </summary>
        public List<ListLowActivityCompanies_Result> ListCompaniesWithLowActivity()
        {
            List<ListLowActivityCompanies_Result> result = new List<ListLowActivityCompanies_Result>();
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = jentities.ListLowActivityCompanies().ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompaniesWithLowActivity", e);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Wraps the ListCompaniesWithNoMaxUsers function import with the same
        /// empty-list-on-failure contract.
        /// </summary>
        public List<ListCompaniesWithNoMaxUsers_Result> ListCompaniesWithNoMaxUsers()
        {
            List<ListCompaniesWithNoMaxUsers_Result> result = new List<ListCompaniesWithNoMaxUsers_Result>();
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = jentities.ListCompaniesWithNoMaxUsers().ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompaniesWithNoMaxUsers", e);
            }

            return result;
        }

        /// <summary>
        /// Wraps the ListCustomerSoonToBeInActive function import; as above, errors are logged and
        /// an empty list is returned.
        /// </summary>
        public List<ListCustomerSoonToBeInActive_Result> ListCustomerSoonToBeInActive()
        {
            List<ListCustomerSoonToBeInActive_Result> result = new List<ListCustomerSoonToBeInActive_Result>();
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = jentities.ListCustomerSoonToBeInActive().ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCustomerSoonToBeInActive", e);
            }

            return result;
        }


        #region TermsAndCondition

        /// <summary>
        /// this method returns alist of pLatestTermsAndConditionVSCompany. If only one item exist
        /// the company has accepted the latest terms and conditions otherwise it need to be accepted
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns>List<pLatestTermsAndConditionVSCompany></returns>
        public List<pLatestTermsAndConditionVSCompany> GetLatestTermsAndConditionVSCompany(string companyId)
        {
            // Starting with an empty list means a failed call yields zero items, which is not the
            // single item the summary describes as accepted.
            var result = new List<pLatestTermsAndConditionVSCompany>();
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = jentities.pLatestTermsAndConditionVSCompany(companyId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetLatestTermsAndConditionVSCompany", e, companyId);
            }
            return result;
        }

        /// <summary>
        /// Calls pAcceptLatestTermsAndCondition for a user and reads its first result row; a
        /// returnValue of 0 means success.
        /// </summary>
        public bool AcceptTermsAndCondition(string userId)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // First throws when the procedure returns no rows; that is caught, logged and
                    // reported as false.
                    var result = jentities.pAcceptLatestTermsAndCondition(userId).First();
                    // Any returnValue other than 0 falls through to the final false without
                    // logging.
                    if (result.returnValue == 0) return true;
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AcceptTermsAndCondition", e, userId);
            }
            return false;
        }


        #endregion

        #region Payroll Software
        /// <summary>
        /// Adds the caller's object itself and returns the pkId it carries after SaveChanges; -1
        /// signals failure.
        /// </summary>
        public int CreateNewPayrollSoftware(tblPayrollSoftware payrollSoftware)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    jentities.tblPayrollSoftware.AddObject(payrollSoftware);
                    jentities.SaveChanges();
                    return payrollSoftware.pkId;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                                            "CreateNewPayrollSoftware", ex, payrollSoftware);
                return -1;
            }
        }

        /// <summary>
        /// Copies only fkPayrollSoftwareId from the input onto the stored company. When no company
        /// matches, SaveChanges runs with nothing to write and the method still returns true.
        /// </summary>
        public bool AddPayrollSoftwareToCompany(tblCompany company)
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblCompany currComp =
                        jentities.tblCompany.Where(tblCompany => tblCompany.pkId == company.pkId).SingleOrDefault();
                    if (currComp != null)
                    {
                        currComp.fkPayrollSoftwareId = company.fkPayrollSoftwareId;
                    }
                    jentities.SaveChanges();
                    return true;
                }

            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                               "AddPayrollSoftwareToCompany", ex, company);
                return false;
            }
        }

        /// <summary>
        /// Has no try/catch, so unlike its neighbours a database error propagates to the caller
        /// instead of being logged and turned into null.
        /// </summary>
        public List<tblPayrollSoftware> GetAllPayrollSoftwares()
        {
            using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                return jentities.tblPayrollSoftware.Select(tblPayrollSoftware => tblPayrollSoftware).ToList();
            }
        }

        /// <summary>
        /// Looks up payroll software by its own pkId; the argument is the company's foreign key
        /// value, not a company id.
        /// </summary>
        public tblPayrollSoftware GetPayrollSoftwareByCompany(int fkPayrollSoftwareId)
        {
            try
            {
                tblPayrollSoftware ret;
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // SingleOrDefault returns null when no row matches and throws, then logs and
                    // returns null, when more than one does.
                    ret =
                        jentities.tblPayrollSoftware.Where(
                            tblPayrollSoftware => tblPayrollSoftware.pkId == fkPayrollSoftwareId).SingleOrDefault();
                }
                return ret;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                               "GetPayrollSoftwareByCompany", ex, fkPayrollSoftwareId);
                return null;
            }
        }


		#endregion

		#region CompanySettings
		/// <summary>
		/// Returns every row of tblCompanySettings, or null when the query fails.
		/// </summary>
		public List<tblCompanySettings> ListCompanySettings()
		{
			try
			{
				using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
				{
					return jentities.tblCompanySettings.Select(companySettings => companySettings).ToList();
				}
			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "ListCompanySettings", ex);
				return null;
			}
		}
        /// <summary>
        /// Loads all settings through ListCompanySettings and filters in memory. If that list is
        /// null, or two rows share the id, SingleOrDefault throws and the catch returns null.
        /// </summary>
        public tblCompanySettings GetCompanySettingById(int companySettingsId)
        {
            try
            {
                return ListCompanySettings().SingleOrDefault(c => c.pkId == companySettingsId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetCompanySettingById", ex, companySettingsId);
                return null; 
            }
        }
		/// <summary>
		/// Returns the setting mappings stored for one company, or null when the query fails.
		/// </summary>
		public List<tblCompanySettingsMapping> ListCompanySettingsMappingsByCompanyId(string companyId)
		{
			try
			{
				using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
				{
					return jentities.tblCompanySettingsMapping.Where(companySettingsMapping => companySettingsMapping.fkCompanyId == companyId).ToList();
				}
			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "ListCompanySettingsMappingsByCompanyId", ex,
				                            companyId);
				return null;
			}
		}

        /// <summary>
        /// Reads one typed setting value for a company. Returns default(T) when companyId is null
        /// or whitespace, when no mapping exists, when the column matching T is null, when T is not
        /// bool, int or string, or on error. For example, T=int with val_int 5 returns 5, while
        /// T=bool on a row with only val_int set returns false.
        /// </summary>
        public static T GetCompanySetting<T>(string companyId, int settingId)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(companyId))
                {
                    return default(T);
                }

                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // FirstOrDefault tolerates duplicate mappings for the same company and setting
                    // and uses the first one returned.
                    var obj = entities.tblCompanySettingsMapping.Where(setting => setting.fkSettingsId == settingId && setting.fkCompanyId == companyId).FirstOrDefault();
                    if (obj != null)
                    {
                        // T alone selects the column: bool reads val_bool, int reads val_int and
                        // string reads val_string, even when another column holds a value.
                        if(obj.val_bool.HasValue && typeof(T) == typeof(bool))
                        {
                            return (T) Convert.ChangeType(obj.val_bool.Value, typeof(T));
                        }
                        else if(obj.val_int.HasValue && typeof(T) == typeof(int))
                        {
                            return (T) Convert.ChangeType(obj.val_int.Value, typeof(T));
                        }
                        else if(obj.val_string != null && typeof(T) == typeof(string))
                        {
                            return (T) Convert.ChangeType(obj.val_string, typeof(T));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Being static, the method has no instance for GetType, so the declaring type
                // comes from reflection; this Log overload is given no method name.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, ex,
                               companyId, settingId);
            }
            return default(T);
        }
		/// <summary>
		/// Inserts the caller's mapping object as a new row; a duplicate that the store rejects
		/// makes SaveChanges throw, so the method returns false.
		/// </summary>
		public bool SaveCompanySetting(tblCompanySettingsMapping companySettingsMapping)
		{
			try
			{
				using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
				{
					jentities.tblCompanySettingsMapping.AddObject(companySettingsMapping);
					jentities.SaveChanges();
					return true;
				}

			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "SaveCompanySetting", ex, companySettingsMapping);
				return false;
			}
		}

		/// <summary>
		/// Requires companySettingsMapping.EntityKey to be set already; unlike UpdateCompany no key
		/// is built here, so a missing key throws and the method returns false.
		/// </summary>
		public bool UpdateCompanySetting(tblCompanySettingsMapping companySettingsMapping)
        {
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {

                    // Attaches a key-only stub so ApplyCurrentValues has a tracked entry to copy
                    // the caller's values onto before saving.
                    entities.Attach(new tblCompanySettingsMapping { pkId = companySettingsMapping.pkId, EntityKey = companySettingsMapping.EntityKey });
                    entities.ApplyCurrentValues(companySettingsMapping.EntityKey.EntitySetName, companySettingsMapping);
                    entities.SaveChanges();
                    return true;
                }

            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                                            "UpdateCompanySetting", ex, companySettingsMapping);
                return false;
            }       
		}
		#endregion

		#region ComponentOrder

		/// <summary>
		/// Returns every schema component, or null when the query fails.
		/// </summary>
		public List<tblSchemaComponents> ListSchemaComponent()
		{
			try
			{
				using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
				{
					return jentities.tblSchemaComponents.Select(component => component).ToList();
				}
			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "ListSchemaComponent", ex);
				return null;
			}
		}

		/// <summary>
		/// Reads one company's component order under ReadUncommitted, with each entry's schema
		/// component loaded; failure yields null.
		/// </summary>
		public List<tblSchemaComponentOrder> ListComponentOrderByCompanyId(string companyId)
		{
			try
			{
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = IsolationLevel.ReadUncommitted }))
				{
					using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
					{
						var obj = jentities.tblSchemaComponentOrder.Include("tblSchemaComponents").Where(componentOrder => componentOrder.fkCompanyId == companyId).ToList();
						scope.Complete();
						return obj;
					}
				}
				
			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "ListComponentOrderByCompanyId", ex, companyId);
				return null;
			}
		}

		/// <summary>
		/// Adds every item as a new row and saves them together, so one rejected item means none
		/// are stored. An empty list still returns true. The bool result is returned as object.
		/// </summary>
		public object SaveComponentOrderForCompany(List<tblSchemaComponentOrder> componentOrderList)
		{
			try
			{
				using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
				{
					foreach (var item in componentOrderList)
					{
						jentities.tblSchemaComponentOrder.AddObject(item);
					}
					jentities.SaveChanges();
					return true;
				}

			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "SaveComponentOrderForCompany", ex, componentOrderList);
				return false;
			}
		}

		/// <summary>
		/// Updates existing order rows by attaching a key-only stub for each item and applying its
		/// values. Each item needs its EntityKey set, and all changes are written by one
		/// SaveChanges.
		/// </summary>
		public object UpdateComponentOrderForCompany(List<tblSchemaComponentOrder> componentOrderList)
		{
			try
			{
				using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
				{
					foreach (var item in componentOrderList)
					{
                        jentities.Attach(new tblSchemaComponentOrder { pkId = item.pkId, EntityKey = item.EntityKey });
						jentities.ApplyCurrentValues(item.EntityKey.EntitySetName, item);
					}
					jentities.SaveChanges();
					return true;
				}

			}
			catch (Exception ex)
			{
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
				                            "UpdateComponentOrderForCompany", ex, componentOrderList);
				return false;
			}
		}

        /// <summary>
        /// Returns every branch row, or null when the query fails.
        /// </summary>
        public List<tblBranch> ListAllBranches()
        {
            try
            {
                using (IxnerixEntities jentities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    return jentities.tblBranch.Select(bra => bra).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                                            "ListAllBranches", ex);
                return null;
            }
        }
		#endregion
	}
}
