/*
 * Gives cached access to salary reference lists: all union deals, active union deals, event class
 * types, addon types and OB types. Each getter looks in the ASP.NET cache under a fixed key. On a
 * miss it loads the list from SalaryDB and stores it through CacheManager.CreateCache before
 * returning it. The keys carry no company id, so every company shares one cached copy of each
 * list. Each getter reads HttpContext.Current.Cache, so it needs a current HTTP context.
 */
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using System.Web;

namespace Ixnerix.BusinessLogic
{
    public class SalaryManager
    {
        /// <summary>
        /// The single shared instance, created when the class is first used and reached through
        /// Instance.
        /// </summary>
        private static SalaryManager _instance = new SalaryManager();
        #region Singleton

        public static SalaryManager Instance
        {
            get
            {
                return _instance;
            }
            
        }

        private SalaryManager()
        {

        }
        #endregion

        public List<tblUnionDeal> GetAllUnionDealList()
        {
			const string cacheKey = "GetAllUnionDealList";
			// The "as" cast gives null both when the key is missing and when the cached entry is
			// of another type, and either case reloads the list from the database.
			var cacheObject = HttpContext.Current.Cache[cacheKey] as List<tblUnionDeal>;

			if (cacheObject == null)
			{
				cacheObject = SalaryDB.Instance.GetAllUnionDealList();
				CacheManager.CreateCache(cacheKey, cacheObject);
			}

			return cacheObject;
        }

        public List<tblUnionDeal> GetAllActiveUnionDealList()
        {
            // This key is separate from GetAllUnionDealList's key, so the active list and the full
            // list are cached independently.
            const string cacheKey = "GetAllActiveUnionDealList";
            var cacheObject = HttpContext.Current.Cache[cacheKey] as List<tblUnionDeal>;

            if (cacheObject == null)
            {
                cacheObject = SalaryDB.Instance.GetAllActiveUnionDealList();
                CacheManager.CreateCache(cacheKey, cacheObject);
            }

            return cacheObject;
        }

        public List<tblEventClassType> GetAllEventClassTypes()
        {
            const string cacheKey = "GetAllEventClassTypes";
            var cacheObject = HttpContext.Current.Cache[cacheKey] as List<tblEventClassType>;

            if (cacheObject == null)
            {
                cacheObject = SalaryDB.Instance.GetAllEventClassTypes();
                CacheManager.CreateCache(cacheKey, cacheObject);
            }

            return cacheObject;
        }

        public List<tblEventAddonType> GetAllEventAddonTypes()
        {
            const string cacheKey = "GetAllEventAddonTypes";
            var cacheObject = HttpContext.Current.Cache[cacheKey] as List<tblEventAddonType>;

            if (cacheObject == null)
            {
                cacheObject = SalaryDB.Instance.GetAllEventAddonTypes();
                CacheManager.CreateCache(cacheKey, cacheObject);
            }

            return cacheObject;
        }

        public List<tblUnionDealOBType> GetAllObTypes()
        {
            const string cacheKey = "GetAllOBTypes";
            var cacheObject = HttpContext.Current.Cache[cacheKey] as List<tblUnionDealOBType>;

            if (cacheObject == null)
            {
                cacheObject = SalaryDB.Instance.GetAllObTypes();
                CacheManager.CreateCache(cacheKey, cacheObject);
            }

            return cacheObject;
        }
    }
}
