/*
 * Reads a user's time bank history rows through a singleton reached by Instance, opening a fresh
 * entity context on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.DataAccessLayer.TimeBank
{
    public class TimeBankDB
    {
        private static TimeBankDB _instance = new TimeBankDB();
        private TimeBankDB()
        {
        }

        public static TimeBankDB Instance
        {
            get { return _instance; }
        }        

        public List<tblUsersTimebankHistory> GetTimeBankHistoryByUserId(string userId)
        {
            List<tblUsersTimebankHistory> lstTimeBankHistory = new List<tblUsersTimebankHistory>();
            try
            {
                using (IxnerixEntities ctx = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The user and creator are loaded with the rows because the context is
                    // disposed before the caller reads them. The newest entry comes first.
                    lstTimeBankHistory =
                        ctx.tblUsersTimebankHistory.Include("tblUsers").Include("tblUsersCreatedBy").Where
                            (e => e.tblUsers.pkId == userId).OrderByDescending(e => e.createdDate).ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with the user id and the current web user's company id,
                // and the caller gets an empty list instead of an exception.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetTimeBankHistoryByUserId", ex, new object[] { userId, Util.RetriveCurrentWebUser().CompanyId });
            }
            return lstTimeBankHistory;
        }
    }
}
