/*
 * Records exceptions: every Log overload funnels into the six-argument Log, which stores the
 * exception in the current HTTP request's items, then flattens the parameter values, stack trace
 * and messages into strings and passes them to WriteToDB. WriteToDB calls the pErrorLogWrite
 * stored procedure over a plain SqlClient connection and swallows any failure, so the write itself
 * does not throw back into the catch blocks that call Log. Two query methods read the stored
 * entries back through the entity context.
 */
using Ixnerix.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;


namespace Ixnerix.DataAccessLayer
{
    public static class DBErrorLog
    {
        /// <summary>
        /// Joins the values as " v0, v1" by building a format string of numbered placeholders; null
        /// or empty input gives "". For two values the loop builds " {0}, {1}, ", which is trimmed
        /// to " {0}, {1}".
        /// </summary>
        private static string ParseParameterValues(object[] methodParamsValues)
        {
            try
            {
                if (methodParamsValues != null
                    && methodParamsValues.Length != 0)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < methodParamsValues.Length; i++)
                    {
                        sb.Append(" {").Append(i).Append("}");
                        sb.Append(",").Append(" ");
                    }
                    // Drops the ", " that follows the last placeholder.
                    sb = sb.Remove(sb.Length - 2, 2);

                    // The values are format arguments, not part of the format string, so braces
                    // inside them are copied as they are.
                    return String.Format(sb.ToString(), methodParamsValues);
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                // Any failure while formatting yields this fixed text instead of an exception.
                return "Couldnt resolve parameters";
            }
        }

        public static void Log(string className, Exception ex)
        {
            // Passing "" as the params argument makes a one-element array, so the stored parameter
            // text is " " rather than "".
            DBErrorLog.Log(null, className, "", "", ex, "");
        }

        public static void Log(string className, string methodName, Exception ex)
        {
            DBErrorLog.Log(null, className, methodName, "", ex, "");
        }

        public static void Log(WebUser user, string className, string methodName, Exception ex, params object[] paramValues)
        {
            DBErrorLog.Log(user, className, methodName, "", ex, paramValues);
        }

        /// <summary>
        /// The user may be null, in which case the user and company ids are stored as null.
        /// </summary>
        public static void Log(WebUser user, string className, string methodName, string extraMessage, Exception ex, params object[] paramValues)
        {
            // Keeps the exception reachable for the rest of the request under LAST_EXCEPTION_NAME,
            // even if the database write fails later.
            AddToHttpContext(ex);

            if (user == null)
            {
                DBErrorLog.WriteToDB(null, null, DBErrorLog.ParseParameterValues(paramValues), className, methodName, ParseStackTrace(ex), extraMessage, ParseExceptionMessage(ex));
            }
            else
            {
                DBErrorLog.WriteToDB(user.pkId, user.CompanyId, DBErrorLog.ParseParameterValues(paramValues), className, methodName, ParseStackTrace(ex), extraMessage, ParseExceptionMessage(ex));
            }
        }
        
        public static void Log(WebUser user, string className, Exception ex, params object[] paramValues)
        {
            DBErrorLog.Log(user, className, "", "", ex, paramValues);
        }

        public static void Log(WebUser user, string className, Exception ex)
        {
            // An explicit null reaches ParseParameterValues as a null array, which gives "".
            DBErrorLog.Log(user, className, "", "", ex, null);
        }

        /// <summary>
        /// Outside a web request HttpContext.Current is null and nothing is stored; any error here
        /// is ignored.
        /// </summary>
        private static void AddToHttpContext(Exception ex)
        {
            try
            {
                HttpContext context = HttpContext.Current;

                if (context != null)
                    context.Items[Constants.LAST_EXCEPTION_NAME] = ex;
            }
            catch (Exception)
            {
            }
        }

        private static string ParseStackTrace(Exception ex)
        {
            string stackTrace = ex.StackTrace;
            string st = stackTrace;

            try
            {
                // A null trace returns "" at once, before any inner trace is appended.
                if (st == null)
                    return "";


                int start = (st.LastIndexOf("at "));
                if (start > -1 && start < st.Length)
                {
                    string subStrST = st.Substring(start);
                    if (subStrST.Length > 25)
                    {
                        int skip = (subStrST.LastIndexOf("in "));
                        if (skip < subStrST.Length)
                        {
                            string subStrMethod = string.Empty;
                            if (skip > -1)
                            {
                                subStrMethod = subStrST.Substring(0, skip);
                            }

                            string subStrPathAndFile = "";
                            if (subStrMethod.Length > 20)
                            {
                                // Takes everything from the last colon, normally ":line N"; the
                                // length checks around it require both parts to have a plausible
                                // size before the short form replaces the full trace.
                                subStrPathAndFile = subStrST.Substring(subStrST.LastIndexOf(":"));
                            }

                            if (subStrPathAndFile.Length > 5)
                            {
                                stackTrace = subStrMethod + " " + subStrPathAndFile;
                            }
                        }
                    }
                }
            }
            catch
            {
            }


            // The recursion walks the whole chain of inner exceptions and adds one "INNERSTACK:"
            // block per level.
            if (ex.InnerException != null)
            {
                stackTrace = stackTrace + Environment.NewLine + "INNERSTACK: " + Environment.NewLine + ParseStackTrace(ex.InnerException);
            }

            return stackTrace;
        }

