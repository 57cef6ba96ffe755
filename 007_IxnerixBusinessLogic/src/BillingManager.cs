/*
 * Wraps the billing data-access layer behind a single shared instance and adds the billing rules
 * that sit above it. Most methods pass straight through to BillingDB.Instance. The rest parse
 * customer identifiers to find the highest number, pick the billing row that is in force on a
 * given date, turn billing rows into invoice list entries, and delete a billing only when its
 * valid-from date has not yet passed. The class holds no state of its own beyond the instance, so
 * calls need no particular order.
 */
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ixnerix.BusinessLogic
{
    public class BillingManager
    {

        #region Instance

        /// <summary>
        /// Created once when the type is initialised; the private constructor below stops any other
        /// instance being made.
        /// </summary>
        private static BillingManager _instance = new BillingManager();

        private BillingManager() { }

        public static BillingManager Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion
        #region Create
        public bool CreateBillingExtraCompanyMapping(string billingId, string companyId)
        {
            // Overload for callers that do not need the key of the new mapping row; the generated
            // key is discarded.
            string pkId = "";
            return CreateBillingExtraCompanyMapping(billingId, companyId, out pkId);
        }

        public bool CreateBillingExtraCompanyMapping(string billingId, string companyId, out string pkId)
        {
            return BillingDB.Instance.CreateBillingExtraCompanyMapping(billingId, companyId, out pkId);
        }

        public bool CreateNewBilling(tblBilling billing, string companyId)
        {
            return BillingDB.Instance.CreateNewBilling(billing, companyId);
        }

        #endregion
        #region Read
        public List<string> GetAllFkCompanyIdFromBillingExtraCompanyMapping()
        {
            return BillingDB.Instance.GetAllFkCompanyIdFromBillingExtraCompanyMapping();
        }
        public tblBilling GetBillingById(string billingId)
        {
            return BillingDB.Instance.GetBillingById(billingId);
        }
        /// <summary>
        /// Returns the largest identifier that parses as an int and ignores the rest, so ["12",
        /// "A7", "30"] gives 30. A null list, or one with no numeric entries, gives 0.
        /// </summary>
        public int GetHighestCustomerNumber()
        {
            List<int> customerIdsAsInt = new List<int>();
            int maxValue = 0;
            List<string> customerIdentifiers = BillingDB.Instance.GetAllCustomerIdentifiers();
            if (customerIdentifiers != null)
            {
                foreach (string identifier in customerIdentifiers)
                {
                    int temp = 0;
                    if (int.TryParse(identifier, out temp))
                    {
                        customerIdsAsInt.Add(temp);
                    }
                }
                // Max() throws on an empty sequence, so the count check is needed when no
                // identifier parsed.
                maxValue = customerIdsAsInt.Count > 0 ? customerIdsAsInt.Max() : 0;

            }

            return maxValue;
        }


        public List<tblBilling> GetAllBillingFromCompanyId(string companyId)
        {
            return BillingDB.Instance.GetAllBillingFromCompanyId(companyId);
        }

        public List<tblBilling> GetAllValidBillingFromDateForActiveCustomers(DateTime date)
        {
            return BillingDB.Instance.GetAllValidBillingFromDateForActiveCompanies(date);
        }

        public tblBilling GetCurrentActiveBillingFromCompanyId(string companyId)
        {
            // Uses local server time, so the result is the billing in force at the moment of the
            // call.
            return GetCurrentBillingInformationFromBillingListAndDate(GetAllBillingFromCompanyId(companyId), System.DateTime.Now);
        }

        /// <summary>
        /// Keeps only entries whose valid-from date is on or before the given date, then takes the
        /// one with the latest such date. With entries valid from day 1, day 10 and day 20 and a
        /// date of day 15, day 10 is returned. A null list, or one with no entry starting on or
        /// before the date, gives null.
        /// </summary>
        public tblBilling GetCurrentBillingInformationFromBillingListAndDate(List<tblBilling> billingList, DateTime validFromDate)
        {
            tblBilling currentBillingInformation = null;
            if (billingList != null)
            {
                List<tblBilling> tempList = billingList.Where(e => e.validFromDate <= validFromDate).ToList();
                if (tempList.Count == 1)
                {
                    currentBillingInformation = tempList.FirstOrDefault();
                }else if(tempList.Count > 1)
                {
                    currentBillingInformation = GetLatestValidBilling(tempList);
                }
            }

            return currentBillingInformation;
        }

        /// <summary>
        /// Expects a non-empty list, since Max() throws otherwise; its only caller passes at least
        /// two entries. When several share the highest date, the first in list order wins.
        /// </summary>
        private tblBilling GetLatestValidBilling(List<tblBilling> billingList)
        {
            DateTime HighestDate = billingList.Max(e => e.validFromDate);
            return billingList.Where(e => e.validFromDate == HighestDate).FirstOrDefault();
        }

        /// <summary>
        /// Builds one entry per billing row in list order; a null or empty list gives an empty
        /// result rather than null.
        /// </summary>
        public List<BusinessObject.Invoice.InvoiceListEntry> GenerateInvoiceListFromList(List<tblBilling> billingList, bool includeSMS, DateTime billingDate)
        {
            List<BusinessObject.Invoice.InvoiceListEntry> invoiceList = new List<BusinessObject.Invoice.InvoiceListEntry>();
            if (billingList != null && billingList.Count > 0)
            {
                foreach (var billingEntry in billingList)
                {
                    invoiceList.Add(ConvertTblBillingEntryToInvoiceListEntry(billingEntry, includeSMS, billingDate));
                }
            }
            return invoiceList;
        }
        /// <summary>
        /// Needs billing.tblCompany to be loaded, as its key and name are read directly. The
        /// payment date is one month after billingDate, and AddMonths clamps to the end of a
        /// shorter month. New entries start unpaid with an empty invoice number.
        /// </summary>
        private BusinessObject.Invoice.InvoiceListEntry ConvertTblBillingEntryToInvoiceListEntry(tblBilling billing, bool includeSMS, DateTime billingDate)
        {
            return new BusinessObject.Invoice.InvoiceListEntry
            {
                invoiceNumber = "",
                billingId = billing.pkId,
                amount = billing.billingAmount,
                companyId = billing.tblCompany.pkId,
                companyName = billing.tblCompany.Name,
                createdDate = billingDate,
                paymentDate = billingDate.AddMonths(1),
                isPaid = false

            };
        }
        #endregion

        #region Update
        public bool UpdateLastBilledSMSDateByBillingIdAndDate(string billingId, DateTime date)
        {
            return BillingDB.Instance.UpdateLastBilledSMSDateByBillingIdAndDate(billingId, date);
        }
        public bool UpdateLastBillingDateByBillingId(string billingId)
        {
            return UpdateLastBillingDateByBillingIdAndDate(billingId, DateTime.Now);
        }
        public bool UpdateLastBillingDateByBillingIdAndDate(string billingId, DateTime date)
        {
            return BillingDB.Instance.UpdateLastBillingDateByBillingIdAndDate(billingId, date);

        }
        #endregion
        #region Delete
        public bool DeleteBillingExtraCompanyById(string billingExtraId)
        {
            return BillingDB.Instance.DeleteBillingExtraCompanyById(billingExtraId);
        }
        /// <summary>
        /// Returns "ok" on success and otherwise a user-facing message: not found, valid-from date
        /// already passed, or delete failed. A billing whose valid-from date equals the given date
        /// still counts as not passed and can be deleted.
        /// </summary>
        public string DeleteBillingByIdAndDate(string billingId, DateTime date)
        {
            tblBilling billing = GetBillingById(billingId);
            if (billing != null)
            {
                if (billing.validFromDate >= date)
                {
                    if(DeleteBillingById(billingId))
                    {
                        return "ok";
                    }
                    else
                    {
                        return "Borttagningen misslyckades";
                    }
                }
                else
                {
                    return "Faktureringsinformation som har ett giltig från datum som passerat kan inte tas bort. Lägg in en ny istället.";
                }
            }
            else
            {
                return "Ingen faktureringsinformation kunde hittas";
            }           
        }
        /// <summary>
        /// Private, so the only way to delete a billing from outside is through the date check
        /// above.
        /// </summary>
        private bool DeleteBillingById(string billingId)
        {
            return BillingDB.Instance.DeleteBillingById(billingId);
        }

        #endregion
    }
}
