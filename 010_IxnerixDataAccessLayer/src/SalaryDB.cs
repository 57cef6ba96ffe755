/*
 * Read-only lookups of salary-related reference tables: union deals, event class types, event
 * addon types and union deal OB types. Each method opens a context from IxnerixEntitiesFactory and
 * materializes the whole result with ToList before disposing it. On any exception it logs through
 * DBErrorLog.Log and returns null, so an empty table gives an empty list while a failure gives
 * null. Callers reach the eagerly created single instance through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Linq.Expressions;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    public class SalaryDB
    {
        #region Singleton And Constructor

        private static SalaryDB _instance = new SalaryDB();

        private SalaryDB() { }

        public static SalaryDB Instance
        {
            get { return _instance; }
        }

        #endregion

        /// <summary>
        /// Returns only deals with isActive true, sorted by dealName; GetAllUnionDealList below
        /// runs the same query without the filter.
        /// </summary>
        public List<tblUnionDeal> GetAllActiveUnionDealList()
        {
            List<tblUnionDeal> tmp;
            try
            {
                using (IxnerixEntities _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tmp = _dbContext.tblUnionDeal
                        .Where(u => u.isActive == true)
                        .OrderBy(e => e.dealName)
                        .ToList();
                }
            }
            catch (Exception err)
            {
                tmp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, err, new object[] {  });
            }
            return tmp;
        }

        public List<tblUnionDeal> GetAllUnionDealList()
        {
            List<tblUnionDeal> tmp;
            try
            {
                using (IxnerixEntities _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tmp = _dbContext.tblUnionDeal.OrderBy(e => e.dealName).ToList();
                }
            }
            catch (Exception err)
            {
                tmp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, err, new object[] { });
            }
            return tmp;
        }

        public List<tblEventClassType> GetAllEventClassTypes()
        {
            List<tblEventClassType> tmp;
            try
            {
                using (IxnerixEntities _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tmp = _dbContext.tblEventClassType.ToList();
                }
            }
            catch (Exception err)
            {
                tmp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, MethodBase.GetCurrentMethod().Name, err, new object[] { });
            }
            return tmp;
        }

        public List<tblEventAddonType> GetAllEventAddonTypes()
        {
            List<tblEventAddonType> tmp;
            try
            {
                using (IxnerixEntities _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tmp = _dbContext.tblEventAddonType.ToList();
                }
            }
            catch (Exception err)
            {
                tmp = null;
                // Logged under the fixed label "tblEventAddonType" instead of the reflected method
                // name, so search the error log for that label.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "tblEventAddonType", err, new object[] { });
            }
            return tmp;
        }

        public List<tblUnionDealOBType> GetAllObTypes()
        {
            List<tblUnionDealOBType> tmp;
            try
            {
                using (var _dbContext = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Both navigations are included because the entities are used after the
                    // context is disposed, when they could no longer be loaded; errors are logged
                    // under the label "GetAllOBTypes".
                    tmp = _dbContext.tblUnionDealOBType.Include("tblUnionDeal").Include("tblOBValues").ToList();
                }
            }
            catch (Exception err)
            {
                tmp = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetAllOBTypes", err, new object[] {  });
            }
            return tmp;
        }
    }
}
