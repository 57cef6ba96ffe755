/*
 * Business layer for time reporting, a singleton whose methods mostly pass straight through to
 * TimeReportDB. Only the company config list is cached, per company. The internal customer is
 * created on demand when the lookup returns an empty string. The week fetches take a start date
 * and derive the end date themselves, and a handheld projection turns events into ReportedHours.
 */
using Ixnerix.Common;
using System;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer.TimeReport;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.Administration;
using System.Linq;

namespace Ixnerix.BusinessLogic.TimeReport
{
    public class TimeReportManager
    {
        #region Singleton member

        static TimeReportManager _instance = new TimeReportManager();

        private TimeReportManager()
        {

        }

        public static TimeReportManager Instance
        {
            get { return _instance; }
        }
        #endregion

        #region Public

        /// <summary>
        /// Returns the company's internal customer id, creating an internal customer when the
        /// lookup gives an empty string. On creation the returned value is the new customer's id.
        /// </summary>
        public string GetInternalCustomerId(string companyId, string companyName)
        {
            bool isInternal = true;
            string customerId = TimeReportDB.Instance.GetInternalCustomerId(companyId);

            // Only an exact empty string triggers creation; a null id is returned as it is.
            if (customerId == "")
            {
                // The new customer gets a fresh Guid as its id and the company name as its name.
                tblCustomer newCustomer = tblCustomer.CreatetblCustomer(Guid.NewGuid().ToString(), companyName, isInternal);
                newCustomer.isInternal = true;
                string message = "";
                CustomerManager.Instance.CreateCustomer(newCustomer, out message);
                // Returns the out message filled by CreateCustomer, not the Guid generated above.
                return message;
            }
            else return customerId;
        }

        public List<tblTimeReportCompanyConfig> GetConfigFromCompany(string companyId)
        {
            // One cache entry per company id.
            string key = "GetConfigFromCompany_" + companyId;
            var result = CacheManager.RetriveCache(key) as List<tblTimeReportCompanyConfig>;

            if (result == null)
            {
                result = TimeReportDB.Instance.GetConfigFromCompany(companyId);
                // The database result goes to CreateCache without a null check, unlike the reason
                // list in the staff timer manager.
                CacheManager.CreateCache(key, result);
            }

            return result;
        }


        public List<tblCustomer> GetCustomerByCompanyId(string companyId)
        {
            return TimeReportDB.Instance.GetCustomerByCompanyId(companyId);
        }
        public List<tblProject> GetProjectByCompanyId(string companyId)
        {
            return TimeReportDB.Instance.GetProjectByCompanyId(companyId);
        }
        public List<tblProjectActivity> GetProjectActivityByCompanyId(string companyId)
        {
            return TimeReportDB.Instance.GetProjectActivityByCompanyId(companyId);
        }

        public tblCustomer GetCustomersById(string customerId)
        {
            return TimeReportDB.Instance.GetCustomersById(customerId);
        }

        public List<tblCustomer> ListAllCustomersByCompanyId(string companyId)
        {
            return TimeReportDB.Instance.ListAllCustomersByCompanyId(companyId);
        }
        public List<tblTimeReportEvent> GetTimeReportUserListByCompany(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            return TimeReportDB.Instance.GetTimeReportUserListByCompany(getFromTime, getToTime, currentCompany);
        }
        public List<tblTimeReportEvent> GetTimeReportListByCompany(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            return TimeReportDB.Instance.GetTimeReportListByCompany(getFromTime, getToTime, currentCompany);
        }
        public List<tblTimeReportEvent> GetTimeReportEventsByCustomerAndDate(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            return TimeReportDB.Instance.GetTimeReportEventsByCustomerAndDate(getFromTime, getToTime, currentCompany);
        }

        public List<ListTimeReportEventsForCustomerByDate_Result> ListTimeReportEventByCustomerAndDate(DateTime getFromTime, DateTime getToTime, string currentCompany)
        {
            return TimeReportDB.Instance.ListTimeReportEventByCustomerAndDate(getFromTime, getToTime, currentCompany);
        }
        public List<tblTimeReportEvent> GetTimeReportEvents(DateTime getFromTime, string currentUser)//v2
        {
            // The end is six days after the start, so a Monday start ends on Sunday; the handheld
            // variant below adds seven.
            DateTime getToTime = getFromTime.AddDays(6);

            return TimeReportDB.Instance.GetTimeReportEvents(getFromTime, getToTime, currentUser);

        }

