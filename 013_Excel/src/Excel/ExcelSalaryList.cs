/*
 * Models a salary list built for an Excel export. An ExcelSalaryList holds groups, each group
 * holds users, and each user holds events. The hours for each event come from SalaryReportHelper
 * and are rolled up into per-user totals and per-group column acronyms. Most list properties load
 * on first read, cache the result and hand back that cache afterwards. Inputs such as UnionDealId,
 * Users, Events and OBTypes therefore have to be set before the first read, because later changes
 * are not picked up unless the setter replaces the cache.
 */
using System;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using System.Data.Objects;
using System.Collections;
using DDay.iCal;
using ClosedXML.Excel;

namespace Excel
{
    public class ExcelSalaryList
    {
        private List<tblUnionDealOBType> _ObTypes;
        public string Title { get; set; }
        public string UnionDealName { get; set; }
        public int UnionDealId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public List<ExcelSalaryListGroup> GroupList { get; set; }

        private List<tblAbsence> _AllAbsenceTypes;
        private List<tblEventClassType> _AllEventClassTypes;

        /// <summary>
        /// Loads every OB type and keeps those whose union deal pkId equals UnionDealId at the time
        /// of the first read. A null result becomes an empty list. The setter ignores its value, so
        /// only this lazy load can fill the cache.
        /// </summary>
        public List<tblUnionDealOBType> ObTypes
        {
            get
            {
                if (_ObTypes == null)
                {
                    _ObTypes = SalaryManager.Instance.GetAllObTypes();

                    if (_ObTypes == null)
                        _ObTypes = new List<tblUnionDealOBType>();
                    else
                        _ObTypes = _ObTypes.Where(e => e.tblUnionDeal.pkId == UnionDealId).ToList();
                }

                return _ObTypes;
            }
            set { }
        }

        public List<tblAbsence> AllAbsenceTypes
        {
            get
            {
                if (_AllAbsenceTypes == null)
                {
                    // Sorted by absenceName and cached, so later changes in the source are not
                    // seen until the setter replaces the list.
                    _AllAbsenceTypes = SchemaManager.Instance.ListAllAbsenceTypes().OrderBy(a => a.absenceName).ToList();
                }

                return _AllAbsenceTypes;
            }
            set { _AllAbsenceTypes = value; }
        }

        public List<tblEventClassType> AllEventClassTypes
        {
            get
            {
                if (_AllEventClassTypes == null)
                {
                    _AllEventClassTypes = SchemaManager.Instance.ListAllEventTypeClass().ToList();
                }

                return _AllEventClassTypes;
            }
            set { _AllEventClassTypes = value; }
        }
    }

    public class ExcelSalaryListGroup
    {
        public string GroupName { get; set; }
        public string GroupType { get; set; }
        public string GroupId { get; set; }
        public List<ExcelUserAndEventList> Users { get; set; }

        private List<tblAbsence> _AbsenceTypes;
        private List<SalaryReportHelper.HoursFromEventForExcel> _EventHours;
        private List<string> _EventClassTypeAcronyms;
        private List<string> _OBTypeAcronyms;

        public List<tblAbsence> AbsenceTypes
        {
            get
            {
                if (_AbsenceTypes == null)
                {
                    _AbsenceTypes = new List<tblAbsence>();
                }

                return _AbsenceTypes;
            }
            set { _AbsenceTypes = value; }
        }

        public List<SalaryReportHelper.HoursFromEventForExcel> EventHours
        {
            get
            {
                // Flattens the events of every user into a single list with one hours entry per
                // event. It stays empty when Users is null or has no events.
                if (_EventHours == null)
                {
                    var events = new List<ExcelEvent>();

                    if (Users != null && Users.Count > 0)
                        events = Users.SelectMany(e => e.Events).ToList();

                    if (events != null && events.Count > 0)
                        _EventHours = events.Select(e => e.ExcelEventHours).ToList();

                    if (_EventHours == null)
                        _EventHours = new List<SalaryReportHelper.HoursFromEventForExcel>();
                }

                return _EventHours;
            }
            set { _EventHours = value; }
        }

        public List<string> EventClassTypeAcronyms
        {
            get
            {
                if (_EventClassTypeAcronyms == null)
                {
                    if (EventHours.Count > 0)
                        _EventClassTypeAcronyms = EventHours.SelectMany(e => e.EventClassList.Keys.Distinct()).Distinct().ToList();
                    else
                        _EventClassTypeAcronyms = new List<string>();
                }

                return _EventClassTypeAcronyms;
            }
            set { _EventClassTypeAcronyms = value; }
        }