        /// <summary>
        /// Only the first inner exception's message is added; deeper ones are left out.
        /// </summary>
        private static string ParseExceptionMessage(Exception ex)
        {
            try
            {
                String mess = ex.Message;
                if (ex.InnerException != null)
                {
                    mess = ex.Message + Environment.NewLine + " INNEREX: " + ex.InnerException.Message;
                }
                return mess;
            }
            catch
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends one entry to the pErrorLogWrite stored procedure, using the connection string that
        /// IxnerixEntitiesFactory resolves by configuration name. Any failure, including a missing
        /// configuration entry, is swallowed.
        /// </summary>
        private static void WriteToDB(string userID, string companyId, string parametersContainer, string className, string methodName, string stacktrace, string message, string exceptionMessage)
        {
            DBErrorLog.WriteToOutput("###ERR: \t" + className + "." + methodName + " : " + Environment.NewLine + exceptionMessage);

            SqlConnection conn = null;
            try
            {
                // The using disposes the connection, which closes it whether or not the procedure
                // succeeds.
                using (conn = new SqlConnection(IxnerixEntitiesFactory.GetConnectionStringSqlClient()))
                {
                    SqlCommand cmd = new SqlCommand("pErrorLogWrite", conn);
                    conn.Open();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@userId", System.Data.SqlDbType.VarChar, 36));
                    cmd.Parameters.Add(new SqlParameter("@companyId", System.Data.SqlDbType.VarChar, 36));
                    cmd.Parameters.Add(new SqlParameter("@className", System.Data.SqlDbType.VarChar, 100));
                    cmd.Parameters.Add(new SqlParameter("@methodName", System.Data.SqlDbType.VarChar, 100));
                    cmd.Parameters.Add(new SqlParameter("@parametersContainer", System.Data.SqlDbType.VarChar, 256));
                    cmd.Parameters.Add(new SqlParameter("@message", System.Data.SqlDbType.VarChar, 100));
                    cmd.Parameters.Add(new SqlParameter("@stacktrace", System.Data.SqlDbType.VarChar, 4000));
                    cmd.Parameters.Add(new SqlParameter("@exceptionMessage", System.Data.SqlDbType.VarChar, 4000));

                    cmd.Parameters["@userId"].Value = userID;
                    cmd.Parameters["@companyId"].Value = companyId;
                    cmd.Parameters["@className"].Value = className;
                    cmd.Parameters["@methodName"].Value = methodName;
                    cmd.Parameters["@parametersContainer"].Value = parametersContainer;
                    cmd.Parameters["@message"].Value = message;
                    cmd.Parameters["@stacktrace"].Value = stacktrace;
                    cmd.Parameters["@exceptionMessage"].Value = exceptionMessage;

                    cmd.ExecuteNonQuery();
                }
            }
            catch 
            {
            }
        }

        private static void WriteToOutput(string output)
        {
            try
            {
            }            
            catch
            {

            }
        }

        /// <summary>
        /// Returns all entries for the company, unordered; an empty list means none, and null means
        /// the query failed.
        /// </summary>
        public static List<tblErrorLog> GetAllLogEntriesByCompanyId(string companyId)
        {
            try
            {
                List<tblErrorLog> errorLogList = null;

                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    errorLogList = entities.tblErrorLog.Where(e => e.companyId == companyId).ToList();
                }

                return errorLogList;
            }
            catch (Exception)
            {                
                return null;
            }
        }

        /// <summary>
        /// Returns entries newest first by logDate; a count of 0 means no limit, and any other
        /// value is passed to Take. Returns null on failure.
        /// </summary>
        public static List<tblErrorLog> GetAllLogEntries(int count)
        {
            try
            {
                List<tblErrorLog> errorLogList = null;
                using (IxnerixEntities entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (count == 0)
                    {
                        errorLogList = entities.tblErrorLog.OrderByDescending(e => e.logDate).ToList();
                    }
                    else
                    {
                        errorLogList = entities.tblErrorLog.OrderByDescending(e => e.logDate).Take(count).ToList();
                    }
                }

                return errorLogList;
            }
            catch
            {
                return null;
            }
        }


    }
}
