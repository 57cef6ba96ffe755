/*
 * Reads and writes time-report data through an Entity Framework ObjectContext: customers,
 * projects, project activities, per-company report configuration, and time report events that
 * users enter by day or week and that are later attested. Callers reach the methods through the
 * single shared Instance, and the class holds no other state. Every data method creates its own
 * context from IxnerixEntitiesFactory and disposes it before returning. The event write paths
 * decode a prefixed selection string (A_, P_, C_, F_) into activity, project, customer or absence
 * keys, calling GetProjectIdByProjectActivityId and GetCustomerIdByProjectId to fill in the parent
 * keys. Every data method catches all exceptions and passes them to DBErrorLog.Log with the
 * current web user; it then returns a fallback such as null, an empty string, zero, an empty list
 * or a message string instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;
using System.Data.Objects;
using System.Data.EntityClient;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using MELVALIN;
using System.Transactions;

namespace Ixnerix.DataAccessLayer.TimeReport
{
    /// <summary>
    /// Exposed only as a singleton because the constructor is private; with no fields besides
    /// _instance, concurrent callers share nothing in memory and interact only through the
    /// database.
    /// </summary>
    public class TimeReportDB
    {
        /// <summary>
        /// Created eagerly when the type is initialized, so Instance never returns null.
        /// </summary>
        private static TimeReportDB _instance = new TimeReportDB();

        /// <summary>
        /// Private so code outside the class cannot create further instances and must go through
        /// Instance.
        /// </summary>
        private TimeReportDB()
        {

        }

        public static TimeReportDB Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns the pkId of a customer marked isInternal for the given company, or an empty
        /// string when the company has none or the query fails. With several internal customers the
        /// first row the database returns is used, since the query has no ordering.
        /// </summary>
        public string GetInternalCustomerId(string companyId)
        {
            List<tblCustomer> retList = null;
            string retVal = "";
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblCustomer.Where(c => c.tblCompany.pkId == companyId && c.isInternal == true).ToList();
                }
                // The list is read after the context is disposed; ToList has already materialized
                // it, so no further database access happens here.
                if (retList.Count != 0)
                {
                    retVal = retList.FirstOrDefault().pkId;
                }
            }
            catch (Exception ex)
            {

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetInternalCustomerId", ex, companyId);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the company's report configuration rows, first creating one default row when
        /// none exists. Returns null without touching the database when there is no current web
        /// user, and null when any step throws.
        /// </summary>
        public List<tblTimeReportCompanyConfig> GetConfigFromCompany(string cid)
        {
            List<tblTimeReportCompanyConfig> retList = null;
            if (Util.RetriveCurrentWebUser() == null)
                return retList;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblTimeReportCompanyConfig.Where(c => c.tblCompany.pkId == cid).ToList();

                    // ToList never returns null, so in practice only the empty case leads into
                    // creating a default configuration with reportType 1 and a new GUID key.
                    if (retList == null || retList.Count == 0)
                    {
                        tblTimeReportCompanyConfig config = new tblTimeReportCompanyConfig();
                        string tmpId = Guid.NewGuid().ToString();
                        config.pkId = tmpId;
                        config.reportType = 1;

                        // The company link is set through an EntityKey rather than a loaded
                        // tblCompany, so the insert needs no extra query; the key value comes from
                        // the current web user's CompanyId, not from cid.
                        if (config.tblCompanyReference.EntityKey == null)
                        {
                            config.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                        }

                        context.AddTotblTimeReportCompanyConfig(config);
                        context.SaveChanges();
                        // Queried again after SaveChanges so the caller gets the row as stored,
                        // filtered by cid like the first query.
                        retList = context.tblTimeReportCompanyConfig.Where(c => c.tblCompany.pkId == cid).ToList();
                    }
                    return retList;
                }
            }
            catch (Exception ex)
            {
                retList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetConfigFromCompany", ex, cid);
            }
            return retList;
        }

        /// <summary>
        /// Loads the company's customers with their projects and each project's activities eagerly,
        /// so callers can walk that graph after the context is gone. Returns null on failure.
        /// </summary>
        public List<tblCustomer> GetCustomerByCompanyId(string companyId)
        {
            List<tblCustomer> retList = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblCustomer
                                                .Include("tblProject").Include("tblProject.tblProjectActivity")
                                                .Where(c => c.tblCompany.pkId == companyId).ToList();
                }
            }
            catch (Exception ex)
            {
                retList = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCustomerByCompanyId", ex, companyId);
            }
            return retList;
        }

        /// <summary>
        /// Returns one contact of the customer, or null when there is none or the lookup fails;
        /// with several contacts, which one comes back is not fixed because the query has no
        /// ordering.
        /// </summary>
        public tblCustomerContact GetCustomerContactByCustomerId(string customerId)
        {
            tblCustomerContact returnValue = null;
            try
            {

                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    returnValue = (tblCustomerContact)context.tblCustomerContact.Where(cu => cu.tblCustomer.pkId == customerId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCustomerContactByCustomerId", ex, customerId);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the customer with its contacts preloaded, or null when the id matches nothing or
        /// the query throws.
        /// </summary>
        public tblCustomer GetCustomersById(string customerId)
        {
            tblCustomer returnValue = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    returnValue = (tblCustomer)context.tblCustomer.Include("tblCustomerContact").Where(cu => cu.pkId == customerId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCustomersById", ex, customerId);
            }
            return returnValue;
        }

        /// <summary>
        /// Runs the same eager-loaded query as GetCustomerByCompanyId and likewise returns null
        /// when an exception is caught.
        /// </summary>
        public List<tblCustomer> ListAllCustomersByCompanyId(string companyId)
        {
            List<tblCustomer> retList = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblCustomer
                                               .Include("tblProject").Include("tblProject.tblProjectActivity")
                                               .Where(cu => cu.tblCompany.pkId == companyId).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllCustomersByCompanyId", ex, companyId);
            }
            return retList;
        }

        /// <summary>
        /// Loads every project whose customer belongs to the company, with the customer and
        /// activities included; the company filter goes through tblCustomer because that is how a
        /// project reaches its company.
        /// </summary>
        public List<tblProject> GetProjectByCompanyId(string companyId)
        {
            List<tblProject> retList = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblProject
                                                .Include("tblCustomer").Include("tblProjectActivity")
                                                .Where(cu => cu.tblCustomer.tblCompany.pkId == companyId).ToList();

                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetProjectByCompanyId", ex, companyId);
            }
            return retList;
        }

        /// <summary>
        /// Filters activities by walking from activity to project to customer to company; no
        /// navigation properties are eagerly loaded, so only the activity rows themselves are
        /// populated. Returns null on failure.
        /// </summary>
        public List<tblProjectActivity> GetProjectActivityByCompanyId(string companyId)
        {
            List<tblProjectActivity> retList = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblProjectActivity.Where(cu => cu.tblProject.tblCustomer.tblCompany.pkId == companyId).ToList();

                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetProjectActivityByCompanyId", ex, companyId);
            }
            return retList;
        }

        /// <summary>
        /// Sums totalHours over the user's events whose date lies in the inclusive range from
        /// getFromTime to getToTime, returning 0 on failure.
        /// </summary>
        public int GetUserWorkHoursByTime(DateTime getFromTime, DateTime getToTime, string currentUser)
        {
            int? totalTime = 0;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList pulls the rows first and the sum runs in memory; Enumerable.Sum over
                    // int? skips null hours and yields 0 for no rows, so totalTime.Value does not
                    // throw. Example: hours 8, null and 4 sum to 12.
                    totalTime = context.tblTimeReportEvent.Where(e => e.date >= getFromTime && e.date <= getToTime && e.tblUsers.pkId == currentUser)
                                                                .ToList()
                                                                .Sum(e => e.totalHours);

                    return totalTime.Value;
                }
            }
            catch (Exception ex)
            {
                totalTime = 0;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetUserWorkHoursByMonth", ex, currentUser);
            }
            return totalTime.Value;
        }

        /// <summary>
        /// Works like GetUserWorkHoursByTime but counts only events with isAttested set and sums
        /// attestTotalHours instead of totalHours, so unattested reports contribute nothing even
        /// when they have hours.
        /// </summary>
        public int GetUserAttestedWorkHoursByTime(DateTime getFromTime, DateTime getToTime, string currentUser)
        {
            int? totalTime = 0;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    totalTime = context.tblTimeReportEvent.Where(e => e.date >= getFromTime && e.date <= getToTime && e.tblUsers.pkId == currentUser && e.isAttested == true)
                                                                .ToList()
                                                                .Sum(e => e.attestTotalHours);

                    return totalTime.Value;
                }
            }
            catch (Exception ex)
            {
                totalTime = 0;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetUserAttestedWorkHoursByMonth", ex, currentUser);
            }
            return totalTime.Value;
        }

        /// <summary>
        /// Returns all events of the company in the inclusive date range, with user, customer,
        /// project, activity and absence loaded, ordered by the user's last name. On failure the
        /// initial empty list is returned rather than null.
        /// </summary>
        public List<tblTimeReportEvent> GetTimeReportUserListByCompany(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            var allTimeReportEvents = new List<tblTimeReportEvent>();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    allTimeReportEvents = context.tblTimeReportEvent.Include("tblUsers").Include("tblCustomer").Include("tblProject").Include("tblProjectActivity").Include("tblAbsence")
                                                                                                    .Where(e => e.date >= getFromTime && e.date <= getToTime && e.tblCompany.pkId == currentCompany)
                                                                                                    .OrderBy(u => u.tblUsers.LastName)
                                                                                                    .ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetTimeReportUserListByCompany", ex, getFromTime, getToTime, currentCompany);
            }
            return allTimeReportEvents;
        }

        /// <summary>
        /// Same query and includes as GetTimeReportUserListByCompany; the only difference is that
        /// rows are ordered by event date.
        /// </summary>
        public List<tblTimeReportEvent> GetTimeReportListByCompany(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            var allTimeReportEvents = new List<tblTimeReportEvent>();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    allTimeReportEvents = context.tblTimeReportEvent.Include("tblUsers").Include("tblCustomer").Include("tblProject").Include("tblProjectActivity").Include("tblAbsence")
                                                                                                    .Where(e => e.date >= getFromTime && e.date <= getToTime && e.tblCompany.pkId == currentCompany)
                                                                                                    .OrderBy(e => e.date)
                                                                                                    .ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetTimeReportListByCompany", ex, getFromTime, getToTime, currentCompany);
            }
            return allTimeReportEvents;
        }

        /// <summary>
        /// Deletes the events whose ids are in obj and that belong to currentCompany, returning
        /// "success", or null on failure. Ids not found for the company are skipped without error.
        /// </summary>
        public string DelWeekRow(object[] obj, string currentCompany)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Exactly seven entries are read, one per weekday, so obj must hold at least
                    // seven elements; a shorter array or a null element throws, is logged, and
                    // null is returned.
                    for (int i = 0; i < 7; i++)
                    {
                        string currentPkId = obj[i].ToString();
                        tblTimeReportEvent Event = context.tblTimeReportEvent.Where(e => e.pkId == currentPkId && e.tblCompany.pkId == currentCompany).FirstOrDefault();
                        if (Event != null)
                        {
                            context.DeleteObject(Event);
                            // Saving after each delete means deletions made before a later failure
                            // stay committed, while the method still returns null.
                            context.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DelWeekRow", ex, obj);
                return null;
            }
            return "success";
        }

        /// <summary>
        /// Marks an event as attested with the given attest times and hours, inserting a new
        /// attested event when eventId matches no event of the current user's company. Returns a
        /// filled AttestReturnValues, or null when there is no current web user or an exception is
        /// caught.
        /// </summary>
        public AttestReturnValues AttestEvent(string CPA, string eventId, string userId, DateTime? attestStartTime, DateTime? attestEndTime, DateTime eventDate, int attestTotalHours)
        {
            AttestReturnValues returnValues = new AttestReturnValues();
            // Checked first because the current web user's CompanyId is read below for both the
            // lookup and the insert.
            if (Util.RetriveCurrentWebUser() == null)
                return null;

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    string companyId = Util.RetriveCurrentWebUser().CompanyId;
                    tblTimeReportEvent existing = new tblTimeReportEvent();
                    // The query result replaces the instance created just above, so existing is
                    // null whenever the id is unknown or belongs to another company, and that
                    // selects the insert branch.
                    existing = context.tblTimeReportEvent.Where(c => c.pkId == eventId && c.tblCompany.pkId == companyId).FirstOrDefault();

                    //Update if event already exist
                    if (existing != null)
                    {
                        // Only attest fields change here; the reported start, end and totalHours
                        // stay as the user entered them.
                        existing.attestStartTime = attestStartTime;
                        existing.attestEndTime = attestEndTime;
                        existing.attestTotalHours = attestTotalHours;
                        existing.isAttested = true;

                        // The date and the times are formatted with the current culture's default
                        // DateTime format.
                        returnValues.attDate = eventDate.ToString();
                        if (attestStartTime != null)
                        {
                            returnValues.attStartTime = attestStartTime.Value.ToString();
                        }
                        if (attestEndTime != null)
                        {
                            returnValues.attEndTime = attestEndTime.ToString();
                        }
                        returnValues.attTotalHours = attestTotalHours;
                        returnValues.eventID = eventId;
                        returnValues.MsgResult = "Attesterad";
                    }
                    //Insert if event does not exist
                    else
                    {
                        string CPAType = "";
                        // Only a non-empty CPA is split. An empty or null CPA leaves CPAType
                        // empty, the switch falls to default, and the new event gets no customer,
                        // project, activity or absence. A non-empty CPA shorter than two
                        // characters throws in Substring, and the method returns null.
                        if (CPA != "" && CPA != null)
                        {
                            CPAType = CPA.Substring(0, 2);
                        }
                        string projectId = null;
                        string customerId = null;
                        string projectActivityId = null;
                        int absenceIdInt = 0;
                        int? absId = null;
                        // Decodes the prefix: A_ gives an activity id and looks up its project and
                        // customer, P_ gives a project id and looks up its customer, C_ gives a
                        // customer id directly, and F_ gives a numeric absence id. Example:
                        // "P_123" yields projectId "123" and the customerId from
                        // GetCustomerIdByProjectId("123"). Replace strips every occurrence of the
                        // prefix, so ids must not contain it.
                        switch (CPAType)
                        {
                            case "A_":
                                projectActivityId = CPA.Replace("A_", "");
                                projectId = GetProjectIdByProjectActivityId(projectActivityId);
                                customerId = GetCustomerIdByProjectId(projectId);
                                break;
                            case "P_":
                                projectId = CPA.Replace("P_", "");
                                customerId = GetCustomerIdByProjectId(projectId);
                                break;
                            case "C_":
                                customerId = CPA.Replace("C_", "");
                                break;
                            case "F_":
                                // A non-numeric or zero absence id leaves absId null, so both F_0
                                // and F_x store no absence.
                                int.TryParse(CPA.Replace("F_", ""), out absenceIdInt);
                                if (absenceIdInt != 0) absId = absenceIdInt;
                                break;
                            default:
                                break;
                        }

                        // The new GUID becomes the event key and is returned as eventID, so the
                        // caller can reference the created row.
                        string tmpId = Guid.NewGuid().ToString();
                        existing = new tblTimeReportEvent();
                        existing.pkId = tmpId;
                        existing.date = eventDate;
                        existing.FkCompanyId = Util.RetriveCurrentWebUser().CompanyId;
                        existing.FkCustomerId = customerId;
                        existing.FkProjectId = projectId;
                        existing.FkProjectActivityId = projectActivityId;
                        existing.FkAbsenceId = absId;
                        existing.attestStartTime = attestStartTime;
                        existing.attestEndTime = attestEndTime;
                        existing.FkUserId = userId;
                        existing.attestTotalHours = attestTotalHours;
                        existing.isAttested = true;

                        // Added to the context here but only written by the SaveChanges below,
                        // which also persists the update branch.
                        context.AddTotblTimeReportEvent(existing);

                        returnValues.attDate = eventDate.ToString();
                        if (attestStartTime != null)
                        {
                            returnValues.attStartTime = attestStartTime.Value.ToString();
                        }
                        if (attestEndTime != null)
                        {
                            returnValues.attEndTime = attestEndTime.Value.ToString();
                        }
                        returnValues.attTotalHours = attestTotalHours;
                        returnValues.eventID = tmpId;
                        returnValues.MsgResult = "Skapade ny tidrapport för datumet " + eventDate.ToString("yyyy-MM-dd");
                    }
                    // A single save serves both branches; if it throws, the catch logs and returns
                    // null even though returnValues was already filled.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AttestEvent", ex
                                , eventId, userId, attestStartTime, attestEndTime, eventDate, attestTotalHours);
                return null;
            }
            return returnValues;
        }

        /// <summary>
        /// Deletes an unattested event of the company identified by newEvt.pkId and returns "ok".
        /// An attested event is kept and a refusal message returned, an unknown id returns a
        /// not-found message, and an exception returns another fixed message. currentUser is only
        /// passed to the log.
        /// </summary>
        public string DeleteTimeReportEvent(WeekReportDay newEvt, string currentUser, string currentCompany)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblTimeReportEvent existing = context.tblTimeReportEvent.Where(e => e.pkId == newEvt.pkId && e.tblCompany.pkId == currentCompany).FirstOrDefault();
                    if (existing != null)
                    {
                        // Attested events are protected from deletion here; this check and the
                        // ones in AddTimeReportEvent and AddTimeReportEventList keep attested rows
                        // from being changed through these edit paths.
                        if (!existing.isAttested)
                        {
                            context.DeleteObject(existing);
                            context.SaveChanges();
                        }
                        else
                        {
                            return "Rapporteringen är attesterad och kan inte tas bort.";
                        }
                    }
                    else
                    {
                        return "Kunde inte ta bort rapporteringen.";
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteTimeReportEvent", ex, newEvt, currentUser, currentCompany);
                return "Någonting gick fel och rapporten kunde inte tas bort. Prova ladda om sidan.";
            }
            return "ok";
        }

        /// <summary>
        /// Creates or updates one event from a WeekReportDay and returns "ok", a message when the
        /// stored event is attested, or null on failure. itemId receives the existing or newly
        /// generated key, or an empty string when an exception is caught.
        /// </summary>
        public string AddTimeReportEvent(WeekReportDay newEvt, string currentUser, string currentCompany, out string itemId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblTimeReportEvent currEvent = new tblTimeReportEvent();
                    // An empty pkId marks a new event; any other value, null included, is looked
                    // up within the company.
                    if (newEvt.pkId != "")
                    {
                        // First throws when no event of the company has this id, which ends in the
                        // catch with itemId set to an empty string and a null result.
                        currEvent = context.tblTimeReportEvent.Where(c => c.pkId == newEvt.pkId && c.tblCompany.pkId == currentCompany).First();
                        itemId = newEvt.pkId;
                    }
                    else
                    {
                        currEvent.pkId = Guid.NewGuid().ToString();
                        itemId = currEvent.pkId;
                    }

                    // A new event passes this test only if a freshly constructed
                    // tblTimeReportEvent has isAttested false; for an attested stored event the
                    // method returns before any save, so nothing changes.
                    if (currEvent != null && !currEvent.isAttested)
                    {
                        string receivedCPA = newEvt.CPA;
                        // No length check precedes Substring, so a null CPA or one shorter than
                        // two characters throws, and the method returns null.
                        string CPAType = receivedCPA.Substring(0, 2);
                        string projectId = null;
                        string customerId = null;
                        string projectActivityId = null;
                        int? absenceId = null;
                        // Same prefix decoding as in AttestEvent: A_ is an activity with its
                        // project and customer looked up, P_ is a project with its customer looked
                        // up, C_ is a customer, and F_ is a numeric absence id where 0 or a
                        // non-number means none.
                        switch (CPAType)
                        {
                            case "A_":
                                projectActivityId = receivedCPA.Replace("A_", "");
                                projectId = GetProjectIdByProjectActivityId(projectActivityId);
                                customerId = GetCustomerIdByProjectId(projectId);
                                break;
                            case "P_":
                                projectId = receivedCPA.Replace("P_", "");
                                customerId = GetCustomerIdByProjectId(projectId);
                                break;
                            case "C_":
                                customerId = receivedCPA.Replace("C_", "");
                                break;
                            case "F_":
                                string tmpAbsenceId = receivedCPA.Replace("F_", "");
                                int absenceIdInt = 0;
                                int.TryParse(tmpAbsenceId, out absenceIdInt);
                                if (absenceIdInt != 0)
                                {
                                    absenceId = absenceIdInt;
                                }
                                break;
                            default:
                                break;

                        }

                        // All reported fields and keys are overwritten, so decoding to a
                        // customer-only selection clears any project and activity the event had
                        // before.
                        currEvent.date = newEvt.date;
                        currEvent.endTime = newEvt.dayend;
                        currEvent.startTime = newEvt.daystart;
                        currEvent.totalHours = newEvt.dayhour;
                        currEvent.FkCompanyId = currentCompany;
                        currEvent.FkCustomerId = customerId;
                        currEvent.FkProjectId = projectId;
                        currEvent.FkProjectActivityId = projectActivityId;
                        currEvent.FkUserId = currentUser;
                        currEvent.FkAbsenceId = absenceId;
                    }
                    else
                    {
                        return "Tidrapporten är redan attesterad.";
                    }

                    // An existing event was loaded and changed through this same context, so its
                    // edits are already tracked; a new one must be added to be inserted.
                    if (newEvt.pkId != "")
                    {
                        if (currEvent.EntityKey == null)
                        {
                            currEvent.EntityKey = new EntityKey("IxnerixEntities.tblTimeReportEvent", "pkId", currEvent.pkId);
                        }
                        // ApplyCurrentValues copies currEvent's scalar values onto the tracked
                        // entity with that key, which here is currEvent itself.
                        context.ApplyCurrentValues(currEvent.EntityKey.EntitySetName, currEvent);
                    }
                    else
                    {
                        context.AddTotblTimeReportEvent(currEvent);
                    }

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddTimeReportEvent", ex, newEvt, currentUser, currentCompany);
                itemId = "";
                return null;
            }
            return "ok";
        }

        /// <summary>
        /// Saves a list of week rows; each row holds seven days that share the one selection in
        /// week.select. Days without a pkId are inserted and loaded days that are not attested are
        /// updated. Returns reporthourlist itself on success, or null when anything throws.
        /// </summary>
        public object AddTimeReportEventList(List<WeekReportList> reporthourlist, string currentUser, string currentCompany)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    foreach (WeekReportList week in reporthourlist)
                    {

                        // Keys are generated for all seven days up front; a day with an existing
                        // pkId replaces its generated key with that pkId.
                        string day1guid = Guid.NewGuid().ToString();
                        string day2guid = Guid.NewGuid().ToString();
                        string day3guid = Guid.NewGuid().ToString();
                        string day4guid = Guid.NewGuid().ToString();
                        string day5guid = Guid.NewGuid().ToString();
                        string day6guid = Guid.NewGuid().ToString();
                        string day7guid = Guid.NewGuid().ToString();

                        // Each newN stays null for a day that must be inserted and becomes 1 when
                        // the day was loaded from the database.
                        int? new1 = null;
                        int? new2 = null;
                        int? new3 = null;
                        int? new4 = null;
                        int? new5 = null;
                        int? new6 = null;
                        int? new7 = null;

                        tblTimeReportEvent currEvent1 = new tblTimeReportEvent();
                        // First throws if the id is not found for currentCompany, so one unknown
                        // id aborts the rest of the call, while weeks saved in earlier iterations
                        // stay saved.
                        if (week.day1.pkId != "")
                        {
                            currEvent1 = context.tblTimeReportEvent.Where(c => c.pkId == week.day1.pkId && c.tblCompany.pkId == currentCompany).First();
                            day1guid = week.day1.pkId;
                            new1 = 1;
                        }
                        tblTimeReportEvent currEvent2 = new tblTimeReportEvent();
                        if (week.day2.pkId != "")
                        {
                            currEvent2 = context.tblTimeReportEvent.Where(c => c.pkId == week.day2.pkId && c.tblCompany.pkId == currentCompany).First();
                            day2guid = week.day2.pkId;
                            new2 = 1;
                        }
                        tblTimeReportEvent currEvent3 = new tblTimeReportEvent();
                        if (week.day3.pkId != "")
                        {
                            currEvent3 = context.tblTimeReportEvent.Where(c => c.pkId == week.day3.pkId && c.tblCompany.pkId == currentCompany).First();
                            day3guid = week.day3.pkId;
                            new3 = 1;
                        }
                        tblTimeReportEvent currEvent4 = new tblTimeReportEvent();
                        if (week.day4.pkId != "")
                        {
                            currEvent4 = context.tblTimeReportEvent.Where(c => c.pkId == week.day4.pkId && c.tblCompany.pkId == currentCompany).First();
                            day4guid = week.day4.pkId;
                            new4 = 1;
                        }
                        tblTimeReportEvent currEvent5 = new tblTimeReportEvent();
                        if (week.day5.pkId != "")
                        {
                            currEvent5 = context.tblTimeReportEvent.Where(c => c.pkId == week.day5.pkId && c.tblCompany.pkId == currentCompany).First();
                            day5guid = week.day5.pkId;
                            new5 = 1;
                        }
                        tblTimeReportEvent currEvent6 = new tblTimeReportEvent();
                        if (week.day6.pkId != "")
                        {
                            currEvent6 = context.tblTimeReportEvent.Where(c => c.pkId == week.day6.pkId && c.tblCompany.pkId == currentCompany).First();
                            day6guid = week.day6.pkId;
                            new6 = 1;
                        }
                        tblTimeReportEvent currEvent7 = new tblTimeReportEvent();
                        if (week.day7.pkId != "")
                        {
                            currEvent7 = context.tblTimeReportEvent.Where(c => c.pkId == week.day7.pkId && c.tblCompany.pkId == currentCompany).First();
                            day7guid = week.day7.pkId;
                            new7 = 1;
                        }

                        // One selection applies to all seven days of the week row; Substring
                        // throws for a null or one-character select, which aborts the call.
                        string received = week.select;
                        string CPAType = received.Substring(0, 2);
                        string projectId2 = null;
                        string customerId2 = null;
                        string projectActivityId2 = null;
                        int? absenceId2 = null;
                        switch (CPAType)
                        {
                            case "A_":
                                projectActivityId2 = received.Replace("A_", "");
                                projectId2 = GetProjectIdByProjectActivityId(projectActivityId2);
                                customerId2 = GetCustomerIdByProjectId(projectId2);
                                break;
                            case "P_":
                                projectId2 = received.Replace("P_", "");
                                customerId2 = GetCustomerIdByProjectId(projectId2);
                                break;
                            case "C_":
                                customerId2 = received.Replace("C_", "");
                                break;
                            case "F_":
                                string tmpAbsenceId = received.Replace("F_", "");
                                int absenceIdInt = 0;
                                int.TryParse(tmpAbsenceId, out absenceIdInt);
                                if (absenceIdInt != 0)
                                {
                                    absenceId2 = absenceIdInt;
                                }
                                break;
                            default:
                                break;

                        }

                        // An attested loaded day is left untouched, including its key, and since
                        // new1 is 1 it is not added either; otherwise the day gets its key, times,
                        // hours and the week's decoded keys.
                        if (!currEvent1.isAttested)
                        {
                            currEvent1.pkId = day1guid;
                            currEvent1.date = week.day1.date;
                            currEvent1.endTime = week.day1.dayend;
                            currEvent1.startTime = week.day1.daystart;
                            currEvent1.totalHours = week.day1.dayhour;
                            currEvent1.FkCompanyId = currentCompany;
                            currEvent1.FkCustomerId = customerId2;
                            currEvent1.FkProjectId = projectId2;
                            currEvent1.FkProjectActivityId = projectActivityId2;
                            currEvent1.FkUserId = currentUser;
                            currEvent1.FkAbsenceId = absenceId2;
                        }

                        if (!currEvent2.isAttested)
                        {
                            currEvent2.pkId = day2guid;
                            currEvent2.date = week.day2.date;
                            currEvent2.endTime = week.day2.dayend;
                            currEvent2.startTime = week.day2.daystart;
                            currEvent2.totalHours = week.day2.dayhour;
                            currEvent2.FkCompanyId = currentCompany;
                            currEvent2.FkCustomerId = customerId2;
                            currEvent2.FkProjectId = projectId2;
                            currEvent2.FkProjectActivityId = projectActivityId2;
                            currEvent2.FkUserId = currentUser;
                            currEvent2.FkAbsenceId = absenceId2;
                        }

                        if (!currEvent3.isAttested)
                        {
                            currEvent3.pkId = day3guid;
                            currEvent3.date = week.day3.date;
                            currEvent3.endTime = week.day3.dayend;
                            currEvent3.startTime = week.day3.daystart;
                            currEvent3.totalHours = week.day3.dayhour;
                            currEvent3.FkCompanyId = currentCompany;
                            currEvent3.FkCustomerId = customerId2;
                            currEvent3.FkProjectId = projectId2;
                            currEvent3.FkProjectActivityId = projectActivityId2;
                            currEvent3.FkUserId = currentUser;
                            currEvent3.FkAbsenceId = absenceId2;
                        }

                        if (!currEvent4.isAttested)
                        {
                            currEvent4.pkId = day4guid;
                            currEvent4.date = week.day4.date;
                            currEvent4.endTime = week.day4.dayend;
                            currEvent4.startTime = week.day4.daystart;
                            currEvent4.totalHours = week.day4.dayhour;
                            currEvent4.FkCompanyId = currentCompany;
                            currEvent4.FkCustomerId = customerId2;
                            currEvent4.FkProjectId = projectId2;
                            currEvent4.FkProjectActivityId = projectActivityId2;
                            currEvent4.FkUserId = currentUser;
                            currEvent4.FkAbsenceId = absenceId2;
                        }

                        if (!currEvent5.isAttested)
                        {
                            currEvent5.pkId = day5guid;
                            currEvent5.date = week.day5.date;
                            currEvent5.endTime = week.day5.dayend;
                            currEvent5.startTime = week.day5.daystart;
                            currEvent5.totalHours = week.day5.dayhour;
                            currEvent5.FkCompanyId = currentCompany;
                            currEvent5.FkCustomerId = customerId2;
                            currEvent5.FkProjectId = projectId2;
                            currEvent5.FkProjectActivityId = projectActivityId2;
                            currEvent5.FkUserId = currentUser;
                            currEvent5.FkAbsenceId = absenceId2;
                        }

                        if (!currEvent6.isAttested)
                        {
                            currEvent6.pkId = day6guid;
                            currEvent6.date = week.day6.date;
                            currEvent6.endTime = week.day6.dayend;
                            currEvent6.startTime = week.day6.daystart;
                            currEvent6.totalHours = week.day6.dayhour;
                            currEvent6.FkCompanyId = currentCompany;
                            currEvent6.FkCustomerId = customerId2;
                            currEvent6.FkProjectId = projectId2;
                            currEvent6.FkProjectActivityId = projectActivityId2;
                            currEvent6.FkUserId = currentUser;
                            currEvent6.FkAbsenceId = absenceId2;
                        }

                        if (!currEvent7.isAttested)
                        {
                            currEvent7.pkId = day7guid;
                            currEvent7.date = week.day7.date;
                            currEvent7.endTime = week.day7.dayend;
                            currEvent7.startTime = week.day7.daystart;
                            currEvent7.totalHours = week.day7.dayhour;
                            currEvent7.FkCompanyId = currentCompany;
                            currEvent7.FkCustomerId = customerId2;
                            currEvent7.FkProjectId = projectId2;
                            currEvent7.FkProjectActivityId = projectActivityId2;
                            currEvent7.FkUserId = currentUser;
                            currEvent7.FkAbsenceId = absenceId2;
                        }

                        // Only days without a pkId are added, so each such day is inserted even
                        // when its dayhour is zero; loaded days are written by SaveChanges through
                        // change tracking.
                        if (new1 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent1);
                        }

                        if (new2 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent2);
                        }

                        if (new3 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent3);
                        }

                        if (new4 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent4);
                        }

                        if (new5 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent5);
                        }

                        if (new6 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent6);
                        }

                        if (new7 == null)
                        {
                            context.AddTotblTimeReportEvent(currEvent7);
                        }

                        // One SaveChanges per week row, so a failure in a later row leaves earlier
                        // rows stored while the method returns null.
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddTimeReportEventList", ex, reporthourlist, currentUser, currentCompany);
                return null;
            }
            // The returned list is the caller's own input; the keys generated for new days are not
            // written back into it.
            return reporthourlist;
        }

        /// <summary>
        /// Returns the project's customer key, or an empty string when the project is unknown:
        /// FirstOrDefault then yields null, reading FkCustomerId throws, and the catch logs it.
        /// Callers that decode P_ or A_ selections therefore store "" rather than null as
        /// FkCustomerId in that case.
        /// </summary>
        public string GetCustomerIdByProjectId(string projectId)
        {
            List<tblProject> retList = null;
            string customerId = "";
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblProject.Where(cu => cu.pkId == projectId).ToList();
                }
                customerId = retList.FirstOrDefault().FkCustomerId;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCustomerIdByProjectId", ex, projectId);
            }

            return customerId;
        }

        /// <summary>
        /// Mirrors GetCustomerIdByProjectId for the activity-to-project step, with the same
        /// empty-string result when the activity is not found or the query fails.
        /// </summary>
        public string GetProjectIdByProjectActivityId(string projectActivityId)
        {
            List<tblProjectActivity> retList = null;
            string projectId = "";
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retList = context.tblProjectActivity.Where(cu => cu.pkId == projectActivityId).ToList();
                }
                projectId = retList.FirstOrDefault().FkProjectId;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetProjectIdByProjectActivityId", ex, projectActivityId);
            }

            return projectId;
        }

        /// <summary>
        /// Returns the user's events in the inclusive date range, with related entities loaded and
        /// ordered by date, or an empty list on failure.
        /// </summary>
        public List<tblTimeReportEvent> GetTimeReportEvents(DateTime getFromTime, DateTime getToTime, string currentUser)
        {
            var allTimeReportEvents = new List<tblTimeReportEvent>();
            try
            {
                // The ambient ReadUncommitted transaction lets this read see rows that other
                // transactions have not yet committed, without waiting on their locks.
                using (var readUncommitedScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        allTimeReportEvents = context.tblTimeReportEvent.Include("tblUsers").Include("tblCustomer").Include("tblProject").Include("tblProjectActivity").Include("tblAbsence")
                                                                                                        .Where(e => e.date >= getFromTime && e.date <= getToTime && e.tblUsers.pkId == currentUser)
                                                                                                        .OrderBy(e => e.date)
                                                                                                        .ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetTimeReportEvents", ex, getFromTime, getToTime, currentUser);
            }
            return allTimeReportEvents;
        }

        /// <summary>
        /// Calls the ListTimeReportEventsForCustomerByDate function on the context with company,
        /// start and end, and materializes the rows before the context is disposed; on failure an
        /// empty list is returned.
        /// </summary>
        public List<ListTimeReportEventsForCustomerByDate_Result> ListTimeReportEventByCustomerAndDate(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            var allTimeReportEvents = new List<ListTimeReportEventsForCustomerByDate_Result>();

            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    allTimeReportEvents = context.ListTimeReportEventsForCustomerByDate(currentCompany, getFromTime, getToTime).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListTimeReportEventByCustomerAndDate", ex, getFromTime, getToTime, currentCompany);
            }
            return allTimeReportEvents;
        }

        /// <summary>
        /// Reads a customer's events in the inclusive range under ReadUncommitted, like
        /// GetTimeReportEvents, keeping only rows with totalHours above zero, so events with zero
        /// or null hours are left out.
        /// </summary>
        public List<tblTimeReportEvent> GetTimeReportEventsByCustomerAndDate(DateTime getFromTime, DateTime getToTime, string customerId)
        {
            var allTimeReportEvents = new List<tblTimeReportEvent>();
            try
            {
                using (var readUncommitedScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted }))
                {
                    using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                    {
                        allTimeReportEvents = context.tblTimeReportEvent.Include("tblUsers").Include("tblProject").Include("tblCustomer").Include("tblProjectActivity").Include("tblAbsence")
                                                                                                        .Where(e => e.date >= getFromTime && e.date <= getToTime && e.tblCustomer.pkId == customerId && e.totalHours > 0)
                                                                                                        .OrderBy(e => e.date)
                                                                                                        .ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetTimeReportEventsByCustomerAndDate", ex, getFromTime, getToTime, customerId);
            }
            return allTimeReportEvents;
        }

        /// <summary>
        /// Inserts the project under a new GUID key, overwriting any pkId the caller set, and
        /// returns that key, or null on failure.
        /// </summary>
        public string AddProjectSimple(tblProject currProject)
        {
            string tmpId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The key is written into the caller's object, so the caller's currProject
                    // carries the new id after the call.
                    currProject.pkId = tmpId;

                    context.AddTotblProject(currProject);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {

                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, currProject);
                return null;
            }
            return currProject.pkId.ToString();
        }

        /// <summary>
        /// Inserts the activity under a new GUID key and returns it, or null on failure.
        /// </summary>
        public string AddProjectActivitySimple(tblProjectActivity currProjectActivity)
        {
            string tmpId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    currProjectActivity.pkId = tmpId;

                    // When no project reference is set, one is built from FkProjectId, linking the
                    // activity to its project by key without loading the project.
                    if (currProjectActivity.tblProjectReference.EntityKey == null)
                        currProjectActivity.tblProjectReference.EntityKey = new EntityKey("IxnerixEntities.tblProject", "pkId", currProjectActivity.FkProjectId);

                    context.AddTotblProjectActivity(currProjectActivity);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddProjectActivitySimple", ex, currProjectActivity);
                return null;
            }
            return currProjectActivity.pkId.ToString();
        }

        /// <summary>
        /// Inserts the customer under a new GUID key, linked to the current web user's company
        /// unless a company reference is already set; returns the key, or null on failure.
        /// </summary>
        public string AddCustomer(tblCustomer currCustomer)
        {
            string tmpId = Guid.NewGuid().ToString();
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    currCustomer.pkId = tmpId;

                    // Without a current web user and without a preset reference, this code sets no
                    // company key before the customer is added.
                    if (currCustomer.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                        currCustomer.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);

                    context.AddTotblCustomer(currCustomer);

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddCustomer", ex, currCustomer);
                return null;
            }
            return currCustomer.pkId.ToString();
        }

        /// <summary>
        /// Updates a detached customer by its key and returns true, or false when any step throws.
        /// </summary>
        public bool UpdateCustomer(tblCustomer currCustomer)
        {
            bool success = true;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (currCustomer.EntityKey == null)
                    {
                        currCustomer.EntityKey = new EntityKey("IxnerixEntities.tblCustomer", "pkId", currCustomer.pkId);
                    }

                    if (currCustomer.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                    {
                        currCustomer.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    }

                    // A stub holding only the key is attached as unchanged, giving the context an
                    // entity to compare against without loading the row.
                    context.Attach(new tblCustomer { pkId = currCustomer.pkId, EntityKey = currCustomer.EntityKey });
                    // ApplyCurrentValues copies currCustomer's scalar values onto the stub and
                    // marks as modified those that differ from the stub's, so SaveChanges updates
                    // only those columns; a property the caller sets to its type's default value
                    // matches the stub and is not written.
                    context.ApplyCurrentValues(currCustomer.EntityKey.EntitySetName, currCustomer);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateCustomer", ex, currCustomer);
            }
            return success;
        }

        /// <summary>
        /// Deletes the customer and returns true, or false when the id is unknown or the delete
        /// fails.
        /// </summary>
        public bool DeleteCustomerById(string customerId)
        {
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // First throws on an unknown id, so that case reaches the catch and is logged
                    // before false is returned; customer is therefore not null when the next line
                    // runs.
                    tblCustomer customer = context.tblCustomer.First(r => r.pkId == customerId);

                    if (customer != null)
                    {
                        context.DeleteObject(customer);
                        context.SaveChanges();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteCustomerById", ex, customerId);
            }
            // Reached after the catch, since the successful path returns inside the using block.
            return false;
        }
    }
}
