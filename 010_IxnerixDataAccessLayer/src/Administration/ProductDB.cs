/*
 * Static helpers that list every product and switch a product on or off through the context's
 * spEnableProduct call. Failures are logged and reported as null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.DataAccessLayer.Administration
{
  public class ProductDB
  {
    public static List<tblProduct> ListAllProducts() 
    {
      List<tblProduct> currItems = null;
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          currItems = ixnerix.tblProduct.ToList();
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), "", ex);
      }
      return currItems;
    }

    public static bool EnableProduct(string pId, string cId, bool enable)
    {
      try
      {
        using (IxnerixEntities ixnerix = IxnerixEntitiesFactory.CreateIxnerixEntities())
        {
          // pId, cId and enable go straight to the database call, and reaching the return means
          // that call raised no exception.
          ixnerix.spEnableProduct(pId, cId, enable);
          return true;
        }
      }
      catch (Exception ex)
      {
        DBErrorLog.Log(Util.RetriveCurrentWebUser(), "", ex);
      }
      return false;
    }
  }
}
