/*
 * Static wrapper over ProductDB that lists products and switches a product on or off for one
 * company.
 */
using System.Collections.Generic; 

using Ixnerix.Common; 
using Ixnerix.DataAccessLayer; 
using Ixnerix.DataAccessLayer.Administration; 
using DataAccessLayer = Ixnerix.DataAccessLayer; 

namespace Ixnerix.BusinessLogic.Administration
{
	public class ProductManager
	{

	   public static List<tblProduct> ListAllProducts()
	    {
            return (ProductDB.ListAllProducts());
	    }

        public static bool EnableProduct(string pId, string cId, bool enable)
        {
            // Drops the cached company entry keyed by cId first, so the next lookup under that key
            // is read afresh.
            CacheManager.DeleteCache("GetCompanyById_" + cId);
           return ProductDB.EnableProduct(pId, cId, enable); 
        }

	}
}
