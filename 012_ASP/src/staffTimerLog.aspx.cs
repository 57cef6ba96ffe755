/*
 * Builds a staff time-clock log for the current user's company. It reads a station id and a date
 * range from the query string, loads the company's time records for that range, and keeps only
 * records whose schema the user may view. Each record is split into check-in and check-out events,
 * which are sorted and bound to the repeater; if there are none, a no-events placeholder is shown
 * instead. Schema visibility is worked out once per request and cached in fields. The repeater's
 * helper methods, especially GetCurrentDate, depend on the events arriving in the sorted order
 * built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic.StaffTimer;
using Ixnerix.BusinessLogic;

public partial class Ajax_stafftimer_staffTimerLog : System.Web.UI.Page
{
    /// <summary>
    /// Schema and station source for CheckSchemaList and LoadStationList.
    /// </summary>
    private SchemaManager sm = SchemaManager.Instance;
    public string stationId = "";
    /// <summary>
    /// When the query value is missing or cannot be parsed, dateStart and dateEnd stay at
    /// DateTime.MinValue and are passed to the data query as they are.
    /// </summary>
    public DateTime dateStart;
    public DateTime dateEnd;

    /// <summary>
    /// Date of the last header row written by GetCurrentDate. It starts at DateTime.MinValue, so
    /// the first real event date differs from it and gets a header.
    /// </summary>
    private DateTime currentDate;

    private List<tblStaffTime> _StaffTimerListByStation;
    private List<tblStaffTime> _StaffTimerList;
    private List<string> _StrippedSchemaStringList;
    private List<tblStation> _StrippedStationList;
    private List<tblSchema> _StrippedSchemaList;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The query strings must be read first, because StaffTimerList uses dateStart and dateEnd,
        // and the station filter uses stationId.
        GetQueryStrings();
        LoadListBasedOnPermissions();
    }

    private void GetQueryStrings()
    {
        stationId = Request.QueryString["stationid"];
        string querydateStart = Request.QueryString["datestart"];
        string querydateEnd = Request.QueryString["dateend"];
        if (!String.IsNullOrEmpty(querydateStart))
            DateTime.TryParse(querydateStart, out dateStart);

        if (!String.IsNullOrEmpty(querydateEnd))
            DateTime.TryParse(querydateEnd, out dateEnd);
    }

    private List<StaffTimerEvent> GenerateListFromStaffTimeList(List<tblStaffTime> staffTimeList)
    {
        List<StaffTimerEvent> _StaffTimerEventList = new List<StaffTimerEvent>();
        foreach (tblStaffTime item in staffTimeList)
        {
            _StaffTimerEventList.AddRange(GenerateStaffTimerEvent(item));
        }
        // Newest day first, and within a day by time ascending. For example, events on the 1st at
        // 17:00, the 2nd at 16:00 and the 2nd at 08:00 come out as 2nd 08:00, 2nd 16:00, 1st
        // 17:00. A check-out on a later day than its check-in is listed under its own day.
        return _StaffTimerEventList.OrderByDescending(e => e.date).ThenBy(e => e.datetime).ToList();
    }

    /// <summary>
    /// Returns zero, one or two events per record. Only the check-in event carries fkStaffItemId.
    /// item.tblSchema is dereferenced without a check, which relies on StaffTimerList having
    /// already dropped records without a schema.
    /// </summary>
    private List<StaffTimerEvent> GenerateStaffTimerEvent(tblStaffTime item)
    {
        List<StaffTimerEvent> _tempRetList = new List<StaffTimerEvent>();
        if (item.DateIn.HasValue)
        {
            StaffTimerEvent eIn = new StaffTimerEvent();
            eIn.date = item.DateIn.Value.Date;
            eIn.datetime = item.DateIn.Value;
            eIn.user = item.tblUsers;
            eIn.isLogOut = false;
            eIn.schema = item.tblSchema;
            eIn.station = item.tblSchema.tblStation;
            eIn.fkStaffItemId = item.pkId;
            _tempRetList.Add(eIn);
        }
        if (item.DateOut.HasValue)
        {
            StaffTimerEvent eOut = new StaffTimerEvent();
            eOut.date = item.DateOut.Value.Date;
            eOut.datetime = item.DateOut.Value;
            eOut.user = item.tblUsers;
            eOut.isLogOut = true;
            eOut.schema = item.tblSchema;
            eOut.station = item.tblSchema.tblStation;

            _tempRetList.Add(eOut);
        }
        return _tempRetList;
    }

    private void LoadListBasedOnPermissions()
    {
        List<StaffTimerEvent> _tempList = new List<StaffTimerEvent>();
        // An empty value or "alla" means all stations, so records are limited only to visible
        // schemas. Any other value is treated as one station's pkId.
        if (String.IsNullOrEmpty(stationId) || stationId == "alla")
            _tempList = GenerateListFromStaffTimeList(StaffTimerList.Where(e => StrippedSchemaStringList.Contains(e.tblSchema.pkId)).ToList());
        else
            _tempList = GenerateListFromStaffTimeList(StaffTimerListByStation);

        // The list is built by ToList and cannot be null here, so only an empty result switches to
        // the placeholder.
        if (_tempList != null && _tempList.Count > 0)
        {
            phNoEventsLoaded.Visible = false;
            phStaffTimerList.Visible = true;
            repLogg.DataSource = _tempList;
            repLogg.DataBind();
        }
        else
        {
            phNoEventsLoaded.Visible = true;
            phStaffTimerList.Visible = false;
        }
    }

    public string GetStationName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.tblStation.name;
        return "";
    }

    public string GetCurrentDate(StaffTimerEvent evt)
    {
        // A header row is emitted only when the date changes from the previous event. Because the
        // list is sorted by day, each day gets exactly one header above its events.
        if (currentDate != evt.date)
        {
            currentDate = evt.date;
            // Both the short date and the weekday name ("dddd") are formatted with the current
            // culture.
            return "<tr class='eventdate'><td colspan='4'><b>" + evt.date.ToShortDateString() + "</b> (" + evt.date.ToString("dddd") + ")</td></tr>";
        }
        return "";
    }

    public string GetLogInOrOutIndicator(StaffTimerEvent evt)
    {
        if (evt.isLogOut)
            return "<span class='sprite sprite-door_out L' title='ut'></span> Ut";
        else
            return "<span class='sprite sprite-stopwatch_start L' title='in'></span> In";
    }

    public string GetTimeFromStaffTimerEventDate(StaffTimerEvent evt)
    {
        return evt.datetime.ToString("HH:mm");
    }

    public string GetSchemaName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.name;
        return "";
    }

    public string GetUserPersNr(tblStaffTime item)
    {
        // tblUsers is dereferenced directly, so a record without a user would throw here and in
        // GetUsersFullName.
        if (!String.IsNullOrEmpty(item.tblUsers.PersonalNumber))
            return item.tblUsers.PersonalNumber;
        return "";
    }

    public string GetUsersFullName(tblStaffTime item)
    {
        return item.tblUsers.FullName;
    }

    public List<tblStaffTime> StaffTimerListByStation
    {
        get
        {
            if (_StaffTimerListByStation == null)
            {
                // A record is kept only when it matches the station and its schema is also in the
                // user's visible set. Built on the first read and cached for the request.
                _StaffTimerListByStation = StaffTimerList.Where(e => e.tblSchema.tblStation.pkId == stationId && StrippedSchemaStringList.Contains(e.tblSchema.pkId)).ToList();
                if (_StaffTimerListByStation == null)
                    _StaffTimerListByStation = new List<tblStaffTime>();
            }
            return _StaffTimerListByStation;
        }
        set
        {
            _StaffTimerListByStation = value;
        }
    }

    public List<tblStaffTime> StaffTimerList
    {
        get
        {
            if (_StaffTimerList == null)
            {
                // Keeps only records that have a check-in time and a schema. The result is cached,
                // so dateStart and dateEnd must already be set on the first read.
                _StaffTimerList =
                    Manager.Instance.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId, dateStart, dateEnd).Where(e => e.DateIn.HasValue && e.tblSchema != null).ToList();

                if (_StaffTimerList == null)
                    _StaffTimerList = new List<tblStaffTime>();
            }

            return _StaffTimerList;
        }
    }

    private List<string> StrippedSchemaStringList
    {
        get
        {
            // The string list is rebuilt from CheckSchemaList on every read. Inside the Where
            // lambdas above, that happens once per record.
            if (CheckSchemaList() != null)
                _StrippedSchemaStringList = CheckSchemaList().Select(e => e.pkId).ToList();
            if (_StrippedSchemaStringList == null)
                _StrippedSchemaStringList = new List<string>();

            return _StrippedSchemaStringList;
        }
        set
        {
            _StrippedSchemaStringList = value;
        }
    }

    /// <summary>
    /// Returns the company's stations that have at least one enabled, public schema the user can
    /// view. The result is cached after the first call.
    /// </summary>
    private List<tblStation> LoadStationList()
    {
        if (_StrippedStationList == null)
        {
            List<tblSchema> _SchemasFromUser = CheckSchemaList().Where(x => x.IsEnabled == true && x.IsPublic == true).OrderBy(y => y.name).ToList();
            List<tblStation> _AllStations = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            _StrippedStationList = _AllStations.Where(st => _SchemasFromUser.Any(s => s.FkStationId == st.pkId)).ToList();
        }
        return _StrippedStationList;
    }

    private List<tblSchema> CheckSchemaList()
    {
        if (_StrippedSchemaList == null)
        {
            // Every schema of the company, sorted by name. It serves as the full set for
            // privileged users and as the lookup source otherwise.
            List<tblSchema> _AllCompanySchemas = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).OrderBy(s => s.name).ToList();

            // Om användaren har levelrättigheter på minimum 500, hämta alla scheman och stationer i hans företag
            if ((((tblUsers)IxbeDex.CurrentUser.User).UserLevel >= 500 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null) || (((tblUsers)IxbeDex.CurrentUser.User).canViewAllSchema != null && ((tblUsers)IxbeDex.CurrentUser.User).canViewAllSchema == true))
            {
                _StrippedSchemaList = _AllCompanySchemas;
            }
            else // Användaren saknar rätt till alla scheman, hämta bara mappningar samt scheman med ägarskap
            {
                UserManger um = new UserManger();

                _StrippedSchemaList = new List<tblSchema>();
                // Schemas the user is mapped to are added first, then schemas the user owns. A
                // schema that is both mapped and owned ends up in the list twice.
                if (IxbeDex.CurrentUser.User.UserSchemaViewMapping != null && IxbeDex.CurrentUser.User.UserSchemaViewMapping.Count > 0)
                {
                    foreach (tblUserSchemaViewMapping svm in IxbeDex.CurrentUser.User.UserSchemaViewMapping)
                    {
                        tblSchema _hsch = _AllCompanySchemas.Where(e => e.pkId == svm.FkSchemaId).FirstOrDefault();
                        if (_hsch != null)
                            _StrippedSchemaList.Add(_hsch);
                    }
                }

                foreach (tblSchema _s in _AllCompanySchemas)
                {
                    if (IxbeDex.CurrentUser.IsOwnerSchema(_s.pkId))
                        _StrippedSchemaList.Add(_s);
                }
            }


            if (_StrippedSchemaList == null)
                _StrippedSchemaList = new List<tblSchema>();
        }

        // Distinct drops the duplicates added by the two loops. ToList hands callers a new list,
        // leaving the cached one unchanged.
        return _StrippedSchemaList.Distinct().ToList();
    }

    /// <summary>
    /// One check-in or check-out row bound to the repeater. date is the calendar day used for
    /// grouping, and datetime is the full timestamp shown as HH:mm.
    /// </summary>
    public class StaffTimerEvent
    {
        public DateTime date { get; set; }
        public DateTime datetime { get; set; }
        public tblUsers user { get; set; }
        public tblSchema schema { get; set; }
        public tblStation station { get; set; }
        public bool isLogOut { get; set; }
        public string fkStaffItemId { get; set; }
    }
}
