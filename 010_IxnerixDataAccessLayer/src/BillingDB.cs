/*
 * Singleton data-access class that reads, creates, updates and deletes billing rows and the
 * mapping rows that link extra companies to a billing. Each method opens its own IxnerixEntities
 * context from IxnerixEntitiesFactory, runs one query or one save, and disposes the context. No
 * context or tracked entity is shared between calls, and entities returned by reads are detached,
 * so the Include paths decide which related rows callers can use. Failures are caught inside each
 * method and reported only through the return value: false for writes, null for reads.
 * CreateNewBilling is the only method that also logs to DBErrorLog.
 */
#region system namespace

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Objects;

#endregion system namespace

#region application namespace

using Ixnerix.Common;

#endregion application namespace

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Database handler for Billings
    /// </summary>
    public class BillingDB
    {
        /// <summary>
        /// Created once when the type is initialized. The private constructor keeps callers on this
        /// shared instance, which holds no other state.
        /// </summary>
        private static BillingDB _instance = new BillingDB();

        private BillingDB()
        {

        }

        public static BillingDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// This function creates Extra Company which is linked with existing Billing
        /// </summary>
        /// <param name="billingId">BillingId for which extra Company is to be added.</param>
        /// <param name="companyId">Company Id which needs to be linked with Billing.</param>
        /// <param name="pkId">Out Parameter</param>
        public bool CreateBillingExtraCompanyMapping(string billingId, string companyId, out string pkId)
        {
            // The key is generated before the try, so callers receive a value in pkId even when
            // the insert fails and false is returned.
            pkId = Guid.NewGuid().ToString();

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblBillingExtraCompanyMapping newbilling = new tblBillingExtraCompanyMapping();
                    newbilling.pkId = pkId;
                    // Only EntityKeys are set on the two references, so the company and billing
                    // are linked by key without loading either row from the database.
                    newbilling.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    newbilling.tblBillingReference.EntityKey = new EntityKey("IxnerixEntities.tblBilling", "pkId", billingId);
                    // Local server time, not UTC.
                    newbilling.addedDate = DateTime.Now;

                    ixnerixEntities.AddTotblBillingExtraCompanyMapping(newbilling);
                    // Writes the single new mapping row. Any exception up to this point is
                    // swallowed and becomes a false return, with nothing logged.
                    ixnerixEntities.SaveChanges();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This function add a new Billing Module
        /// </summary>
        /// <param name="billing">Instance of tblBilling</param>
        /// <param name="companyId"></param>
        public bool CreateNewBilling(tblBilling billing, string companyId)
        {
            // Any pkId already set on the passed billing is overwritten with this new GUID, and
            // the caller's object keeps that value after the call.
            string pkId = Guid.NewGuid().ToString();
            
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    billing.pkId = pkId;

                    // A company key already on the billing takes precedence. companyId is used
                    // only when none is set, so it may be null when the caller has set the company
                    // reference itself.
                    if (billing.tblCompanyReference.EntityKey == null)
                    {
                        billing.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    }

                    ixnerixEntities.AddTotblBilling(billing);
                    ixnerixEntities.SaveChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged with the current web user and the billing being saved before
                // false is returned.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, billing);
                return false;
            }
        }

        /// <summary>
        /// This function retireve a Billing Company for a given Billing Id.
        /// </summary>
        /// <param name="billingId">Billing Id</param>
        /// <returns>Instance of tblBilling</returns>
        public tblBilling GetBillingById(string billingId)
        {
            tblBilling billing = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The Include path loads each extra-company mapping together with its company,
                    // so callers can walk the mappings and their companies after this context is
                    // disposed. FirstOrDefault yields null when no billing has this id, and
                    // callers cannot tell that apart from a failed query.
                    billing = ixnerixEntities.tblBilling.Include("tblBillingExtraCompanyMapping.tblCompany").FirstOrDefault(e => e.pkId == billingId);
                }
            }
            catch (Exception)
            {                
                billing = null;
            }

            return billing;
        }

        /// <summary>
        /// This function return all Customer Billing Identifiers
        /// </summary>
        public List<string> GetAllCustomerIdentifiers()
        {
            List<string> customerIdentity = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Returns one entry per billing row, in no defined order. Duplicate and null
                    // customerIdentity values are kept as they are.
                    customerIdentity = ixnerixEntities.tblBilling.Select(e => e.customerIdentity).ToList();
                }
            }
            catch (Exception)
            {
                customerIdentity = null;
            }

            return customerIdentity;
        }


        /// <summary>
        /// This function return all company which has at least 1 billing entry in 
        /// Extra Company list
        /// </summary>
        public List<string> GetAllFkCompanyIdFromBillingExtraCompanyMapping()
        {
            List<string> distinctFkCompanyId = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Grouping by company key and taking each group's company key gives one entry
                    // per company that appears in any mapping. For example, mappings for companies
                    // A, A and B yield [A, B].
                    distinctFkCompanyId = ixnerixEntities.tblBillingExtraCompanyMapping.GroupBy(e => e.tblCompany.pkId).Select(idlist => idlist.FirstOrDefault().tblCompany.pkId).ToList();
                }
            }
            catch (Exception)
            {
                distinctFkCompanyId = null;
            }

            return distinctFkCompanyId;
        }


        /// <summary>
        /// This function return a list of all billings an account is validated with
        /// </summary>
        /// <param name="companyId"></param>
        public List<tblBilling> GetAllBillingFromCompanyId(string companyId)
        {
            List<tblBilling> listBillings = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Matches billings by their own company, not through the extra-company
                    // mappings. The mappings and their companies are still loaded for each result.
                    listBillings = ixnerixEntities.tblBilling.Include("tblBillingExtraCompanyMapping.tblCompany").Where(e => e.tblCompany.pkId == companyId).ToList();
                }
            }
            catch (Exception)
            {
                listBillings = null;
            }

            return listBillings;
        }


        /// <summary>
        /// This function retrive list of all billings
        /// </summary>
        /// <param name="date">Date is to ed passed after which the lis of billings is retrived</param>
        public List<tblBilling> GetAllValidBillingFromDateForActiveCompanies(DateTime date)
        {
            List<tblBilling> listBillings = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Keeps billings already valid at date for companies with status 100 and
                    // groups them by company. For each company it picks a billing with the latest
                    // validFromDate not after date. Example: a company with billings valid from
                    // day 10 and day 20 returns the day-10 billing for a cutoff of day 15, and the
                    // day-20 one for a cutoff of day 25. When two billings share that latest date,
                    // the query does not define which one FirstOrDefault picks. The result is cast
                    // to ObjectQuery so that Include can be chained.
                    var query = (ixnerixEntities.tblBilling.Where(billing => billing.validFromDate <= date && billing.tblCompany.status == 100).GroupBy(billing => billing.tblCompany.pkId)
                                    .Select(billingByCompany => new
                                    {
                                        billingByCompany,
                                        maxDate = billingByCompany.Max(x => x.validFromDate)
                                    })
                                    .Select(companyBilling => companyBilling.billingByCompany.Where(x => x.validFromDate == companyBilling.maxDate).FirstOrDefault()) as ObjectQuery<tblBilling>).Include("tblCompany").Include("tblBillingExtraCompanyMapping.tblCompany");

                    // Runs the query. The Include paths above make tblCompany and each mapping's
                    // company available on the returned, detached billings.
                    listBillings = query.ToList();
                }
            }
            catch (Exception)
            {
                listBillings = null;
            }

            return listBillings;
        }


        /// <summary>
        /// This function updates the date of last billed sms being sent out to compnay
        /// </summary>
        /// <param name="billingId"></param>
        /// <param name="date"></param>
        public bool UpdateLastBilledSMSDateByBillingIdAndDate(string billingId, DateTime date)
        {
            tblBilling bill = null;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Loads the billing by key in this context, so the date change below is
                    // tracked by the context.
                    bill = ixnerixEntities.tblBilling.Where(e => e.pkId == billingId).FirstOrDefault();

                    if (bill != null)
                    {
                        bill.lastBilledSMSDate = date;
                    }

                    // When no billing has this id, bill is null, reading its EntityKey throws, and
                    // the method returns false through the catch. Otherwise SaveChanges writes the
                    // new lastBilledSMSDate.
                    ixnerixEntities.ApplyCurrentValues(bill.EntityKey.EntitySetName, bill);
                    ixnerixEntities.SaveChanges();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// This function update the last billed date
        /// </summary>
        /// <param name="billingId"></param>
        /// <param name="date"></param>
        public bool UpdateLastBillingDateByBillingIdAndDate(string billingId, DateTime date)
        {

            tblBilling bill = null;
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Same lookup as in UpdateLastBilledSMSDateByBillingIdAndDate, here for
                    // lastBilledDate.
                    bill = ixnerixEntities.tblBilling.Where(e => e.pkId == billingId).FirstOrDefault();

                    if (bill != null)
                    {
                        bill.lastBilledDate = date;
                    }

                    // As in the SMS variant, an unknown id makes this line throw and the method
                    // returns false.
                    ixnerixEntities.ApplyCurrentValues(bill.EntityKey.EntitySetName, bill);
                    ixnerixEntities.SaveChanges();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This function deletes the billing for a given billing id
        /// </summary>
        /// <param name="billingId"></param>
        public bool DeleteBillingById(string billingId)
        {
            // Starts as true, so an id with no matching row also reports success. Only an
            // exception turns it false.
            bool returnBool = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblBilling tblBillingToDelete = ixnerixEntities.tblBilling.FirstOrDefault(e => e.pkId == billingId);
                    if (tblBillingToDelete != null)
                    {
                        // DeleteObject only marks the entity for deletion; the row is removed by
                        // SaveChanges.
                        ixnerixEntities.DeleteObject(tblBillingToDelete);
                        ixnerixEntities.SaveChanges();
                    }

                }
            }
            catch (Exception)
            {
                returnBool = false;
            }

            return returnBool;
        }

        /// <summary>
        /// This function deletes a billing company by Id
        /// </summary>
        /// <param name="billingExtraId"></param>
        public bool DeleteBillingExtraCompanyById(string billingExtraId)
        {
            // As in DeleteBillingById, an unknown id still returns true. The mapping row is chosen
            // by its own pkId, not by billing or company id.
            bool returnBool = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblBillingExtraCompanyMapping tblBillingToDelete = ixnerixEntities.tblBillingExtraCompanyMapping.FirstOrDefault(e => e.pkId == billingExtraId);
                    if (tblBillingToDelete != null)
                    {
                        ixnerixEntities.DeleteObject(tblBillingToDelete);
                        ixnerixEntities.SaveChanges();
                    }
                }
            }
            catch (Exception)
            {
                returnBool = false;
            }

            return returnBool;
        }
    }
}
