#region

using System;
using System.Collections.Generic;

using Ixnerix.DataAccessLayer;

#endregion

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Summary description for ErrorLogManager.
    /// </summary>
    public class ErrorLogManager
    {
        /// <summary>
        /// The private constructor makes Instance the only way to get an ErrorLogManager.
        /// </summary>
        private ErrorLogManager()
        {
        }

        /// <summary>
        /// Gets error log entries for a company.
        /// </summary>
        /// <param name="companyId">The companyId.</param>
        /// <returns>Log entries.</returns>
        public List<tblErrorLog> GetAllLogEntriesByCompanyId(string companyId)
        {
            return DBErrorLog.GetAllLogEntriesByCompanyId(companyId);
        }

        /// <summary>
        /// Gets all error log entries (the newest ones first).
        /// </summary>
        /// <param name="count">How many entries to return.</param>
        /// <returns>A list of ErrorLogEntries.</returns>
        public List<tblErrorLog> GetAllLogEntries(int count)
        {
            return DBErrorLog.GetAllLogEntries(count);
        }

        /// <summary>
        /// Gets all error log entries (the newest ones first).
        /// </summary>
        /// <returns>A list of ErrorLogEntries.</returns>
        public List<tblErrorLog> GetAllLogEntries()
        {
            // Passes 0 as the count; what 0 means is decided by DBErrorLog.GetAllLogEntries.
            return DBErrorLog.GetAllLogEntries(0);
        }

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="className">The classname.</param>
        /// <param name="errorMsg">The errormessage.</param>
        public void Log(string className, string errorMsg)
        {
            // The message is wrapped in a new Exception so both overloads go through the same
            // DBErrorLog.Log path; that exception was never thrown, so it has no stack trace.
            DBErrorLog.Log(Util.RetriveCurrentWebUser(), className, new Exception(errorMsg));
        }

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="className">The classname.</param>
        /// <param name="error">The error.</param>
        public void Log(string className, Exception error)
        {
            DBErrorLog.Log(Util.RetriveCurrentWebUser(), className, error);
        }

        /// <summary>
        /// The instance.
        /// </summary>
        private static ErrorLogManager _instance = new ErrorLogManager();

        /// <summary>
        /// Gets Instance.
        /// </summary>
        public static ErrorLogManager Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