        public List<string> OBTypeAcronyms
        {
            get
            {
                if (_OBTypeAcronyms == null)
                {
                    if (EventHours.Count > 0)
                        _OBTypeAcronyms = EventHours.SelectMany(e => e.OBList.Keys.Distinct()).Distinct().ToList();
                    else
                        _OBTypeAcronyms = new List<string>();
                }

                return _OBTypeAcronyms;
            }
            set { _OBTypeAcronyms = value; }
        }
    }

    public class ExcelUserAndEventList
    {
        public tblUsers User { get; set; }
        public List<ExcelEvent> Events { get; set; }

        private SalaryReportHelper.HoursFromEventForExcel _Total;

        /// <summary>
        /// Looks the user up again by User.pkId on every read and returns the first extended
        /// record, or null. Each property below that reads it twice performs two lookups.
        /// </summary>
        private tblUsersExtended UserExtended
        {
            get
            {
                var user = new UserManger().RetriveUser(User.pkId, true);
                if (user.tblUsersExtended != null && user.tblUsersExtended.FirstOrDefault() != null)
                    return user.tblUsersExtended.FirstOrDefault();
                else
                    return null;
            }
        }

        public SalaryReportHelper.HoursFromEventForExcel Total
        {
            get
            {
                if (_Total == null)
                {
                    // Combines the hours entries of all this user's events into one total,
                    // computed once and cached.
                    _Total = SalaryReportHelper.GetTotalHoursFromEventForExcelList(Events.Select(e => e.ExcelEventHours).ToList());
                }

                return _Total;
            }
            set { _Total = value; }
        }

        public decimal BankHours
        {
            // The cast to decimal happens before the division, so fractions are kept: a timeBank
            // of 90 gives 1.5.
            get { return UserExtended == null ? 0 : (decimal)UserExtended.timeBank / 60; }
        }

        public DateTime BankLastUpdate
        {
            // Returns 1900-01-01 when the user has no extended record.
            get { return UserExtended == null ? new DateTime(1900, 1, 1) : UserExtended.timeBankLastUpdate; }
        }

        public string AccountNumber
        {
            get { return UserExtended == null ? "" : UserExtended.bankAccount; }
        }

        public string ClearingNumber
        {
            get { return UserExtended == null ? "" : UserExtended.clearingNumber; }
        }

        public decimal Salary
        {
            get
            {
                // Fetches the company's salary rows and keeps those belonging to this user.
                var listResult = new UserManger().GetCompanySalaryList(User.FkCompanyId).Where(e => e.UserId == User.pkId);
                decimal result = 0;

                // Each row overwrites result in turn. Monthly rows supply HourSalary, and other
                // rows supply Salary when it is not null. The loop stops at the first row whose
                // start and end strictly enclose today. With no such row the last row processed
                // wins, and with no rows the result is 0.
                foreach (var item in listResult)
                {
                    if (item.IsMonthly == "Månad")
                        result = item.HourSalary;
                    else if (item.Salary != null)
                        result = (decimal)item.Salary;

                    if (item.DateStart < DateTime.Today && item.DateEnd > DateTime.Today)
                        break;
                }

                return result;
            }
        }

        public string SalaryType
        {
            get
            {
                if (User.SallaryType != null && !String.IsNullOrEmpty(User.SallaryType.ToString()))
                {
                    // 0 maps to "Månadslön", 1 maps to "Timlön", and any other value or null gives
                    // an empty string.
                    switch (User.SallaryType)
                    {
                        case 0:
                            return "Månadslön";
                        case 1:
                            return "Timlön";
                        default:
                            return "";
                    }
                }
                else
                    return "";
            }
        }

        public decimal TotalSchedueledHours { get; set; }
        public decimal TotalYearWorkHours { get; set; }
    }

    public class ExcelEvent
    {
        public tblEvent Event { get; set; }

        private SalaryReportHelper.HoursFromEventForExcel _ExcelEventHours;
        private List<tblUnionDealOBType> _OBTypes;

        public SalaryReportHelper.HoursFromEventForExcel ExcelEventHours
        {
            get
            {
                if (_ExcelEventHours == null)
                {
                    // Reads OBTypes at this point, so OB types assigned after the first read of
                    // the hours are not used.
                    _ExcelEventHours = SalaryReportHelper.GetHoursFromEventForNewExcel(Event, OBTypes);
                }

                return _ExcelEventHours;
            }
            set { _ExcelEventHours = value; }
        }

        public List<tblUnionDealOBType> OBTypes
        {
            get
            {
                if (_OBTypes == null)
                {
                    _OBTypes = new List<tblUnionDealOBType>();
                }

                return _OBTypes;
            }
            set { _OBTypes = value; }
        }
    }
}
