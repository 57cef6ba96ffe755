/*
 * Data access for projects, reached through the shared ProjectDB.Instance: lookups by project,
 * customer or company, plus create, update and delete. Each method uses a short-lived context from
 * IxnerixEntitiesFactory, so only the customer named in Include is loaded onto returned projects.
 * Failures are logged with DBErrorLog.Log and returned as null or false rather than thrown. Update
 * first re-links the project to its customer through a database call, then copies the editable
 * fields in a second context.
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
  public class ProjectDB
  {
       #region singleton
    private static ProjectDB _instance = new ProjectDB();

    private ProjectDB() { }

    public static ProjectDB Instance
    {
      get { return _instance; }
    }

    #endregion singleton
    public Ixnerix.DataAccessLayer.tblProject GetProjectByCustomerId(string customerId)
    {
      Ixnerix.DataAccessLayer.tblProject tProject = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Returns one project of the customer, the first the query yields, or null when the
          // customer has none.
          tProject = (from cu in ixnerix.tblProject where cu.tblCustomer.pkId == customerId select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, customerId);
      }
      return tProject;
    }

    public Ixnerix.DataAccessLayer.tblProject GetProjectById(string id)
    {
      Ixnerix.DataAccessLayer.tblProject projects = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          projects = (from cu in ixnerix.tblProject.Include("tblCustomer") where cu.pkId == id select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, id);
      }
      return projects;
    }

    public List<Ixnerix.DataAccessLayer.tblProject> ListAllProjectsByCustomerId(string customerId)
    {
      List<Ixnerix.DataAccessLayer.tblProject> tProject = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Unlike the company list below, this does not load the customer onto each project.
          tProject = (from cu in ixnerix.tblProject where cu.tblCustomer.pkId == customerId select cu).ToList();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, customerId);
      }
      return tProject;
    }

    public List<Ixnerix.DataAccessLayer.tblProject> ListAllProjectsByCompanyId(string companyId)
    {
      List<Ixnerix.DataAccessLayer.tblProject> tProject = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          tProject = (from cu in ixnerix.tblProject.Include("tblCustomer") where cu.tblCustomer.tblCompany.pkId == companyId select cu).ToList();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, companyId);
      }
      return tProject;
    }

    public Ixnerix.DataAccessLayer.tblProject Create(Ixnerix.DataAccessLayer.tblProject currItem)
    {
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // The stored project gets a new GUID key, and projectName, rate, description and
          // projectCode are the only values taken from currItem.
          Ixnerix.DataAccessLayer.tblProject item = Ixnerix.DataAccessLayer.tblProject.CreatetblProject(Guid.NewGuid().ToString(), currItem.projectName, true);
          item.rate = currItem.rate;
          item.description = currItem.description;
          item.projectCode = currItem.projectCode;
          // currItem.tblCustomer must be set to supply the customer key. If it is null the call
          // throws, and Create returns null.
          if (item.tblCustomerReference.EntityKey == null)
          {
            item.tblCustomerReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCustomer", "pkId",
                                                            currItem.tblCustomer.pkId);
          }
          // Reassigned before saving, so an error from here on is logged with the new project,
          // while an earlier error logs the caller's object. On success the new project is
          // returned.
          currItem = item;
          ixnerix.AddTotblProject(item);
          ixnerix.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, currItem);
        return null;
      }
      return currItem;
    }


    public bool Update(Ixnerix.DataAccessLayer.tblProject cProject)
    {
      bool blnreturn = true;
      try
      {

        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Passes the project id and its customer id to the database call in its own context,
          // before the field copy below runs.
          ixnerix.pProjectUpdateFKIds(cProject.pkId, cProject.tblCustomer.pkId);
        }


        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // The stored row is reloaded and only the listed fields are copied from cProject. If no
          // row has this id, the first assignment throws and false is returned.
          Ixnerix.DataAccessLayer.tblProject project = (from x in ixnerix.tblProject where x.pkId == cProject.pkId select x).FirstOrDefault();
          project.active = cProject.active;
          project.projectName = cProject.projectName;
          project.description = cProject.description;
          project.rate = cProject.rate;
          project.projectCode = cProject.projectCode;
          ixnerix.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        blnreturn = false;
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, cProject);
      }
      return blnreturn;
    }

    public bool DeleteProjectById(string id)
    {
      bool bReturn = false;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // First throws when no project has this id, so a missing project ends in the catch and a
          // false result.
          Ixnerix.DataAccessLayer.tblProject r = (from x in ixnerix.tblProject where x.pkId == id select x).First();
          if (r != null)
          {
            ixnerix.DeleteObject(r);
            ixnerix.SaveChanges();
            return true;
          }
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, id);
      }
      return bReturn;
    }
  }
}
