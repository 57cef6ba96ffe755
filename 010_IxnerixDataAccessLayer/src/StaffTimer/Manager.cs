/*
 * Data access for staff time records: each call opens its own entity context, runs one query,
 * stored procedure or save, and disposes the context before returning, so nothing is kept between
 * calls except the singleton instance. Reads eager-load the related rows callers need, because
 * lazy loading is impossible once the context is gone. Failures never reach the caller; they are
 * logged through DBErrorLog with the current web user and the call's arguments. Lookups then
 * return null and writes return false or -1. Create builds a fresh entity from a caller-supplied
 * item, while Update attaches a stub and copies the item's values onto it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Data;
using System.Data.Objects;

namespace Ixnerix.DataAccessLayer.StaffTimer
{
    public class Manager
    {
        /// <summary>
        /// Built once when the type initializes; with the private constructor, Instance is the only
        /// way to reach the methods.
        /// </summary>
        private static readonly Manager _instance = new Manager();
        
        private Manager() { }

        public static Manager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns every login/logout reason row, null on failure, or an empty list when the table
        /// has none.
        /// </summary>
        public List<tblStaffTimeLoginOutReason> LoginLogoutReasons()
        {
            List<tblStaffTimeLoginOutReason> ret = null;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the query while the context is still open; the identity Select
                    // adds nothing to the query.
                    ret = conn.tblStaffTimeLoginOutReason.Select(st => st).ToList();
                }
            }
            catch (Exception ex)
            {
                ret = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "LoginLogoutReasons", ex);
            }
            return ret;
        }

        /// <summary>
        /// Finds the user's open record, meaning DateIn is set and DateOut is still null. If
        /// several are open, the one with the earliest DateIn wins. Null means either no open
        /// record or a failed query.
        /// </summary>
        public tblStaffTime IsUserLoggedIn(string userId)
        {
            tblStaffTime ret = null;
            try
            {
                // The ambient transaction at ReadUncommitted lets the read see uncommitted rows
                // and not wait on writers' locks; the same pattern is used by the other lookups
                // here.
                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required,
                    new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The Include paths load the event, schema and station with the record so
                        // callers can use them after the context is disposed.
                        ret = conn.tblStaffTime.Include("tblEvent").Include("tblSchema.tblStation").Where(st => 
                            st.tblUsers.pkId == userId && 
                            st.DateOut == null && 
                            st.DateIn != null)
                            .OrderBy(st => st.DateIn).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "IsUserLoggedIn", ex, userId);
            }
            return ret;
        }

        /// <summary>
        /// Loads one record by key with its user, station and event type, or null when the key is
        /// absent or the query fails.
        /// </summary>
        public tblStaffTime GetFromId(string pkId)
        {
            tblStaffTime ret = null;
            try
            {
                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required,
                    new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        ret = conn.tblStaffTime.Include("tblUsers").Include("tblSchema.tblStation")
                            .Include("tblEvent.tblEventType")
                        .Where(st => st.pkId == pkId).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetFromId", ex, pkId);
            }
            return ret;
        }

        /// <summary>
        /// Returns the first record linked to the given event, with station and event loaded; order
        /// is unspecified if several match.
        /// </summary>
        public tblStaffTime GetFromEventId(string eid)
        {
            tblStaffTime ret = null;
            try
            {
                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required,
                    new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        ret = conn.tblStaffTime.Include("tblEvent").Include("tblSchema.tblStation")
                        .Where(st => st.tblEvent.pkId == eid).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetFromEventId", ex, eid);
            }
            return ret;
        }

        public List<tblStaffTime> GetListFromCompanyIdByDate(string companyId, DateTime startDate, DateTime endDate)
        {
            List<tblStaffTime> ret = null;
            try
            {
                // Extends the upper bound by a day, so an endDate at midnight also covers records
                // starting later that same day.
                endDate = endDate.AddDays(1);
                using (TransactionScope tx = new TransactionScope(TransactionScopeOption.Required,
                    new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        // The bounds are tested separately: a record passes when DateIn or
                        // DateInDesired is at or after startDate, and DateIn or DateInDesired is
                        // at or before the extended endDate. Only records whose schema is active
                        // are returned.
                        ret = conn.tblStaffTime.Include("tblUsers").Include("tblEvent").Include("tblSchema.tblStation")
                        .Where(st => st.tblCompany.pkId == companyId && (startDate <= st.DateIn || startDate <= st.DateInDesired) && (endDate >= st.DateIn || endDate >= st.DateInDesired) && st.tblSchema.active == true)
                        .ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                ret = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetListFromCompanyIdByDate", ex, companyId, startDate, endDate);
            }
            return ret;
        }

        /// <summary>
        /// Unlike the company query, this one filters on DateInDesired alone, over the half-open
        /// range from startDate up to the day after endDate. Passing the same midnight for both
        /// covers exactly that one day.
        /// </summary>
        public List<tblStaffTime> GetListFromUserIdByDate(string userId, DateTime startDate, DateTime endDate)
        {
            List<tblStaffTime> ret = null;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    endDate = endDate.AddDays(1); 
                    ret = conn.tblStaffTime.Include("tblSchema.tblStation").Where(st => st.tblUsers.pkId == userId && st.DateInDesired >= startDate && st.DateInDesired < endDate)
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                ret = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetListFromUserIdByDate", ex, userId, startDate, endDate);
            }
            return ret;
        }

        /// <summary>
        /// Convenience overload for callers that don't need the generated key.
        /// </summary>
        public bool Create(tblStaffTime item)
        {
            string dummyPkId = "";
            return Create(item, out dummyPkId);
        }

        /// <summary>
        /// Inserts a new record copied field by field from item, giving it a new GUID key and the
        /// current local time as CreateDate. The related rows are linked by key only. Returns false
        /// on failure.
        /// </summary>
        public bool Create(tblStaffTime item, out string pkId)
        {
            bool ret = true;
            pkId = "";
            // Rejects the item unless it carries a schema or an event with a non-empty key; either
            // one is enough.
            if (item.tblSchema == null || string.IsNullOrEmpty(item.tblSchema.pkId))
            {
                if (item.tblEvent == null || string.IsNullOrEmpty(item.tblEvent.pkId))
                    return false;
            }
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // pkId is set before saving, so the out value holds the generated key even
                    // when the save fails and the method returns false.
                    pkId = Guid.NewGuid().ToString();
                    tblStaffTime sth = new tblStaffTime { pkId = pkId };
                    sth.CreateDate = DateTime.Now;
                    sth.Coment = item.Coment;
                    sth.DateIn = item.DateIn;
                    sth.DateOut = item.DateOut;
                    sth.isComent = item.isComent;
                    sth.Name = item.Name;
                    sth.DateInDesired = item.DateInDesired;
                    sth.DateOutDesired = item.DateOutDesired;
                    sth.PersonalNumbers = item.PersonalNumbers;
                    sth.ComentIn = item.ComentIn;
                    sth.ComentOut = item.ComentOut;
                    sth.breakInMinutes = item.breakInMinutes;
                    if (item.tblSchema != null)
                    {
                        // Setting the reference's EntityKey writes the foreign key without loading
                        // or inserting the referenced row.
                        sth.tblSchemaReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblSchema", "pkId", item.tblSchema.pkId);
                    }
                    // Company and user are always linked, taken from FkComapnyId and FkUserId
                    // rather than from navigation objects.
                    sth.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", item.FkComapnyId);
                    sth.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", item.FkUserId);
                    if (item.tblStaffTimeLoginOutReason != null)
                    {
                        sth.tblStaffTimeLoginOutReasonReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblStaffTimeLoginOutReason", "pkId", item.tblStaffTimeLoginOutReason.pkId);
                    }
                    if (item.tblEvent != null)
                    {
                        sth.tblEventReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEvent", "pkId", item.tblEvent.pkId);
                    }
                    // The new entity is added under the new key; SaveChanges issues the insert and
                    // throws on constraint failures, which the catch turns into false.
                    conn.AddTotblStaffTime(sth);
                    conn.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ret = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "Create", ex, item, pkId);
            }
            return ret;
        }

        /// <summary>
        /// Writes item's current scalar values over the stored row with the same pkId without
        /// reading it first. Returns false on any failure.
        /// </summary>
        public bool Update(tblStaffTime item)
        {
            bool ret = true;
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A detached item may lack an EntityKey; one is built from pkId because the
                    // Attach and ApplyCurrentValues below need it.
                    if (item.EntityKey == null)
                    {
                        item.EntityKey = new EntityKey("IxnerixEntities.tblStaffTime", "pkId", item.pkId);
                    }
                    if (item.tblCompany != null && item.tblCompany.EntityKey == null)
                    {
                        item.tblCompany.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", item.FkComapnyId);
                    }
                    if (item.tblUsers != null && item.tblUsers.EntityKey == null)
                    {
                        item.tblUsers.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", item.FkUserId);
                    }
                    if (item.tblSchema != null && item.tblSchema.EntityKey == null)
                    {
                        item.tblSchema.EntityKey = new EntityKey("IxnerixEntities.tblSchema", "pkId", item.tblSchema.pkId);
                    }
                    // A stub holding only the key is attached as unchanged, standing in for the
                    // stored row.
                    conn.Attach(new tblStaffTime { pkId = item.pkId, EntityKey = item.EntityKey });
                    // ApplyCurrentValues copies item's scalar properties onto the stub and marks
                    // those that differ as modified, so SaveChanges updates only those columns.
                    conn.ApplyCurrentValues(item.EntityKey.EntitySetName, item);
                    conn.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ret = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateStaffTimerItem", ex, item);
            }
            return ret;
        }

        /// <summary>
        /// Calls a stored procedure and reports success only when its first result row has
        /// returnValue 0. A null first row throws inside the try, so no rows, a non-zero value or
        /// an exception all give false.
        /// </summary>
        public bool DeleteEventFKFromStaffTimer(string eventPkId)
        {
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (conn.pDeleteEventFKFromStaffTimer(eventPkId).FirstOrDefault().returnValue == 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteEventFKFromStaffTimer", ex, eventPkId);
            }
            return false;
        }

        /// <summary>
        /// Same success rule as above: true only for a returnValue of 0 from the procedure.
        /// </summary>
        public bool UpdateSchemaFK(string schemaId, string staffTimerItemId)
        {
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (conn.pUpdateStaffTimeSchemaFK(schemaId, staffTimerItemId).FirstOrDefault().returnValue == 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventFK", ex, schemaId, staffTimerItemId);
            }
            return false;
        }

        /// <summary>
        /// Same success rule: true only for a returnValue of 0 from the procedure.
        /// </summary>
        public bool UpdateEventFK(string eventPkId, string pkId)
        {
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (conn.pUpdateStaffTimeEventFK(eventPkId, pkId).FirstOrDefault().returnValue == 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateEventFK", ex, eventPkId, pkId);
            }
            return false;
        }

        /// <summary>
        /// Deletes the record with the given key. First throws when no row matches, so an unknown
        /// key is logged and returns false.
        /// </summary>
        public bool Delete(string pkId)
        {
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblStaffTime sttimer = conn.tblStaffTime.First(s => s.pkId == pkId);
                    conn.Attach(sttimer);
                    conn.DeleteObject(sttimer);
                    conn.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "Delete", ex, pkId);
            }
            return false;
        }

        /// <summary>
        /// Returns the stored procedure's integer result for the record and user. A null or missing
        /// value makes .Value throw, and that case, like any other failure, returns -1.
        /// </summary>
        public int AddBreakOnStaffTimer(tblStaffTime staffTime, string userId)
        {
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    int? returnValue = conn.pAddBreakOnStaffTimer(staffTime.pkId, userId).FirstOrDefault();
                    return returnValue.Value;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddBreakOnStaffTimer", ex, staffTime, userId);
            }
            return -1;
        }

        /// <summary>
        /// Returns the stored procedure's integer for the given staff time key, or -1 on failure or
        /// when no value comes back.
        /// </summary>
        public int IsOnStaffTimerBreak(string staffTime)
        {
            try
            {
                using (IxnerixEntities conn = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    int? returnValue = conn.pIsOnStaffTimerBreak(staffTime).FirstOrDefault();
                    return returnValue.Value;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "IsOnStaffTimerBreak", ex, staffTime);
            }
            return -1;
        }

    }
}
