/*
 * Data access for project activities, reached through the shared ProjectActivityDB.Instance, with
 * lookups by activity, project, customer or company plus create, update and delete. Each call
 * opens and disposes its own context from IxnerixEntitiesFactory, so returned entities carry only
 * the project and customer data named in Include. Single lookups return the first match or null,
 * and list methods return a list that may be empty. Any exception is logged through DBErrorLog.Log
 * and returned as null or false. Update works in two steps on separate contexts: a database call
 * that re-links the activity to its project, then a copy of the editable fields.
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
  public class ProjectActivityDB
  {
    #region singleton
    private static ProjectActivityDB _instance = new ProjectActivityDB();

    private ProjectActivityDB() { }

    public static ProjectActivityDB Instance
    {
      get { return _instance; }
    }

    #endregion singleton
    public Ixnerix.DataAccessLayer.tblProjectActivity GetByProjectId(string projectId)
    {
      Ixnerix.DataAccessLayer.tblProjectActivity tProjectActivity = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // There is no Include here, so the returned activity's project navigation is not loaded
          // with it.
          tProjectActivity = (from cu in ixnerix.tblProjectActivity where cu.tblProject.pkId == projectId select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, projectId);
      }
      return tProjectActivity;
    }

    public Ixnerix.DataAccessLayer.tblProjectActivity GetByCustomerId(string customerId)
    {
      Ixnerix.DataAccessLayer.tblProjectActivity tProjectActivity = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // Walks from activity to project to customer. When the customer has many activities,
          // only the first one the query yields is kept.
          tProjectActivity = (from cu in ixnerix.tblProjectActivity.Include("tblProject").Include("tblProject.tblCustomer") where cu.tblProject.tblCustomer.pkId == customerId select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, customerId);
      }
      return tProjectActivity;
    }

    public Ixnerix.DataAccessLayer.tblProjectActivity GetById(string id)
    {
      Ixnerix.DataAccessLayer.tblProjectActivity tProjectActivity = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          tProjectActivity = (from cu in ixnerix.tblProjectActivity.Include("tblProject").Include("tblProject.tblCustomer") where cu.pkId == id select cu).FirstOrDefault();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, id);
      }
      return tProjectActivity;
    }

    public List<Ixnerix.DataAccessLayer.tblProjectActivity> ListAllByProjectId(string projectId)
    {
      List<Ixnerix.DataAccessLayer.tblProjectActivity> tProjectActivity = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          tProjectActivity = (from cu in ixnerix.tblProjectActivity.Include("tblProject").Include("tblProject.tblCustomer") where cu.tblProject.pkId == projectId select cu).ToList();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, projectId);
      }
      return tProjectActivity;
    }

    public List<Ixnerix.DataAccessLayer.tblProjectActivity> ListAllByCompanyId(string companyId)
    {
      List<Ixnerix.DataAccessLayer.tblProjectActivity> tProjectActivity = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // The filter reaches the company through project and customer, but only project and
          // customer are loaded onto the results.
          tProjectActivity = (from cu in ixnerix.tblProjectActivity.Include("tblProject").Include("tblProject.tblCustomer") where cu.tblProject.tblCustomer.tblCompany.pkId == companyId select cu).ToList();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, companyId);
      }
      return tProjectActivity;
    }





    public Ixnerix.DataAccessLayer.tblProjectActivity Create(Ixnerix.DataAccessLayer.tblProjectActivity currItem)
    {
      Ixnerix.DataAccessLayer.tblProjectActivity item = currItem;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // A new entity is built with a fresh GUID key and the caller's name. The returned
          // activity is therefore a different object from currItem, which is left unchanged.
          item = Ixnerix.DataAccessLayer.tblProjectActivity.CreatetblProjectActivity(Guid.NewGuid().ToString(), currItem.activityName, true);
          // Besides the name, only rate and activityCode are copied, and other values set on
          // currItem are not stored here.
          item.rate = currItem.rate;
          item.activityCode = currItem.activityCode; 
          // The project key comes from currItem.tblProject, which must be set. A null project
          // throws, and Create returns null.
          if (item.tblProjectReference.EntityKey == null)
          {
            item.tblProjectReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblProject", "pkId",
                                                            currItem.tblProject.pkId);
          }
          ixnerix.AddTotblProjectActivity(item);
          ixnerix.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, currItem);
        return null;
      }
      return item;
    }


    public bool Update(Ixnerix.DataAccessLayer.tblProjectActivity currItem)
    {
      bool blnreturn = true;
      try
      {

        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // First passes the activity id and its project id to the database call in its own
          // context, so the row's project link is changed before the fields are copied below.
          ixnerix.pProjectActivityUpdateFKIds(currItem.pkId, currItem.tblProject.pkId);
        }


        // This second context is separate from the first call. If loading or saving here fails,
        // the first call's effect stays and false is returned.
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          Ixnerix.DataAccessLayer.tblProjectActivity item = (from x in ixnerix.tblProjectActivity where x.pkId == currItem.pkId select x).FirstOrDefault();
          item.active = currItem.active;
          item.activityName = currItem.activityName;
          item.description = currItem.description;
          item.rate = currItem.rate;
          item.activityCode = currItem.activityCode; 
          ixnerix.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        blnreturn = false;
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, currItem);
      }
      return blnreturn;
    }

    public bool DeleteId(string id)
    {
      bool bReturn = false;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // First throws when no activity has this id, and the catch logs it and returns false.
          Ixnerix.DataAccessLayer.tblProjectActivity r = (from x in ixnerix.tblProjectActivity where x.pkId == id select x).First();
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
