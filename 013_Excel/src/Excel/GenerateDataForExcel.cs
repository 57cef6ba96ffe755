/*
 * Builds an in-memory salary report for Excel from the company's calendar events in a date range.
 * GenerateDataForExcelFromEventList stores the request options in fields, then
 * GenerateGroupListFromEventList splits the events into named groups according to the sort code.
 * Each group lists its users with their events and two hour totals. Most source lists (events,
 * schemas, users, employee groups, customers, projects, activities, OB types) are fetched once per
 * instance and then cached, so they reflect whatever fields were set when they were first read.
 * The fields must therefore be set before any of those lists is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.Common;
using IxnerixLanguage = CommonHelper.SharedHelper;

namespace Excel
{
    public class GenerateDataForExcel
    {
        /// <summary>
        /// Bounds of the report period, set by GenerateDataForExcelFromEventList. They are used
        /// both for the main event query and for each user's own hour totals.
        /// </summary>
        private DateTime dateStart;
        private DateTime dateEnd;
        private SchemaManager sm = SchemaManager.Instance;

        /// <summary>
        /// Sort code read as a string: "1" to "5" group by station, schema, customer, project and
        /// activity, while "0" and any other value group by employee group.
        /// </summary>
        private string ddlOrderByIndex = "";
        /// <summary>
        /// Union deal the report is for; the event list and the OB types are both filtered to this
        /// id.
        /// </summary>
        private int unionDealId;

        /// <summary>
        /// When true, EventList keeps only attested events.
        /// </summary>
        private bool onlyAttested = false;

        public GenerateDataForExcel()
        {
        }

        /// <summary>
        /// The fields must be set here before GenerateGroupListFromEventList runs, because it reads
        /// the lazily cached lists that depend on them. A stationId of "-1" means all stations; any
        /// other value limits the events to that station.
        /// </summary>
        public ExcelSalaryList GenerateDataForExcelFromEventList(DateTime StartDate, DateTime EndDate, string UnionDealName, int UnionDealId, string groupingName, string OrderBy, bool OnlyAttested, string stationId, string stationName)
        {
            dateStart = StartDate;
            dateEnd = EndDate;
            unionDealId = UnionDealId;
            ddlOrderByIndex = OrderBy;
            onlyAttested = OnlyAttested;

            // The title is a fixed text. The group list is the only part that needs the cached
            // event data.
            var ExcelSalaryList = new ExcelSalaryList()
            {
                Title = "Företagetsnamn",
                UnionDealName = UnionDealName,
                UnionDealId = UnionDealId,
                StartDate = StartDate,
                EndDate = EndDate,
                GroupList = GenerateGroupListFromEventList(stationId, stationName)
            };
            return ExcelSalaryList;
        }

       
        /// <summary>
        /// Every ExcelEvent gets a reference to the same cached ObTypes list, so all events carry
        /// the OB types of the current union deal. An empty input gives an empty list.
        /// </summary>
        public List<ExcelEvent> GenerateExcelEventList(List<tblEvent> eventList)
        {
            var excelEventList = new List<ExcelEvent>();
            foreach (tblEvent e in eventList)
            {
                excelEventList.Add(new ExcelEvent()
                {

                    Event = e,
                    OBTypes = ObTypes
                });
            }
            return excelEventList;
        }

        public ExcelUserAndEventList GenerateExcelUserAndEvent(tblUsers user, List<tblEvent> eventlist)
        {
            // The totals use a fresh query of all of this user's events in the report period, not
            // the filtered list passed in. They therefore ignore the attested flag, the union deal
            // and the schema filters that were applied to the displayed events.
            var allUsersEvents = sm.GetEventFromDateIdAndUserId(dateStart, dateEnd, user.pkId);

            var ExcelUserAndEvent = new ExcelUserAndEventList()
            {
                User = user,
                Events = GenerateExcelEventList(eventlist),
                TotalSchedueledHours = TotalScheduledYearWorkHour(allUsersEvents),
                TotalYearWorkHours = TotalYearWorkHour(allUsersEvents)
            };
            return ExcelUserAndEvent;
        }

        public List<ExcelUserAndEventList> GenerateUserAndEventList(List<tblUsers> users, List<tblEvent> events)
        {
            var userAndEventObjList = new List<ExcelUserAndEventList>();

            foreach (tblUsers user in users)
            {
                // Each user gets only the events whose FkUserId matches their pkId. A user with no
                // matching events still appears, with an empty event list.
                ExcelUserAndEventList userAndEvent = GenerateExcelUserAndEvent(user, events.Where(e => e.FkUserId == user.pkId).ToList());
                userAndEventObjList.Add(userAndEvent);
            }


            return userAndEventObjList;
        }



        /// <summary>
        /// Sums TimeUnit over the events and treats the result as minutes. The division is between
        /// integers, so partial hours are dropped before the result becomes decimal. For example,
        /// 150 minutes gives 2, not 2.5. A negative sum is reported as 0.
        /// </summary>
        public decimal TotalScheduledYearWorkHour(List<tblEvent> AllUsersEventsThisYear)
        {       
            int minTotalScheduledIn = AllUsersEventsThisYear.Sum
            (s => s.tblEventType.TimeUnit);

            if (minTotalScheduledIn < 0)
            {
                return 0;
            }

            return minTotalScheduledIn / 60;
        }

        public decimal TotalYearWorkHour(List<tblEvent> AllUsersEventsThisYear)
        {
            // Starting total: TimeUnit of every event that begins on or before the report end
            // date.
            int minTotalScheduledIn = AllUsersEventsThisYear.Where(e => e.dateStart <= dateEnd)
                                                        .ToList().Sum
            (s => s.tblEventType.TimeUnit);
            // Adds credited time for leave (Ledighet) events that started before the current clock
            // time. The first absence record must be year-work-hour accountable, cover the whole
            // event, and have no origin event. Each such event adds its number of absence records
            // times the user's workMinutesPerDay. For example, one record at 480 minutes per day
            // adds 480.
            int minTotalScheduledOut = AllUsersEventsThisYear.Where(e =>
                (e.tblEventAbsence != null) &&
                (e.dateStart < DateTime.Now) &&
                e.tblEventType.FkEventTypeClassificationId == (int)IxnerixLanguage.EventTypeClassification.Ledighet &&
                e.tblEventAbsence.Count > 0 &&
                (e.tblEventAbsence.FirstOrDefault()).tblAbsence.isYearWorkHourAccountable &&
                (e.tblEventAbsence.FirstOrDefault()).isWholeEvent &&
                !(e.tblEventAbsence.FirstOrDefault()).hadOriginEvent).ToList().Sum
            (s => s.tblEventAbsence.Count * (int)s.tblUsers.workMinutesPerDay);


            minTotalScheduledIn += minTotalScheduledOut;

            // Collects overtime, flextime and BortkomTidF events that started before now, where
            // the first absence record is not accountable and has an origin event. Only the first
            // record's timeInMinutes counts toward the deduction.
            int minExtraTimeAndBTO = AllUsersEventsThisYear.Where(e => (e.tblEventAbsence != null) &&
                                                (e.dateStart < DateTime.Now) &&
                                                (e.tblEventType.FkEventTypeClassificationId == (int)IxnerixLanguage.EventTypeClassification.Overtid ||
                                                e.tblEventType.FkEventTypeClassificationId == (int)IxnerixLanguage.EventTypeClassification.Flextid ||
                                                e.tblEventType.FkEventTypeClassificationId == (int)IxnerixLanguage.EventTypeClassification.BortkomTidF)
                                                && e.tblEventAbsence.Count > 0 &&
                                                !(e.tblEventAbsence.FirstOrDefault()).tblAbsence.isYearWorkHourAccountable &&
                                                (e.tblEventAbsence.FirstOrDefault()).hadOriginEvent).ToList().Sum
            (s => s.tblEventAbsence.First().timeInMinutes);

            // Worked example: 2400 scheduled minutes plus 480 of leave minus 90 of extra time
            // gives 2790. This becomes 46 after integer division by 60. A negative balance returns
            // 0.
            minTotalScheduledIn -= (minExtraTimeAndBTO);

            if (minTotalScheduledIn < 0)
            {
                return 0;
            }

            return minTotalScheduledIn / 60;
        }

        /// <summary>
        /// Builds one group per employee group that has at least one user with events. Users are
        /// ordered by last name, then first name. Because this reads EmployeeGroupList, users whose
        /// employee group is internal are not placed in any group.
        /// </summary>
        private List<ExcelSalaryListGroup> GenerateExcelSalaryListGroupByEmployeeGroup(string stationId)
        {
            var excelSalaryListGroup = new List<ExcelSalaryListGroup>();

            List<tblUsers> AllUsers;
            // Users come from the events, so a user appears once per event until the per-group
            // Distinct. The sort order set here carries through to each group's user list.
            if (stationId != "-1")
            {
               AllUsers = EventList.Where(usr=>usr.tblSchema.FkStationId == stationId).Select(usr => usr.tblUsers).OrderBy(u => u.LastName).ThenBy(u => u.FirstName).ToList();
            }
            else

                AllUsers = EventList.Select(usr => usr.tblUsers).OrderBy(u => u.LastName).ThenBy(u => u.FirstName).ToList();

            foreach (var eg in EmployeeGroupList)
            {


                List<tblUsers> userList = AllUsers.Where(e => e.FkEmployeeGroup == eg.pkId).Distinct().ToList();

                List<string> listIds = userList.Select(e => e.pkId).ToList();

                if (userList.Count > 0)
                {
                    var excelEmployeeGroup = new ExcelSalaryListGroup();
                    excelEmployeeGroup.GroupName = eg.name;
                    excelEmployeeGroup.GroupType = "Personalgrupp";
                    excelEmployeeGroup.GroupId = eg.pkId;

                    // Only events of this group's users are passed on. They are narrowed to the
                    // chosen station again, so a user's events at other stations are left out.
                    excelEmployeeGroup.Users = GenerateUserAndEventList(userList, EventList.Where(e => listIds.Contains(e.FkUserId) && (stationId == "-1" || e.tblSchema.FkStationId == stationId)).ToList());

                    if (excelEmployeeGroup.Users != null)
                    {
                        excelSalaryListGroup.Add(excelEmployeeGroup);
                    }
                }

            }
            return excelSalaryListGroup;
        }

        /// <summary>
        /// Returns group display name mapped to id for the current sort code. Names serve as keys,
        /// so when two items share a name only the first one's id is kept. Employee groups,
        /// stations and schemas come only from EventList. Customers, projects and activities come
        /// from the full company lists, but only those used by at least one event are kept, plus
        /// the "Övrigt" placeholder, which always passes.
        /// </summary>
        public Dictionary<string, string> GetGroupListBySortOrder()
        {
            Dictionary<string, string> GroupKeyValueList = new Dictionary<string, string>();

            switch (ddlOrderByIndex)
            {
                case "0":
                    {
                        // Case "0" and the default case give the same result: employee groups that
                        // at least one event's user belongs to.
                        List<tblUsers> AllUsers = EventList.Select(usr => usr.tblUsers).ToList();

                        foreach (var eg in EmployeeGroupList)
                        {
                            if (AllUsers.FindIndex(e => e.FkEmployeeGroup == eg.pkId) != -1)
                            {
                                if (!GroupKeyValueList.ContainsKey(eg.name))
                                    GroupKeyValueList.Add(eg.name, eg.pkId);
                            }
                        }
                        break;
                    }
                case "1":
                    {
                        foreach (var item in EventList.Select(c => c.tblSchema.tblStation).Distinct())
                        {
                            if (!GroupKeyValueList.ContainsKey(item.name))
                                GroupKeyValueList.Add(item.name, item.pkId);
                        }
                        break;
                    }
                case "2":
                    {
                        foreach (var item in EventList.Select(c => c.tblSchema).Distinct())
                        {
                            if (!GroupKeyValueList.ContainsKey(item.name))
                                GroupKeyValueList.Add(item.name, item.pkId);
                        }
                        break;
                    }
                case "3":
                    {
                        foreach (var item in CustomerList)
                        {
                            // The placeholder entry is kept even if no event uses it; every other
                            // customer is skipped unless some event's type refers to it.
                            if (item.pkId != "Övrigt" && EventList.Any(e => e.tblEventType.CustomerId == item.pkId) == false) continue;

                            if (!GroupKeyValueList.ContainsKey(item.customerName))
                                GroupKeyValueList.Add(item.customerName, item.pkId);
                        }
                        break;
                    }
                case "4":
                    {
                        foreach (var item in ProjectList)
                        {
                            if (item.pkId != "Övrigt" && EventList.Any(e => e.tblEventType.ProjectId == item.pkId) == false) continue;

                            if (!GroupKeyValueList.ContainsKey(item.projectName))
                                GroupKeyValueList.Add(item.projectName, item.pkId);
                        }
                        break;
                    }
                case "5":
                    {
                        foreach (var item in ProjectActivityList)
                        {
                            if (item.pkId != "Övrigt" && EventList.Any(e => e.tblEventType.ProjectActivityId == item.pkId) == false) continue;

                            if (!GroupKeyValueList.ContainsKey(item.activityName))
                                GroupKeyValueList.Add(item.activityName, item.pkId);
                        }
                        break;
                    }
                default:
                    {
                        List<tblUsers> AllUsers = EventList.Select(usr => usr.tblUsers).ToList();

                        foreach (var eg in EmployeeGroupList)
                        {
                            if (AllUsers.FindIndex(e => e.FkEmployeeGroup == eg.pkId) != -1)
                            {
                                if (!GroupKeyValueList.ContainsKey(eg.name))
                                    GroupKeyValueList.Add(eg.name, eg.pkId);
                            }

                        }
                        break;
                    }
            }

            return GroupKeyValueList;
        }

        /// <summary>
        /// Returns the distinct users of the given events, sorted by last and then first name. It
        /// returns null only when the input itself is null.
        /// </summary>
        private List<tblUsers> GetUserFromEventList(IEnumerable<tblEvent> eventList)
        {
            if (eventList != null)
            {
                return eventList.Select(e => e.tblUsers).Distinct().OrderBy(u => u.LastName).ThenBy(u => u.FirstName).ToList();

            }

            return null;
        }

        /// <summary>
        /// Wraps one group's events: its users are derived from those events, and each user is then
        /// matched back to their own events within them.
        /// </summary>
        private ExcelSalaryListGroup GetExcelSalaryListGroupFromUserAndEventList(string groupName, string groupId, string groupType, List<tblEvent> eventList)
        {
            var excelSalaryListGroup = new ExcelSalaryListGroup
            {
                GroupName = groupName,
                GroupId = groupId,
                GroupType = groupType,
                Users = GenerateUserAndEventList(GetUserFromEventList(eventList), eventList)
            };

            return excelSalaryListGroup;
        }

        /// <summary>
        /// For sort codes "2" to "5", the group keys are computed from all events, but each group's
        /// events are filtered to the chosen station. A group can therefore end up with no users.
        /// </summary>
        public List<ExcelSalaryListGroup> GenerateGroupListFromEventList(string stationId, string stationName)
        {
            var excelSalaryList = new List<ExcelSalaryListGroup>();

            Dictionary<string, string> GroupKeyValueList = GetGroupListBySortOrder();

            // When a single station is chosen and sorting is by station, the groups are replaced
            // by that one station. Other sort orders keep their groups and filter events by station.
            if (stationId != "-1" && ddlOrderByIndex == "1")
            {
               // A single-entry dictionary replaces the computed station groups. The key is the
               // display name and the value is the id, matching GetGroupListBySortOrder.
               GroupKeyValueList= new Dictionary<string, string> {{stationName, stationId }};
            }
            // Employee-group sorting takes its own path, which applies the station filter itself.
            if (ddlOrderByIndex == "0")
            {
                excelSalaryList = GenerateExcelSalaryListGroupByEmployeeGroup(stationId);
                return excelSalaryList;
            }

            // The station filter is applied once here and shared by cases "2" to "5"; "-1" keeps
            // every event.
            var stationEvents = EventList.Where(e => stationId == "-1" || e.tblSchema.FkStationId == stationId).ToList();
            switch (ddlOrderByIndex)
            {
                case "1":
                    {
                        foreach (var item in GroupKeyValueList)
                        {
                            // Station grouping filters the unfiltered EventList by the group's
                            // station id. When a station was chosen, its single entry restricts
                            // the events to that station.
                            var events = EventList.Where(e => e.tblSchema.tblStation.pkId == item.Value).ToList();

                            excelSalaryList.Add(GetExcelSalaryListGroupFromUserAndEventList(item.Key, item.Value, "Kostnadsställe", events));

                        }
                        break;
                    }
                case "2":
                    {
                        foreach (var item in GroupKeyValueList)
                        {
                            var events = stationEvents.Where(e => e.tblSchema.pkId == item.Value).ToList();

                            excelSalaryList.Add(GetExcelSalaryListGroupFromUserAndEventList(item.Key, item.Value, "Schema", events));
                        }
                        break;
                    }
                case "3":
                    {
                        foreach (var item in GroupKeyValueList)
                        {
                            var events = stationEvents.Where(e => e.tblEventType.CustomerId == item.Value).ToList();

                            excelSalaryList.Add(GetExcelSalaryListGroupFromUserAndEventList(item.Key, item.Value, "Kund", events));
                        }
                        break;
                    }
                case "4":
                    {
                        foreach (var item in GroupKeyValueList)
                        {
                            var events = stationEvents.Where(e => e.tblEventType.ProjectId == item.Value).ToList();

                            excelSalaryList.Add(GetExcelSalaryListGroupFromUserAndEventList(item.Key, item.Value, "Projekt", events));
                        }
                        break;
                    }
                case "5":
                    {
                        foreach (var item in GroupKeyValueList)
                        {
                            var events = stationEvents.Where(e => e.tblEventType.ProjectActivityId == item.Value).ToList();

                            excelSalaryList.Add(GetExcelSalaryListGroupFromUserAndEventList(item.Key, item.Value, "Aktivitet", events));
                        }
                        break;
                    }
                default:
                    {
                        excelSalaryList = GenerateExcelSalaryListGroupByEmployeeGroup(stationId);
                        break;
                    }
            }

            return excelSalaryList;
        }

        #region Properties

        private List<tblUnionDealOBType> _ObTypes = null;
        /// <summary>
        /// OB types for the current union deal, fetched and filtered on first read and then cached.
        /// A null result from the manager becomes an empty list. The setter can replace or clear
        /// the cache; setting it to null causes a refetch on the next read.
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
                        _ObTypes = _ObTypes.Where(e => e.tblUnionDeal.pkId == unionDealId).ToList();
                }

                return _ObTypes;
            }
            set { _ObTypes = value; }
        }

        List<tblEvent> _EventList = null;
        /// <summary>
        /// Central cached query for the company's events in the report period. It drops events
        /// flagged isDeletedMappedToRepeater, users below level 100, schemas the current user does
        /// not own, and other union deals, then orders the rest by work start. The result is
        /// cached, so changing the dates, union deal or attested flag afterwards has no effect
        /// unless the setter clears the list.
        /// </summary>
        List<tblEvent> EventList
        {
            get
            {
                if (_EventList == null)
                {
                    _EventList = sm.GetEventFromDateIdAndCompanyForSalary(dateStart, dateEnd, IxbeDex.CurrentUser.CompanyId).Where(e => !e.isDeletedMappedToRepeater && e.tblUsers.UserLevel >= 100 && SchemaOwnerList.Contains(e.FkSchemaId) && e.FkUnionDealId == unionDealId).OrderBy(c => c.WorkStartDateTime).ToList();

                    // The attested filter is applied once, when the list is built, using the value
                    // onlyAttested has at that moment.
                    if (onlyAttested && _EventList != null)
                        _EventList = _EventList.Where(e => e.IsAttested).ToList();
                }

                return _EventList;
            }
            set { _EventList = value; }
        }

        private List<string> _SchemaOwnerList = null;

        /// <summary>
        /// Despite the name, the ids come from all of the company's schemas, not from events. An id
        /// is kept when IxbeDex.CurrentUser reports ownership of that schema. A null schema list
        /// gives an empty result, which in turn empties EventList.
        /// </summary>
        private List<string> GetOwnerListFromEventList()
        {
            var schemaList = new List<string>();

            var sList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);

            if (sList != null)
                {
                 foreach (tblSchema sch in sList)
                 {
                    if (IxbeDex.CurrentUser.IsOwnerSchema(sch.pkId))
                    {
                        schemaList.Add(sch.pkId);
                    }
                 }
            }
            return schemaList;
        }

        /// <summary>
        /// Cached once per instance; EventList reads it for every event it filters.
        /// </summary>
        private List<string> SchemaOwnerList
        {
            get
            {
                if (_SchemaOwnerList == null)
                {
                    _SchemaOwnerList = GetOwnerListFromEventList();
                }
                return _SchemaOwnerList;
            }
        }

        private List<tblStation> _StationList = null;
        /// <summary>
        /// The first entry uses id "-1", the same value the report methods treat as all stations.
        /// The distinct stations of the events follow it.
        /// </summary>
        private List<tblStation> StationList
        {
            get
            {
                if (_StationList == null)
                {
                    _StationList = new List<tblStation>();

                    _StationList.Add(new tblStation { pkId = "-1", name = " -- Alla kostnadsställen --" });

                    _StationList.AddRange(EventList.Select(e => e.tblSchema.tblStation).Distinct().ToList());

                }
                return _StationList;
            }
            set { _StationList = value; }
        }



        List<tblProjectActivity> _ProjectActivityList = null;
        /// <summary>
        /// All company activities, sorted by customer name and then project name, followed by a
        /// placeholder with id "Övrigt" for unspecified activity.
        /// </summary>
        List<tblProjectActivity> ProjectActivityList {
            get
            {
                if (_ProjectActivityList == null)
                {
                    _ProjectActivityList = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                        .OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).ToList();
                    _ProjectActivityList.Add(new tblProjectActivity { pkId = "Övrigt", activityName = "Ej specificerat" });
                }
                return _ProjectActivityList;
            }
        }
        List<tblProject> _ProjectList = null;
        /// <summary>
        /// Company projects sorted by customer and then project name, with the "Övrigt" placeholder
        /// appended last.
        /// </summary>
        List<tblProject> ProjectList {
            get
            {
                if (_ProjectList == null)
                {
                   _ProjectList = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId)
                       .OrderBy(c => c.tblCustomer.customerName).ThenBy(c => c.projectName).ToList();
                    _ProjectList.Add(new tblProject { pkId = "Övrigt", projectName = "Ej specificerat" });
                }

                return _ProjectList;
            }
        }
        List<tblCustomer> _CustomerList = null;
        /// <summary>
        /// Company customers sorted by name, with the "Övrigt" placeholder appended last.
        /// </summary>
        List<tblCustomer> CustomerList
        {
            get
            {
                if (_CustomerList == null)
                {
                    _CustomerList = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.customerName).ToList();
                    _CustomerList.Add(new tblCustomer { pkId = "Övrigt", customerName = "Ej specificerat" });

                }
                return _CustomerList;
            }
        }

        #endregion

        #region AllAbsenceTypes

        private List<tblAbsence> _allAbsenceTypes = null;
        /// <summary>
        /// Absence types from SchemaManager, fetched on first read and then cached.
        /// </summary>
        private List<tblAbsence> AllAbsenceTypes
        {
            get
            {
                if (_allAbsenceTypes == null)
                {
                    _allAbsenceTypes = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllAbsenceTypes();
                }

                return _allAbsenceTypes;
            }
        }
        #endregion

        List<tblEmployeeGroup> _EmployeeGroupList = null;
        /// <summary>
        /// The distinct employee groups of the company's non-internal users, sorted by name. This
        /// list fixes both which employee groups can appear in the report and their order.
        /// </summary>
        private List<tblEmployeeGroup> EmployeeGroupList
        {
            get
            {
                if (_EmployeeGroupList == null)
                {
                    _EmployeeGroupList = UserList.Select(e=>e.tblEmployeeGroup).Distinct().OrderBy(e=>e.name).ToList();
                }
                return _EmployeeGroupList;
            }
        }     


        #region
        private List<tblUsers> _UserList = null;
        /// <summary>
        /// Company users whose employee group is not internal, fetched once through UserManger with
        /// an empty second argument.
        /// </summary>
        private List<tblUsers> UserList
        {
            get {
                if (_UserList == null)
                {
                    UserManger um = new UserManger();
                    _UserList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(e => e.tblEmployeeGroup.isInternal == false).ToList();
                }
                return _UserList;
            }
        }


        #endregion
    }
}
