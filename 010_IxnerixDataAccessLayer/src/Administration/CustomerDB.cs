/*
 * Reads, creates, updates and deletes customers and their contacts, reached through the single
 * shared CustomerDB.Instance. Each method opens its own context from IxnerixEntitiesFactory in a
 * using block. Returned entities therefore carry only the navigation data named in Include. Writes
 * add or load an entity in that short-lived context and call SaveChanges. Any exception is caught
 * and logged through DBErrorLog.Log with the current web user, this type's name and the input,
 * then returned as null or false instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Security;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;



namespace Ixnerix.DataAccessLayer.Administration
{
  public class CustomerDB
  {
    #region singleton
    /// <summary>
    /// Created once when the type initializes, and the class holds no other state, so all callers
    /// share this instance.
    /// </summary>
    private static CustomerDB _instance = new CustomerDB();

    private CustomerDB() { }

    public static CustomerDB Instance
    {
      get { return _instance; }
    }

    #endregion singleton
    public Ixnerix.DataAccessLayer.tblCustomerContact GetCustomerContactByCustomerId(string customerId)
    {
      Ixnerix.DataAccessLayer.tblCustomerContact tCustomerContact = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Matches contacts through their customer navigation. If a customer has several
          // contacts, FirstOrDefault returns whichever the query yields first, and no match gives
          // null.
          tCustomerContact = (from cu in ixnerix.tblCustomerContact where cu.tblCustomer.pkId == customerId select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, customerId);
      }
      return tCustomerContact;
    }
    public Ixnerix.DataAccessLayer.tblCustomer GetCustomersById(string customerId)
    {
      Ixnerix.DataAccessLayer.tblCustomer customers = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Include loads the customer's contacts in the same query, so they can still be read
          // after the context is disposed.
          customers = (from cu in ixnerix.tblCustomer.Include("tblCustomerContact") where cu.pkId == customerId select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, customerId);
      }
      return customers;
    }
    public List<Ixnerix.DataAccessLayer.tblCustomer> ListAllCustomersByCompanyId(string companyId)
    {
      List<Ixnerix.DataAccessLayer.tblCustomer> tCustomer = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Loads each of the company's customers with its projects and their activities. No match
          // gives an empty list, while a failure returns null.
          tCustomer = (from cu in ixnerix.tblCustomer.Include("tblProject").Include("tblProject.tblProjectActivity") where cu.tblCompany.pkId == companyId select cu).ToList();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, companyId);
      }
      return tCustomer;
    }

    public Ixnerix.DataAccessLayer.tblCustomer CreateCustomer(Ixnerix.DataAccessLayer.tblCustomer currCustomer, out  string pkId)
    {
      // The id is generated before the try block, so the out parameter holds a new GUID even when
      // the save fails and null is returned.
      pkId = Guid.NewGuid().ToString();
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          currCustomer.pkId = pkId;
          // When the caller left the company link unset, the customer is tied to the current web
          // user's company. With no web user, the link stays unset.
          if (currCustomer.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
          {
            currCustomer.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId",
                                                              Util.RetriveCurrentWebUser().CompanyId);
          }
          ixnerix.AddTotblCustomer(currCustomer);
          ixnerix.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, currCustomer);
        return null;
      }
      return currCustomer;
    }

    public bool UpdateCustomer(Ixnerix.DataAccessLayer.tblCustomer currCustomer)
    {
      bool blnreturn = true;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // The passed customer is not attached to this context, so the stored row is loaded and
          // only the fields below are copied onto it. If no row matches, the first assignment
          // throws and the catch returns false.
          Ixnerix.DataAccessLayer.tblCustomer customer = (from x in ixnerix.tblCustomer where x.pkId == currCustomer.pkId select x).FirstOrDefault();
          customer.active = currCustomer.active;
          customer.address = currCustomer.address;
          customer.customerName = currCustomer.customerName;
          customer.zipCode = currCustomer.zipCode;
          customer.city = currCustomer.city;
          customer.telephone = currCustomer.telephone;
          customer.active = currCustomer.active;
          customer.customerNr = currCustomer.customerNr;
          customer.email = currCustomer.email;
          customer.commentsForEveryone = currCustomer.commentsForEveryone;
          customer.commentsAdminOnly = currCustomer.commentsAdminOnly;
          ixnerix.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        blnreturn = false;
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, currCustomer);
      }
      return blnreturn;
    }



    public bool DeleteCustomerById(string customerId)
    {
      bool bReturn = false;

      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // First throws when no customer has this id, and the catch logs it and reports false.
          Ixnerix.DataAccessLayer.tblCustomer customercontact = (from r in ixnerix.tblCustomer where r.pkId == customerId select r).First();
          if (customercontact != null)
          {
            ixnerix.DeleteObject(customercontact);
            ixnerix.SaveChanges();
            return true;
          }
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, customerId);
      }
      return bReturn;
    }


  }
}
