/*
 * Passes customer lookups, company listings, creation, update and deletion straight to the single
 * CustomerDB instance, with no checks or caching of its own. Callers reach it only through the
 * static Instance, because the constructor is private. Results, including false for a failed
 * update or delete, come back unchanged from the data layer.
 */
using System.Collections.Generic;

using Ixnerix.DataAccessLayer; 
using Ixnerix.DataAccessLayer.Administration;

using Ixnerix.Common;

namespace Ixnerix.BusinessLogic.Administration
{
    public class CustomerManager
    {
        private CustomerManager() { }

        private static CustomerManager _instance = new CustomerManager();
        public static CustomerManager Instance { get { return _instance; } }

        public tblCustomer GetCustomersById(string customerId)
        {
            return (CustomerDB.Instance.GetCustomersById(customerId));
        }

        public List<tblCustomer> ListAllCustomersByCompanyId(string companyId)
        {
            return (CustomerDB.Instance.ListAllCustomersByCompanyId(companyId));
        }
        
        /// <summary>
        /// The data layer sets pkId during creation, and it reaches the caller unchanged alongside
        /// the returned customer.
        /// </summary>
        public tblCustomer CreateCustomer(tblCustomer currCustomer, out string  pkId)
        {
            return CustomerDB.Instance.CreateCustomer(currCustomer, out pkId);
        }

        public bool UpdateCustomer(tblCustomer currCustomer)
        {
            return (CustomerDB.Instance.UpdateCustomer(currCustomer));
        }

        public bool DeleteCustomerById(string customerId)
        {
            return (CustomerDB.Instance.DeleteCustomerById(customerId));
        }

    }
}
