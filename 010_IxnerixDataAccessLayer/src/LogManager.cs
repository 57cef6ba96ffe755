/*
 * Writes audit log rows for a company and reads paged lists of log rows, sent SMS rows and
 * received SMS rows. Every write goes through the six-argument AddLog; the other AddLog,
 * AddLogChange, AddLogDelete and AddLogInsert overloads only fill in empty event fields and the
 * log type key 1, 2 or 3. Each method catches exceptions and logs them through DBErrorLog, and the
 * readers return null on failure.
 */
using System;
using System.Transactions;
using System.Collections.Generic;
using System.Linq;

using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Has no fields, so every call stands alone.
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// Inserts one tblLog row inside a transaction scope with ReadUncommitted isolation;
        /// Complete is called only after SaveChanges succeeds, so on an exception the scope is
        /// disposed uncompleted and the transaction is rolled back.
        /// </summary>
        public void AddLog(string subject, string body, int LogTypeId, string companyId, string eventId, string eventExtendendInfo)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new System.Transactions.TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // createdBy falls back to an empty string when the current-user lookup
                        // throws, so a failed lookup does not stop the row from being written.
                        string userId = "";
                        try
                        {
                            userId = Util.RetriveCurrentWebUser().pkId;
                        }
                        catch
                        { }

                        tblLog temp = new tblLog()
                        {
                            Body = body,
                            Subject = subject,
                            CreateDate = DateTime.Now,
                            fkEventId = eventId,
                            eventExtendedInfo = eventExtendendInfo,
                            createdBy = userId
                        };

                        // Company and log type are set by key only, so neither row is loaded;
                        // LogTypeId is the int key, for example 3 when called through
                        // AddLogInsert.
                        temp.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                        temp.tblLogTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblLogType", "pkId", LogTypeId);

                        ent.AddTotblLog(temp);
                        ent.SaveChanges();
                    }

                    scope.Complete();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "AddLog", e, subject, body, LogTypeId, companyId);
            }
        }



        /// <summary>
        /// For entries not tied to an event: eventId and the extended info are stored as empty
        /// strings.
        /// </summary>
        public void AddLog(string subject, string body, int LogTypeId, string companyId)
        {
            AddLog(subject, body, LogTypeId, companyId, "", "");
        }


        /// <summary>
        /// The Change, Delete and Insert helpers differ only in the log type key they pass: 1, 2
        /// and 3.
        /// </summary>
        public void AddLogChange(string subject, string body, string companyId, string eventId, string eventExtendendInfo)
        {
            AddLog(subject, body, 1, companyId, eventId, eventExtendendInfo);
        }

        public void AddLogDelete(string subject, string body, string companyId, string eventId, string eventExtendendInfo)
        {
            AddLog(subject, body, 2, companyId, eventId, eventExtendendInfo);
        }

        public void AddLogInsert(string subject, string body, string companyId, string eventId, string eventExtendendInfo)
        {
            AddLog(subject, body, 3, companyId, eventId, eventExtendendInfo);
        }

        /// <summary>
        /// These three-argument forms pass an empty event id and empty extended info to the
        /// five-argument forms above.
        /// </summary>
        public void AddLogChange(string subject, string body, string companyId)
        {
            AddLogChange(subject, body, companyId, "", "");
        }

        public void AddLogDelete(string subject, string body, string companyId)
        {
            AddLogDelete(subject, body, companyId, "", "");
        }

        public void AddLogInsert(string subject, string body, string companyId)
        {
            AddLogInsert(subject, body, companyId, "", "");
        }

        /// <summary>
        /// Returns one page of the company's log, highest pkId first: startIndex 20 with count 10
        /// skips 20 rows and returns the next 10, or fewer at the end. tblLogType is loaded eagerly
        /// because the context is disposed before the list is used. Null means the query failed, an
        /// empty list means no rows.
        /// </summary>
        public List<tblLog> GetLog(int count, int startIndex, string companyId)
        {
            List<tblLog> result = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = (from r in ent.tblLog.Include("tblLogType") where r.tblCompany.pkId == companyId orderby r.pkId descending select r).Skip(startIndex).Take(count).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetLog", e, count, startIndex, companyId);
            }

            return result;
        }
        /// <summary>
        /// Same paging as GetLog, over sent SMS rows filtered directly on the fkCompanyId column,
        /// with no related rows loaded.
        /// </summary>
        public List<tblSmsSentItems> GetSMSLogOutgoing(int count, int startIndex, string companyId)
        {
            List<tblSmsSentItems> result = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = (from r in ent.tblSmsSentItems where r.fkCompanyId == companyId orderby r.pkId descending select r).Skip(startIndex).Take(count).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetSMSLogOutgoing", e, count, startIndex, companyId);
            }

            return result;
        }
        /// <summary>
        /// Same as GetSMSLogOutgoing, for received SMS rows.
        /// </summary>
        public List<tblSmsReceivedItems> GetSMSLogIncoming(int count, int startIndex, string companyId)
        {
            List<tblSmsReceivedItems> result = null;

            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    result = (from r in ent.tblSmsReceivedItems where r.fkCompanyId == companyId orderby r.pkId descending select r).Skip(startIndex).Take(count).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "GetSMSLogIncoming", e, count, startIndex, companyId);
            }

            return result;
        }

    }
}
