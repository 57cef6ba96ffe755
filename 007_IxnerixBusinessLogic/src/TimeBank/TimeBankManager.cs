/*
 * Eagerly created singleton that returns a user's time bank history straight from TimeBankDB, with
 * no caching or filtering.
 */
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.TimeBank;

namespace Ixnerix.BusinessLogic.TimeBank
{
    public class TimeBankManager
    {
        #region Singleton member

        static TimeBankManager _instance = new TimeBankManager();

        private TimeBankManager()
        {

        }

        public static TimeBankManager Instance
        {
            get { return _instance; }
        }
        #endregion

        public List<tblUsersTimebankHistory> GetTimeBankHistoryByUserId(string userId)
        {
            return TimeBankDB.Instance.GetTimeBankHistoryByUserId(userId);
        }
    }
}