        // för handhållen enhet
        public List<ReportedHours> GetTimeReportEventsAsReportedHours(DateTime getFromTime, string currentUser)
        {
            List<tblTimeReportEvent> timeReportEvent = new List<tblTimeReportEvent>();
            List<ReportedHours> returnValue = new List<ReportedHours>();

            // Seven days after the start, so a Monday start ends the following Monday.
            DateTime getToTime = getFromTime.AddDays(7);
            timeReportEvent = TimeReportDB.Instance.GetTimeReportEvents(getFromTime, getToTime, currentUser);

            int count = timeReportEvent.Count();
            int co = 0;
            int seriesStopper = 0;

            // foreach raises co once per event, so after one pass co equals count and the loop
            // ends. With no events the body never runs, and seriesStopper never changes from 0.
            while(count > co)
            {
                if (seriesStopper == 100)
                    break;

                foreach (var timeReport in timeReportEvent)
                {
                    co++;

                    DateTime? startTime = null;
                    DateTime myDate;
                    DateTime endTime;
                    double? timeInHours;

                    if (timeReport.startTime.HasValue)
                        startTime = timeReport.startTime.Value;

                    if (timeReport.date.HasValue)
                        myDate = timeReport.date.Value;
                    if (timeReport.endTime.HasValue)
                        endTime = timeReport.endTime.Value;
                    if (timeReport.totalHours.HasValue)
                        timeInHours = timeReport.totalHours.Value;
                    // Events without a start time are skipped, and only events starting on the
                    // first day are added, each carrying just its AccountableId as CPA.
                    if(startTime.HasValue && startTime.Value.Date == getFromTime.Date)
                        returnValue.Add( new ReportedHours() { CPA = timeReport.AccountableId });
                }
            }

            return returnValue;
        }
        public string DelWeekRow(object[] obj, string currentCompany)
        {
            return TimeReportDB.Instance.DelWeekRow(obj, currentCompany);
        }

        public AttestReturnValues AttestEvent(string CPA, string eventId, string userId, DateTime? attestStartTime, DateTime? attestEndTime, DateTime eventDate, int attestTotalHours)
        {
            return TimeReportDB.Instance.AttestEvent(CPA, eventId, userId, attestStartTime, attestEndTime, eventDate, attestTotalHours);
        }
        public string AddTimeReportEvent(WeekReportDay evt, string currentUser, string currentCompany, out string itemId)
        {
            return TimeReportDB.Instance.AddTimeReportEvent(evt, currentUser, currentCompany, out itemId);
        }

        public string DeleteTimeReportEvent(WeekReportDay evt, string currentUser, string currentCompany)
        {
            return TimeReportDB.Instance.DeleteTimeReportEvent(evt, currentUser, currentCompany);
        }

        public object AddTimeReportEventList(List<WeekReportList> reporthourlist, string currentUser, string currentCompany)
        {
            return TimeReportDB.Instance.AddTimeReportEventList(reporthourlist, currentUser, currentCompany);
        }

        public string AddProjectSimple(tblProject currProject)
        {
            // The data layer's return value is converted to a string for the caller; the two Add
            // methods below do the same.
            return TimeReportDB.Instance.AddProjectSimple(currProject).ToString();
        }

        public string AddProjectActivitySimple(tblProjectActivity currProjectActivity)
        {
            return TimeReportDB.Instance.AddProjectActivitySimple(currProjectActivity).ToString();
        }

        public string AddCustomer(tblCustomer currCustomer)
        {
            return TimeReportDB.Instance.AddCustomer(currCustomer).ToString();

        }

        public bool UpdateCustomer(tblCustomer currCustomer)
        {
            return TimeReportDB.Instance.UpdateCustomer(currCustomer);

        }
        public bool DeleteCustomerById(string customerId)
        {
            return TimeReportDB.Instance.DeleteCustomerById(customerId);
        }
        /// <summary>
        /// Passes the range and user to the data layer and returns its whole-number result.
        /// </summary>
        public int GetUserWorkHoursByTime(DateTime fromDate, DateTime toDate, string currentUser)
        {
            return TimeReportDB.Instance.GetUserWorkHoursByTime(fromDate, toDate, currentUser);
        }

        public int GetUserAttestedWorkHoursByTime(DateTime fromDate, DateTime toDate, string currentUser)
        {
            return TimeReportDB.Instance.GetUserAttestedWorkHoursByTime(fromDate, toDate, currentUser);
        }
        #endregion
    }
}
