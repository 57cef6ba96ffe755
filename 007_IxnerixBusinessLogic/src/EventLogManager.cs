/*
 * Writes change, delete and insert entries to the event log through the data-access LogManager,
 * and reads back the newest entries for a company. Each entry is tagged with the acting user's
 * name and company, which are usually taken from the current web user. Every write first calls
 * ClearCache, which removes the cached log pages for the current user's company. The single shared
 * instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ixnerix.DataAccessLayer;
using System.Configuration;

namespace Ixnerix.BusinessLogic
{
    public class EventLogManager
    {
        /// <summary>
        /// Created when the class is first used; the private constructor below keeps other code
        /// from making more instances.
        /// </summary>
        private static EventLogManager _instance = new EventLogManager(); 

        #region Singleton
        private EventLogManager()
        {
            
        }

        public static EventLogManager Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        /// <param name="subject">user name works as it can contain format specifier. bah</param>
        public void AddLogChange(string subject, string body, string username = null, string companyId = null)
        {
            ClearCache();

            // The subject is a format string whose {0} becomes the user name. For example, "{0}
            // changed X" with username "Admin" is stored as "Admin changed X". If either username
            // or companyId is missing, both are replaced with the current web user's values.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(companyId))
            {
                var user = Util.RetriveCurrentWebUser();
                username = user.FullName;
                companyId = user.CompanyId;
            }

            var logManager = new Ixnerix.DataAccessLayer.LogManager();
            logManager.AddLog(string.Format(subject, username), body, (int)EventType.Change, companyId);
        }

        public void AddLogDelete(string subject, string body)
        {
            ClearCache();

            var user = Util.RetriveCurrentWebUser();
            var logManager = new Ixnerix.DataAccessLayer.LogManager();
            logManager.AddLog(string.Format(subject, user.FullName), body, (int)EventType.Delete, user.CompanyId);
        }

        public void AddLogInsert(string subject, string body)
        {
            ClearCache();

            var user = Util.RetriveCurrentWebUser();
            var logManager = new Ixnerix.DataAccessLayer.LogManager();
            logManager.AddLog(string.Format(subject, user.FullName), body, (int)EventType.New, user.CompanyId);
        }

        /// <summary>
        /// Removes the cached log pages for the current user's company. Deletion starts at start
        /// index 0 and counts up, stopping at the first index with nothing cached, so it only
        /// removes an unbroken run of indices that begins at 0.
        /// </summary>
        private void ClearCache()
        {
            var companyId = "Okänt";
            if (Util.RetriveCurrentWebUser() != null)
            {
                companyId = Util.RetriveCurrentWebUser().CompanyId;
            }
            // The company id is appended after the {0} placeholder, so String.Format below fills
            // in only the start index.
            string cacheKey = "EventLogManager_GetLog_startindex{0}_companyId" + companyId;

            for (int i = 0;; i++)
            {
                var tempCacheKey = String.Format(cacheKey, i);
                if(CacheManager.RetriveCache(tempCacheKey)!= null)
                {
                    CacheManager.DeleteCache(tempCacheKey);
                }
                else
                {
                    return;
                }
            }

        }


        public List<tblLog> GetLog(string companyId)
        {
            string logDisplayCountString = ConfigurationManager.AppSettings["GetLogDisplayCount"];
            int logDisplayCount = 150;
            // TryParse sets the out value to 0 when it fails, so 150 is set again for a missing or
            // non-numeric GetLogDisplayCount setting.
            if (!Int32.TryParse(logDisplayCountString, out logDisplayCount))
            {
                logDisplayCount = 150;
            }

            string cacheKey = String.Format("EventLogManager_GetLog_startindex{0}_companyId{1}", 0, companyId);

            // Fetches up to logDisplayCount entries for the company, starting at index 0.
            return new Ixnerix.DataAccessLayer.LogManager().GetLog(logDisplayCount, 0, companyId);
        }

        public List<tblLog> GetLog()
        {
            // This fallback company id is used when there is no current web user.
            var companyId = "Okänt company ID";
            if (Util.RetriveCurrentWebUser() != null)
            {
                companyId = Util.RetriveCurrentWebUser().CompanyId;
            }            

            return GetLog(companyId);
        }
    }
}
