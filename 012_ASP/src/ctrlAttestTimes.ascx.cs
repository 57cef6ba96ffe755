/*
 * Builds a view of work times for attestation over a date range (the current month by default),
 * grouped by employee group, station or schema. DateStart and DateEnd are set by a "setDate"
 * postback through SetDate or by the order-by radio handler, and then LoadData picks the grouping
 * and data-binds the whole control. Lazily cached properties load users, schemas, stations, events
 * and staff-timer entries once per request. Staff-timer entries are turned into synthetic events,
 * merged with the real ones, then narrowed by user level and by hidden-field filters. The public
 * helpers share mutable state (CurrentGroupId, the current station or schema id, and the
 * per-heading user list), so GetTitle or SetCurrentStation must run before the helpers that read
 * it for the same heading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_reports_ctrlAttestTimes : System.Web.UI.UserControl, IPostBackEventHandler
{
    /// <summary>
    /// First day of the current month, replaced by the posted dates in SetDate or the order-by
    /// handler. The lazy event and staff-timer lists read it on first access, so it must be final
    /// before they load.
    /// </summary>
    public DateTime DateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
    /// <summary>
    /// Last day of the current month: the 1st plus one month minus one day, e.g. the 30th in a
    /// 30-day month. Page_Load and SetDate pull it back to today when it lies in the future.
    /// </summary>
    public DateTime DateEnd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);
    /// <summary>
    /// Set to "1" for station order and "0" for employee-group order; schema order leaves it
    /// unchanged.
    /// </summary>
    public string DdlOrderByIndex = "0";
    public string CurrentGroupId = "";
    /// <summary>
    /// Holds bool.ToString() of the show-attested radio, so "True" or "False" after LoadData, while
    /// the initial value is lower-case "false".
    /// </summary>
    public string ShowAttested = "false";
    /// <summary>
    /// Set only by LoadData. SetCurrentStation and TitleHasUsers branch on these flags, whereas
    /// GetUserHasTimesForAttest and GetTitle read the radio buttons directly.
    /// </summary>
    public bool IsStationSort;
    public bool IsSchemaSort;

    /// <summary>
    /// Runs on every request before postback event handlers, so the text boxes get the field
    /// defaults here, and SetDate or the order-by handler overwrite them afterwards.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // The attest area is only ever made visible here; when neither company flag is set, both
        // placeholders keep their markup state.
        if (IxbeDex.CurrentCompany.DisplayStaffTimer || IxbeDex.CurrentCompany.DisplayTimeReport)
        {
            phAttestTimes.Visible = true;
            phNoAccessAttestTimes.Visible = false;
        }
        
        // E.g. on the 10th, the default end (last day of the month) becomes the 10th, so the range
        // never reaches past today.
        if (DateEnd > DateTime.Now.Date)
            DateEnd = DateTime.Now.Date;

        tbDateStart.Text = DateStart.ToString("yyyy-MM-dd");
        tbDateEnd.Text = DateEnd.ToString("yyyy-MM-dd");

        
        // The empty-list placeholder shows only on the first GET; any postback hides it, and a
        // failed date parse in SetDate shows it again.
        if (!Page.IsPostBack)
            phEmptyList.Visible = true;
        else
            phEmptyList.Visible = false;

        // These two repeaters bind on every load; EmployeeGroupList covers all company users, not
        // the access-filtered list.
        repEmployeeGroup.DataSource = EmployeeGroupList;
        repEmployeeGroup.DataBind();
        
        repStationGroup.DataSource = StationList;
        repStationGroup.DataBind();
    }

    /// <summary>
    /// Returns a CSS display value: "list-item" when the company shows the time bank, otherwise
    /// "none".
    /// </summary>
    public string IsTimeBankEnabled()
    {
        return IxbeDex.CurrentCompany.DisplayTimeBank ? "list-item" : "none";
    }

    /// <summary>
    /// Chooses the grouping from the radio buttons and points both group repeaters at the same
    /// list, then binds the whole control. Employee groups come from UserEmployeeGroup sorted by
    /// name, and the final else covers schema order.
    /// </summary>
    private void LoadData()
    {
        ShowAttested = rbShowAttested.Checked.ToString();
        
        if (rbOrderByPersGroup.Checked)
        {
            IsStationSort = false;
            repFilterGroups.DataSource = UserEmployeeGroup.OrderBy(e => e.name).ToList();
            repGroups.DataSource = UserEmployeeGroup.OrderBy(e => e.name).ToList();
        }
        else if (rbOrderByStation.Checked)
        {
            IsStationSort = true;
            repFilterGroups.DataSource = StationList;
            repGroups.DataSource = StationList;
        }
        else
        {
            IsSchemaSort = true;
            repFilterGroups.DataSource = SchemaList;
            repGroups.DataSource = SchemaList;
        }

        // Binding the whole control re-binds child controls too, so any lazily loaded list first
        // read during binding uses the current DateStart and DateEnd.
        this.DataBind();

    }

    #region 'Data' methods

    List<tblEmployeeGroup> _employeeGroupList;
    /// <summary>
    /// Distinct employee groups of every company user, inactive ones included, sorted by name and
    /// cached for the request.
    /// </summary>
    public List<tblEmployeeGroup> EmployeeGroupList
    {
        get
        {
            if (_employeeGroupList == null)
                _employeeGroupList = UserList.Select(e => e.tblEmployeeGroup).Distinct().OrderBy(e => e.name).ToList();
            return _employeeGroupList;
        }
    }

    /// <summary>
    /// Active users of one group, taken from the access-filtered list, so a level-400 user only
    /// gets users from groups they administer.
    /// </summary>
    public List<tblUsers> GetUsersByGroupId(string groupId)
    {
        return FilteredUserListByAccess.Where(c => c.tblEmployeeGroup.pkId == groupId).Where(d => d.IsActive).ToList();
    }

    private List<tblUsers> _filteredUserListByAccess;
    /// <summary>
    /// Cached result of GetFilteredUserListByAccess. A null result is replaced by an empty list so
    /// callers can query it directly, and the setter lets callers replace the cache.
    /// </summary>
    public List<tblUsers> FilteredUserListByAccess
    {
        get
        {
            if (_filteredUserListByAccess == null)
            {
                _filteredUserListByAccess = GetFilteredUserListByAccess();
                if (_filteredUserListByAccess == null)
                    _filteredUserListByAccess = new List<tblUsers>();
            }
            return _filteredUserListByAccess;
        }
        set { _filteredUserListByAccess = value; }
    }

    /// <summary>
    /// Users at level 400 are narrowed to active users whose employee group matches one of that
    /// user's employee-group admin entries. Every other level gets the full company list, inactive
    /// users included.
    /// </summary>
    public List<tblUsers> GetFilteredUserListByAccess()
    {
        var u = UserList;
        if (IxbeDex.CurrentUser.User.UserLevel == 400)
        {
            var currBoosUser = u.FirstOrDefault(u1 => u1.pkId == IxbeDex.CurrentUser.User.pkId);
                // Pairs each user with each admin entry and keeps the matching pairs, so a user
                // appears once per admin entry carrying their group id. With no admin entries the
                // result is empty.
                u = u.SelectMany(u1 => currBoosUser.tblEmployeeGroupUserAdmins,
                                   (u1, e) => new { u = u1, e }).Where(
                                       a => a.u.FkEmployeeGroup == a.e.FkEmployeeGroupId && a.u.IsActive).Select(
                                           a => a.u).ToList();
        }
        return u;
    }


    public string TimeIsAttested()
    {
        string eventId = "";
        if (string.IsNullOrWhiteSpace(eventId))
            return "none";

        var e = Ixnerix.BusinessLogic.SchemaManager.Instance.RetriveEvent(eventId);
        if (!e.IsAttested)
            return "none";
        else
            return "block";
    }

    string _currentStation;
    /// <summary>
    /// Holds a station id in station order and a schema id in schema order, as set by
    /// SetCurrentStation.
    /// </summary>
    public string CurrentStation
    {
        get
        {
            return _currentStation;
        }
        set
        {
            _currentStation = value;
        }
    }

    /// <summary>
    /// Stores pkId as the current station or schema only when it exists in the list for the active
    /// sort; unknown ids and employee-group order keep the previous value. Returns an empty string,
    /// so it adds no text if its result is rendered.
    /// </summary>
    public string SetCurrentStation(string pkId)
    {
        if (IsStationSort)
        {
            var station = StationList.FirstOrDefault(e => e.pkId == pkId);
            if (station != null)
                _currentStation = station.pkId;
        }
        else if (IsSchemaSort)
        {
            var sche = SchemaList.FirstOrDefault(e => e.pkId == pkId);
            if (sche != null)
                _currentStation = sche.pkId;
        }
        return "";
    }

    /// <summary>
    /// Level 500 and above search all company schemas, lower levels only the schemas they own;
    /// returns the ids of the schemas on the given station.
    /// </summary>
    List<string> GetSchemaListFromStationId(string stationId)
    {
        var schemas = IxbeDex.CurrentUser.User.UserLevel >= 500 ? SchemaList : OwnerList;
        return schemas.Where(s => s.FkStationId == stationId).Select(s => s.pkId).ToList();
    }

    /// <summary>
    /// True when the user has at least one event of classification 0, 5 or 10 in the current
    /// station or schema, counting attested events only when the show-attested radio is on. In
    /// employee-group order no station or schema filter applies.
    /// </summary>
    public bool GetUserHasTimesForAttest(string userId)
    {
        var AttesterList = EventList.Where(e => e.FkUserId == userId).ToList();
        if (rbOrderByStation.Checked)
            AttesterList = AttesterList.Where(e => GetSchemaListFromStationId(CurrentStation).Contains(e.FkSchemaId)).ToList();
        else if (rbOrderBySchema.Checked)
            AttesterList = AttesterList.Where(e => e.FkSchemaId == CurrentStation).ToList();

        // Returns early when the user has no events in scope, before the classification and
        // attested checks run.
        if (AttesterList.Count == 0)
            return false;

        AttesterList = AttesterList.Where(e => (e.tblEventType.tblEventTypeClassification.pkId == 0 || 
                                                e.tblEventType.tblEventTypeClassification.pkId == 5||
                                                e.tblEventType.FkEventTypeClassificationId == 10)).ToList();

        // With attested times hidden, any event that has an attested-time row is dropped.
        if (!rbShowAttested.Checked)
            AttesterList = AttesterList.Where(e => e.tblAttestedTimes.Count == 0).ToList();

        return AttesterList.Count > 0;
    }

    #endregion

    #region 'Control' methods

    /// <summary>
    /// Handles custom postbacks whose argument has the form "name:value". Anything without exactly
    /// one colon is ignored, and only the name "setDate" does something; the value part is unused.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument))
            return;

        string[] parameters = eventArgument.Split(':');
        if (parameters.Length != 2)
            return;

        if (parameters[0] == "setDate")
            SetDate();
    }

    /// <summary>
    /// Reads the raw posted values from Request.Form because postback events run after Page_Load,
    /// which has already replaced the text boxes' Text with the field defaults.
    /// </summary>
    void SetDate()
    {
        string startDate = Request.Form[tbDateStart.UniqueID];
        string endDate = Request.Form[tbDateEnd.UniqueID];

        // Both dates must parse. If the start fails, && skips parsing the end, and the else branch
        // only shows the empty-list placeholder without binding data.
        if (DateTime.TryParse(startDate, out DateStart) && DateTime.TryParse(endDate, out DateEnd))
        {
            // The end is capped at today and the start at the end; e.g. a start on the 20th and an
            // end on the 15th gives a one-day range on the 15th.
            if (DateEnd > DateTime.Now.Date)
                DateEnd = DateTime.Now.Date;

            if (DateStart > DateEnd)
                DateStart = DateEnd;

            tbDateStart.Text = DateStart.ToString("yyyy-MM-dd");
            tbDateEnd.Text = DateEnd.ToString("yyyy-MM-dd");

            LoadData();
        }
        else
        {
            phEmptyList.Visible = true;
        }
    }
    #endregion

    /// <summary>
    /// Sets CurrentGroupId and fills _userListFromGroup for the heading's group, station or schema.
    /// Returns the name with an icon's HTML in front, or an empty string when that list is empty.
    /// In employee-group order GetUserList returns this list, so GetTitle must run first for the
    /// same pkId.
    /// </summary>
    public string GetTitle(string pkId, string name)
    {
        CurrentGroupId = pkId;
        if (rbOrderByPersGroup.Checked)
        {
            // Uses the whole company list, so inactive users are included and the access filter is
            // not applied here.
            _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId).ToList();
            name = "<i class='L sprite-big sprite-big-group' style='margin-right:10px'></i>" + name;
        }
        else if (rbOrderBySchema.Checked)
        {
            // UserListFromEventsForSchema reads CurrentGroupId, which was set at the top of this
            // method.
            _userListFromGroup = UserListFromEventsForSchema.ToList();
            name = "<i class='L sprite-big sprite-big-calendar_view_month' style='margin-right:10px'></i>" + name;
        }
        else
        {
            _userListFromGroup = UserListFromEventsForStation.ToList();
            name = "<i class='L sprite-big sprite-big-coins' style='margin-right:10px'></i>" + name;
        }
        if (!_userListFromGroup.Any())
            name = "";
        return name;
    }

    /// <summary>
    /// Records the order index, reparses the dates from the text boxes (falling back to the current
    /// month if either fails) and reloads.
    /// </summary>
    protected void rbOrderBy_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbOrderByStation.Checked)
            DdlOrderByIndex = "1";
        else if (rbOrderByPersGroup.Checked)
            DdlOrderByIndex = "0";

        if (!DateTime.TryParse(tbDateStart.Text, out DateStart) || !DateTime.TryParse(tbDateEnd.Text, out DateEnd))
        {
            // The fallback is the first and last day of the current month; unlike SetDate, the end
            // is not capped at today here.
            DateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            DateEnd = DateStart.AddMonths(1).AddDays(-1);
        }

        LoadData();
    }

    #region 'Smörgastårta' methods
    /// <summary>
    /// True when at least one event of classification 0, 5 or 10 falls under the heading, with
    /// attested events excluded unless the show-attested radio is on. In station and schema sort
    /// the pkId argument is ignored and CurrentStation decides, so SetCurrentStation must have run
    /// for the heading first.
    /// </summary>
    public bool TitleHasUsers(string pkId)
    {
        List<tblEvent> result;
        int eventCount;
        bool A = rbShowAttested.Checked;
        if (IsStationSort)
        {
             if (A) // Show
                 result = EventList.Where(e => GetSchemaListFromStationId(CurrentStation).Contains(e.FkSchemaId)).ToList();
             else  // Hide
                 result = EventList.Where(e => GetSchemaListFromStationId(CurrentStation).Contains(e.FkSchemaId) && e.tblAttestedTimes.Count < 1).ToList();
            
             eventCount = result.Count(ex => ex.tblEventType.tblEventTypeClassification.pkId == 0 || 
                                             ex.tblEventType.tblEventTypeClassification.pkId == 5 ||
                                             ex.tblEventType.FkEventTypeClassificationId == 10);
        }
        else if (IsSchemaSort)
        {
            if (A) // Show
                result = EventList.Where(e => e.FkSchemaId == CurrentStation).ToList();
            else  // Hide
                result = EventList.Where(e => e.FkSchemaId == CurrentStation && e.tblAttestedTimes.Count < 1).ToList();

            eventCount = result.Count(ex => ex.tblEventType.tblEventTypeClassification.pkId == 0 ||
                                             ex.tblEventType.tblEventTypeClassification.pkId == 5 ||
                                             ex.tblEventType.FkEventTypeClassificationId == 10);
        }
        else
        {
            // Employee-group order matches on the group of the event's user and applies the
            // classification filter inside the query; events without a user are skipped.
            if (A) // Show
                result = EventList.Where(e => e.tblUsers != null && e.tblUsers.FkEmployeeGroup == pkId && 
                    (e.tblEventType.tblEventTypeClassification.pkId == 0 || 
                     e.tblEventType.tblEventTypeClassification.pkId == 5 || 
                     e.tblEventType.FkEventTypeClassificationId == 10)).ToList();
            else  // Hide
                result = EventList.Where(e =>
                    e.tblUsers != null && (e.tblUsers.FkEmployeeGroup == pkId && 
                    (e.tblEventType.tblEventTypeClassification.pkId == 0 || 
                     e.tblEventType.tblEventTypeClassification.pkId == 5 || 
                     e.tblEventType.FkEventTypeClassificationId == 10) && 
                     e.tblAttestedTimes != null)
                    && e.tblAttestedTimes.Count < 1).ToList();

            eventCount = result.Count();
        }
        if (eventCount < 1)
            return false;

        return true;
    }

    /// <summary>
    /// Level 500 and above see all merged events; lower levels keep only events whose schema they
    /// own.
    /// </summary>
    List<tblEvent> GetEventListWithOwner()
    {
        if (IxbeDex.CurrentUser.User.UserLevel >= 500)
            return MergedEventList;
        else
            return RemoveEventsWhereUserIsNotSchemaOwner(MergedEventList);
    }

    /// <summary>
    /// Returns the station id of a company schema, or an empty string when the schema is not in
    /// SchemaList.
    /// </summary>
    public string GetStationIdFromSchemaId(string schemaId)
    {
        var o = SchemaList.FirstOrDefault(s => s.pkId == schemaId);

        if (o != null)
            return o.FkStationId;

        return "";
    }

    List<tblEvent> RemoveEventsWhereUserIsNotSchemaOwner(IEnumerable<tblEvent> list)
    {
        return list.Where(evt => OwnerList.Select(schema => schema.pkId).Contains(evt.FkSchemaId)).ToList();
    }

    /// <summary>
    /// Company schemas that the current user owns, as decided by IsOwnerSchema.
    /// </summary>
    List<tblSchema> GetOwnerListFromSchemaList()
    {
        return SchemaList.Where(schema => IxbeDex.CurrentUser.IsOwnerSchema(schema.pkId)).ToList();
    }
    #endregion


    #region Properties

    List<tblSchema> _ownerList;
    /// <summary>
    /// Cached for the request. Below level 500 it limits both the event list and the
    /// station-to-schema lookup.
    /// </summary>
    public List<tblSchema> OwnerList
    {
        get
        {
            if (_ownerList == null)
                _ownerList = GetOwnerListFromSchemaList();
            return _ownerList;
        }
    }


    List<string> _eventIdList;
    List<tblEvent> _eventAndStaffTimerList;
    /// <summary>
    /// Builds its list once per request. Staff-timer entries whose FkEventType matches no loaded
    /// event id, and whose user is in UserList, become synthetic events placed ahead of the real
    /// events. Later calls return the cached list whatever arguments they get, and a null eventList
    /// leaves the list unbuilt.
    /// </summary>
    public List<tblEvent> GenerateEventListFromEventListAndStaffTimerList(List<tblEvent> eventList, List<tblStaffTime> staffTimerList)
    {
        if (_eventAndStaffTimerList == null && eventList != null)
        {
            _eventAndStaffTimerList = new List<tblEvent>();
            _eventIdList = eventList.Select(e => e.pkId).ToList();

            if (staffTimerList != null)
            {
                var items = staffTimerList.Where(e => !_eventIdList.Contains(e.FkEventType)).ToList();
                foreach (var item in items)
                {
                    var user = UserList.FirstOrDefault(e => e.pkId == item.FkUserId);

                    if (user != null)
                    {
                        // The synthetic event gets a new GUID id and a schema stub carrying the
                        // station id from SchemaList. Its times of day come from the desired
                        // in/out values (midnight when missing), its classification is 10, and its
                        // date is taken from DateIn, else from DateInDesired.
                        var r = new tblEvent
                            {
                                pkId = Guid.NewGuid().ToString(),
                                tblSchema = new tblSchema { pkId = item.tblSchema.pkId, tblStation = new tblStation { pkId = GetStationIdFromSchemaId(item.tblSchema.pkId) } },
                                tblEventType = new tblEventType
                            {
                                TimeStart = item.DateInDesired.HasValue ? item.DateInDesired.Value.TimeOfDay : new TimeSpan(),
                                TimeEnd = item.DateOutDesired.HasValue ? item.DateOutDesired.Value.TimeOfDay : new TimeSpan(),
                                tblEventTypeClassification = new tblEventTypeClassification { pkId = 10 }
                            },
                                tblUsers = user,
                                dateStart = item.DateIn.HasValue ? item.DateIn.Value.Date : item.DateInDesired.Value.Date
                            };

                        // Points the staff-timer entry's event reference at the synthetic event's
                        // key, linking the two by id.
                        item.tblEventReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEvent", "pkId", r.pkId);
                        try
                        {
                            _eventAndStaffTimerList.Add(r);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }

            }
            _eventAndStaffTimerList.AddRange(eventList);
        }

        return _eventAndStaffTimerList;
    }

    List<tblSchema> _schemaList;
    /// <summary>
    /// All schemas of the current company, cached for the request.
    /// </summary>
    public List<tblSchema> SchemaList
    {
        get
        {
            if (_schemaList == null)
                _schemaList = Ixnerix.BusinessLogic.SchemaManager.Instance.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            return _schemaList;
        }
    }

    List<tblEvent> _fullEventList;
    /// <summary>
    /// Company events from DateStart to DateEnd, limited to classification 0, 5 or 10. Cached on
    /// first read, so a later date change in the same request does not reload it.
    /// </summary>
    public List<tblEvent> FullEventList
    {
        get
        {
            if (_fullEventList == null)
                _fullEventList = Ixnerix.BusinessLogic.SchemaManager.Instance
                .GetEventFromDateIdAndCompanyForAttest(DateStart, DateEnd, IxbeDex.CurrentUser.CompanyId)
                .Where(e => e.tblEventType.tblEventTypeClassification.pkId == 0 || e.tblEventType.tblEventTypeClassification.pkId == 5 || e.tblEventType.FkEventTypeClassificationId == 10).ToList();
            return _fullEventList;
        }

    }

    List<tblEvent> _mergedEventList;
    /// <summary>
    /// Starts from the merged events and optionally narrows them by the hidden fields. A value that
    /// is blank or "-1" means no filter; otherwise it must equal the event's user id or its
    /// schema's station id.
    /// </summary>
    public List<tblEvent> MergedEventList
    {
        get
        {
            if (_mergedEventList == null)
            {
                _mergedEventList = GenerateEventListFromEventListAndStaffTimerList(FullEventList, StaffTimerList);

                if (!string.IsNullOrWhiteSpace(hfUserAttest.Value) && hfUserAttest.Value != "-1")
                    _mergedEventList = _mergedEventList.Where(l => l.FkUserId == hfUserAttest.Value).ToList();

                if (!string.IsNullOrWhiteSpace(hfStationAttest.Value) && hfStationAttest.Value != "-1")
                    _mergedEventList = _mergedEventList.Where(l => l.tblSchema.FkStationId == hfStationAttest.Value).ToList();

            }
            return _mergedEventList;
        }
    }

    List<tblEvent> _eventList;
    public List<tblEvent> EventList
    {
        get
        {
            if (_eventList == null)
            {
                // Only a future end date triggers this, and it becomes tomorrow at midnight; e.g.
                // on the 10th an end on the 30th becomes the 11th. The event lists loaded next use
                // the new end unless they are already cached.
                if (DateEnd > DateTime.Now)
                    DateEnd = DateTime.Now.AddDays(1).Date;
                _eventList = GetEventListWithOwner();
            }
            return _eventList;
        }
        set
        {
            _eventList = value;
        }
    }

    List<tblStaffTime> _staffTimerList;
    /// <summary>
    /// Staff-timer entries of the company between the date parts of DateStart and DateEnd, cached
    /// for the request.
    /// </summary>
    public List<tblStaffTime> StaffTimerList
    {
        get
        {
            if (_staffTimerList == null)
                _staffTimerList = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId, DateStart.Date, DateEnd.Date);
            return _staffTimerList;
        }
    }

    List<tblEmployeeGroup> _userEmployeeGroup;
    /// <summary>
    /// Employee groups of the company that have users; employee-group order in LoadData binds
    /// these.
    /// </summary>
    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllEmployeeGroupsByCompanyIdHavingUsers(IxbeDex.CurrentUser.CompanyId);
            return _userEmployeeGroup;
        }
    }

    /// <summary>
    /// User list for the heading being rendered, written by GetTitle and GetUserList.
    /// </summary>
    List<tblUsers> _userListFromGroup;

    List<tblUsers> _userList;
    /// <summary>
    /// All company users, cached for the request; the base for the access, group and event-based
    /// user lists.
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                UserManger usmg = new UserManger();
                _userList = usmg.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            }
            return _userList;
        }
    }

    List<string> _userIdListFromEvents;
    List<tblUsers> _userListFromEvents;
    /// <summary>
    /// Users with at least one event in EventList, cached for the request.
    /// </summary>
    public List<tblUsers> UserListFromEvents
    {
        get
        {
            if (_userListFromEvents == null)
            {
                _userIdListFromEvents = EventList.Select(u => u.FkUserId).Distinct().ToList();
                _userListFromEvents = UserList.Where(u => _userIdListFromEvents.Contains(u.pkId)).ToList();
            }
            return _userListFromEvents;
        }
    }

    List<tblUsers> _userListFromEventsForStation;
    /// <summary>
    /// Recomputed on every read for the station in CurrentGroupId. It overwrites
    /// _userIdListFromEvents, which the schema and general user lists also write to.
    /// </summary>
    public List<tblUsers> UserListFromEventsForStation
    {
        get
        {
            _userIdListFromEvents = EventList.Where(u => u.tblSchema.FkStationId == CurrentGroupId).Select(u => u.FkUserId).Distinct().ToList();
            _userListFromEventsForStation = UserList.Where(u => _userIdListFromEvents.Contains(u.pkId)).ToList();
            return _userListFromEventsForStation;
        }
    }

    List<tblUsers> _userListFromEventsForSchema;
    /// <summary>
    /// Works like the station variant but matches events whose schema id equals CurrentGroupId.
    /// </summary>
    public List<tblUsers> UserListFromEventsForSchema
    {
        get
        {
            _userIdListFromEvents = EventList.Where(u => u.FkSchemaId == CurrentGroupId).Select(u => u.FkUserId).Distinct().ToList();
            _userListFromEventsForSchema = UserList.Where(u => _userIdListFromEvents.Contains(u.pkId)).ToList();
            return _userListFromEventsForSchema;
        }
    }

    List<tblStation> _stationList;
    /// <summary>
    /// Company stations sorted by name, cached for the request.
    /// </summary>
    public List<tblStation> StationList
    {
        get
        {
            if (_stationList == null)
                _stationList = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).ToList();
            return _stationList;
        }
    }

    /// <summary>
    /// Sets CurrentGroupId. In employee-group order it returns the list GetTitle last built;
    /// otherwise it recomputes the station or schema user list and stores it in _userListFromGroup
    /// as well.
    /// </summary>
    public List<tblUsers> GetUserList(string pkId)
    {
        CurrentGroupId = pkId;
        if (rbOrderByPersGroup.Checked)
            return _userListFromGroup;
        else if (rbOrderByStation.Checked)
            return _userListFromGroup = UserListFromEventsForStation;
        else
            return _userListFromGroup = UserListFromEventsForSchema;
    }



    /// <summary>
    /// Returns "true" or "false" as text, from the company's flex-saldo setting.
    /// </summary>
    public string UseFlex()
    {
        return Ixnerix.BusinessLogic.CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Ixnerix.Common.Constants.CompanySettings.UseFlexSaldo) ? "true" : "false";
    }
    #endregion




}
