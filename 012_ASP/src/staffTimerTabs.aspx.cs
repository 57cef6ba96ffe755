/*
 * Builds the staff timer tab page. It reads the station, the date range and the tab type from the
 * query string, shows the placeholders that match the tab, and binds the staff time rows to
 * repPresentStaff. On the admin tab it also binds repNotSignedIn with events running right now
 * that no staff time row refers to. Each list is loaded lazily through a property and cached on
 * the page instance. Every list is narrowed by CheckSchemaList, which holds the schemas the
 * current user may view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.Common;

public partial class Ajax_stafftimer_staffTimerTabs : System.Web.UI.Page
{
    public DateTime dateStart;
    public DateTime dateEnd;
    public bool dateIsSet;
    bool isAdminTab;
    bool userIsAdmin;

    List<string> _SchemaOwnerList;
    List<tblEvent> _EventListByStation;
    List<tblEvent> _EventList;
    List<string> _StaffTimerEventStringList;
    List<tblStaffTime> _StaffTimerListByStation;
    List<tblStaffTime> _StaffTimerList;
    List<string> _StrippedSchemaStringList;
    List<tblStation> _StrippedStationList;
    List<tblSchema> _StrippedSchemaList;

    public string stationId = "";
    public string listType = "taxList";

    SchemaManager sm = SchemaManager.Instance;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The default window runs from yesterday to tomorrow. GetQueryStrings must run before
        // LoadListBasedOnPermissions, because the lists read dateStart and dateEnd when they first
        // load.
        dateStart = DateTime.Now.AddDays(-1);
        dateEnd = DateTime.Now.AddDays(1);
        GetQueryStrings();
        LoadListBasedOnPermissions();
    }

    /// <summary>
    /// The admin tool shows only on the admin tab, for a user at level 400 or above, and for a row
    /// whose schema the user owns.
    /// </summary>
    public bool ShowAdminTool(tblStaffTime item)
    {
        if (!isAdminTab || !userIsAdmin)
            return false;

        if (item.tblSchema != null && SchemaOwnerList.Contains(item.tblSchema.pkId))
            return true;

        return false;
    }

    /// <summary>
    /// Keeps only the visible schema ids that the current user owns; the result feeds
    /// SchemaOwnerList.
    /// </summary>
    private List<string> GetOwnerListFromSchemaList()
    {
        List<string> returnOwnerList = new List<string>();
        if (StrippedSchemaStringList !=null)
        {
            foreach (var s in StrippedSchemaStringList)
            {
                if (IxbeDex.CurrentUser.IsOwnerSchema(s))
                    returnOwnerList.Add(s);
            }
        }
        return returnOwnerList;
    }

    public List<string> SchemaOwnerList
    {
        get
        {
            // The list is built once per request; later changes to the schema lists do not refresh
            // it.
            if(_SchemaOwnerList == null)
                _SchemaOwnerList = GetOwnerListFromSchemaList();
            return _SchemaOwnerList;
        }
    }

    /***************************************************
     * Get query strings and set vars
     * 
     * To make sure the right stations are showed
     * ************************************************/
    private void GetQueryStrings()
    {
        stationId = Request.QueryString["stationid"];
        string ds = Request.QueryString["datestart"];
        string de = Request.QueryString["dateend"];
        // A missing tabtype leaves listType null, which matches neither named tab, so the page
        // falls back to the tax list layout.
        listType = Request.QueryString["tabtype"];

        if (!string.IsNullOrEmpty(ds))
        {
            // dateIsSet depends only on datestart. If that value does not parse, TryParse sets
            // dateStart to DateTime.MinValue, while dateIsSet stays true.
            dateIsSet = true;
            DateTime.TryParse(ds, out dateStart);
        }
        
        if (!string.IsNullOrEmpty(de))
            DateTime.TryParse(de, out dateEnd);
    }

    private void SetVisibleElementsBasedOnTabType()
    {
        // This threshold only decides the admin tool. Schema visibility in CheckSchemaList uses
        // the Administrator constant and canViewAllSchema instead.
        if (IxbeDex.CurrentUser.User.UserLevel >= 400)
            userIsAdmin = true;

        if (listType == "adminList")
        {
            isAdminTab = true;
            phStaffTimerList.Visible = true;
            phNotSignedInList.Visible = true;
            phDatepickers.Visible = false;
            phPrint.Visible = false;
        }
        else if (listType == "historyList")
        {
            phDatepickers.Visible = true;
            phStaffTimerList.Visible = true;
        }
        else //<- taxList
        {
            phStaffTimerList.Visible = true;
        }
    }

    /********************************
     * Inladdning av databundnen info
     * *****************************/
    private void LoadListBasedOnPermissions()
    {
        SetVisibleElementsBasedOnTabType();

        List<tblStaffTime> curentList = new List<tblStaffTime>();

        curentList = SetList();

        // An empty or null list hides the staff list and shows the "no events" placeholder, even
        // when the tab type had made the list visible.
        if (curentList != null && curentList.Count > 0)
            phNoEventsLoaded.Visible = false;
        else
        {
            phNoEventsLoaded.Visible = true;
            phStaffTimerList.Visible = false;
        }

        // SetEventList has to run after SetList. On the admin tab SetList swaps StaffTimerList for
        // the signed-in users, and EventList leaves out the events those rows refer to.
        if (listType == "adminList")
            SetEventList();

        repPresentStaff.DataSource = curentList;
        repPresentStaff.DataBind();  
    }

    void SetEventList()
    {
        List<tblEvent> curentList = new List<tblEvent>();

        // An empty station id or "alla" means all stations. Any other value filters by that
        // station id.
        if (string.IsNullOrEmpty(stationId) || stationId == "alla")
            curentList = EventList;
        else
            curentList = EventListByStation;

        repNotSignedIn.DataSource = GenerateNotSignedInList(curentList);
        repNotSignedIn.DataBind(); 
    }

    /// <summary>
    /// Row model for the not-signed-in repeater. The three string properties are computed from
    /// StartTime and EndTime, and their setters throw the value away. For example, a start at 8:05
    /// shows as "08:05" and the date uses the short date format of the current culture.
    /// </summary>
    public class NotSignedInEntry
    {
        public string FullName { get; set; }
        public string EventDescription { get; set; }
        public string DateString
        {
            get
            {
                return StartTime.ToShortDateString();
            }
            set { }
        }
        public string StartTimeString
        {
            get
            {
                return StartTime.ToString("HH:mm");
            } 
            set {}
        }
        public string EndTimeString
        {
            get
            {
                return EndTime.ToString("HH:mm");
            } 
            set {}
        }
        public string SchemaName { get; set; }
        public string StationName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
    /// <summary>
    /// Reads the user, event type, schema and station of each event, so each of these must be
    /// loaded for every event. An empty input gives an empty list.
    /// </summary>
    public List<NotSignedInEntry> GenerateNotSignedInList(List<tblEvent> eventList)
    {
        List<NotSignedInEntry> returnNotSignedInList = new List<NotSignedInEntry>();

        foreach (var evnt in eventList)
        {
            returnNotSignedInList.Add(
                new NotSignedInEntry{
                    FullName = evnt.tblUsers.FullName,
                    EventDescription = evnt.tblEventType.Name,
                    StartTime = evnt.WorkStartDateTime,
                    EndTime = evnt.WorkEndDateTime,
                    SchemaName = evnt.tblSchema.name,
                    StationName = evnt.tblSchema.tblStation.name
                }
                );
        }
        return returnNotSignedInList;
    }


    /// <summary>
    /// Select which list to return
    /// </summary>
    /// <returns></returns>
    public List<tblStaffTime> SetList()
    {
        List<tblStaffTime> returnList = new List<tblStaffTime>();

        // The admin tab replaces the cached list with rows still signed in from the last ten days.
        // This ignores dateStart and dateEnd. If the result is null, the cache stays empty and the
        // next read of StaffTimerList loads the date-range list instead.
        if (listType == "adminList")
            StaffTimerList = GetAllSignedInUsers();

        if (string.IsNullOrEmpty(stationId) || stationId == "alla")
            returnList = StaffTimerList;
        else
            returnList = StaffTimerListByStation;


        return returnList;
    }
    
    /************************
     * Hjälp Funktioner
     * *********************/

    public string GetStationName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.tblStation.name;
        else
            return "";
    }
    public string GetSchemaName(tblStaffTime item)
    {
        if (item.tblSchema != null)
            return item.tblSchema.name;
        else
            return "";
    }
    public string GetUserPersNr(tblStaffTime item)
    {
        if (!string.IsNullOrEmpty(item.tblUsers.PersonalNumber))
            return item.tblUsers.PersonalNumber;
        else
            return "";
    }
    public string GetUsersFullName(tblStaffTime item)
    {
        return item.tblUsers.FullName;
    }
    
    /********************************
     * Nu följer properties (Getters) 
     ********************************/
    
    public List<tblEvent> EventListByStation
    {
        get
        {
            if (_EventListByStation == null)
            {
                // Narrows the current events to the chosen station and to schemas the user may
                // view.
                _EventListByStation = EventList.Where(e => e.tblSchema.tblStation.pkId == stationId  && StrippedSchemaStringList.Contains(e.tblSchema.pkId)).ToList();
                if (_EventListByStation == null)
                    _EventListByStation = new List<tblEvent>();
            }
            return _EventListByStation;
        }
        set { _EventListByStation = value; }
    }
    public List<tblEvent> EventList
    {
        get
        {
            if (_EventList == null)
            {
                // Keeps events in the date range for the company that are running at this moment,
                // start ≤ now ≤ end. It drops both of the two excluded classifications and any
                // event with a hidden schema. It also drops any event whose pkId appears as an
                // FkEventType on a staff time row.
                _EventList = sm.GetEventFromDateIdAndCompany(dateStart,dateEnd, IxbeDex.CurrentUser.CompanyId)
                    .Where(e => e.WorkStartDateTime <= DateTime.Now && e.WorkEndDateTime >= DateTime.Now && e.tblEventType.FkEventTypeClassification != (int)Ixnerix.Common.Constants.EventTypeClassification.STAFF_TIMER_CREATED 
                        && e.tblEventType.FkEventTypeClassification != (int)Ixnerix.Common.Constants.EventTypeClassification.EVENT_CREATED_FROM_USER_REPORT && StrippedSchemaStringList.Contains(e.tblSchema.pkId) && !StaffTimerEventStringList.Contains(e.pkId)).ToList();

                if (_EventList == null)
                    _EventList = new List<tblEvent>();
            }
            return _EventList;
        }
    }
    List<string> StaffTimerEventStringList
    {
        get
        {
            // This list is rebuilt from StaffTimerList on every read. Only when StaffTimerList is
            // null does it return the last stored value, which may also be null.
            if(StaffTimerList != null)
                _StaffTimerEventStringList = StaffTimerList.Select(e => e.FkEventType).ToList();
            return _StaffTimerEventStringList;
        }
        set { _StaffTimerEventStringList = value; }
    }
    public List<tblStaffTime> StaffTimerListByStation
    {
        get
        {
            if (_StaffTimerListByStation == null)
            {
                // Rows without a schema are dropped here, because they have no station to match.
                _StaffTimerListByStation = StaffTimerList.Where(e => e.tblSchema != null && e.tblSchema.tblStation.pkId == stationId && StrippedSchemaStringList.Contains(e.tblSchema.pkId)).ToList();
                if (_StaffTimerListByStation == null)
                    _StaffTimerListByStation = new List<tblStaffTime>();
            }
            return _StaffTimerListByStation;
        }
        set { _StaffTimerListByStation = value; }
    }
    List<tblStaffTime> GetAllSignedInUsers()
    {
       // The window runs from ten days ago up to the start of tomorrow. A row passes only while it
       // is signed in, meaning DateIn is set and DateOut is empty, and only when its schema is
       // visible.
       var elList = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetListFromCompanyIdByDate( IxbeDex.CurrentUser.CompanyId, DateTime.Now.AddDays(-10), DateTime.Today.AddDays(1));
       if (elList != null)
       {
           elList = elList.Where(e => {
                            if (!e.DateOut.HasValue && e.DateIn.HasValue)
                            {
                                // A row with an event type passes when its schema is missing.
                                if ( e.tblSchema != null && StrippedSchemaStringList.Contains(e.tblSchema.pkId))
                                    return true;
                                if (e.tblSchema == null && !string.IsNullOrEmpty(e.FkEventType))
                                    return true;
                            }
                        
                            return false;
           }).ToList();
           return elList;
       }
       return elList;
    }
    public List<tblStaffTime> StaffTimerList
    {
        get
        {
            if (_StaffTimerList == null)
            {
                // With a datestart given, the list keeps every row that has a DateIn and a visible
                // schema, sorted by DateIn. Without one, StaffTimerListNoDate filters the list
                // just stored in _StaffTimerList, so the fetch must come first. A null fetch gives
                // an empty list.
                _StaffTimerList = Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.GetListFromCompanyIdByDate(IxbeDex.CurrentUser.CompanyId, dateStart, dateEnd);

                if (_StaffTimerList!= null)
                    if (dateIsSet)
                        _StaffTimerList = _StaffTimerList.Where(e => {
                                if (e.DateIn != null && e.tblSchema != null)
                                {
                                        return StrippedSchemaStringList.Contains(e.tblSchema.pkId);
                                }
                                return false;
                            }).OrderBy(e => e.DateIn).ToList();
                        else
                            _StaffTimerList = StaffTimerListNoDate();
                else
                    _StaffTimerList = new List<tblStaffTime>();
            }

            return _StaffTimerList;
        }
        set
        {
            _StaffTimerList = value;
        }
    }
    private List<tblStaffTime> StaffTimerListNoDate()
    {
        if (_StaffTimerList != null)
        {
            return _StaffTimerList.Where(e => {
                    if (e.DateIn != null && e.tblSchema != null)
                    {
                        // A row is kept while it is still open or when it was signed out today, by
                        // calendar date. A row signed out yesterday is dropped.
                        if ((e.DateOut == null) ||
                            (e.DateOut != null && e.DateOut.Value.Date == DateTime.Now.Date))
                        return StrippedSchemaStringList.Contains(e.tblSchema.pkId);
                    }
                    return false;
                }).OrderBy(e => e.DateIn).ToList();
        }
        else
        {
            return new List<tblStaffTime>();
        }
    }

    /****************************
     * Hämta och förbered bundna listan med scheman
     * **************************/
    List<string> StrippedSchemaStringList
    {
        get
        {
            // CheckSchemaList is called twice here and returns a fresh copy each time. The id list
            // is rebuilt on every read.
            if(CheckSchemaList() != null)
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
    /// Strängar som kontrollerar vilka stationer som ska visas
    /// </summary>
    /// <returns></returns>
    private List<tblStation> LoadStationList()
    {
        if (_StrippedStationList == null)
        {
            // Only enabled and public schemas count here, and a station is kept when at least one
            // such schema points to it. The result is cached after the first call.
            var schemas = CheckSchemaList().Where(x => x.IsEnabled && x.IsPublic).OrderBy(y => y.name).ToList();
            var stationList = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            _StrippedStationList = stationList.Where(st => schemas.Any(s => s.FkStationId == st.pkId)).ToList();
        }
        return _StrippedStationList;
    }

    /// <summary>
    /// Skapar schemalistans elemnt beroende på rättigheter
    /// </summary>
    /// <returns></returns>
    private List<tblSchema> CheckSchemaList()
    {
        if (_StrippedSchemaList == null)
        {
            List<tblSchema> schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).OrderBy(s => s.name).ToList();
            List<tblSchema> searchSchemaList = new List<tblSchema>();

            // För att visa alla schema måste systemrätigheterna visa Admin (500) eller högre eller för roten att: canViewAllSchema är true
            if (IxbeDex.CurrentUser.User.UserLevel >= (int)Ixnerix.Common.Constants.UserLevel.Administrator || (IxbeDex.CurrentUser.User.canViewAllSchema.HasValue && IxbeDex.CurrentUser.User.canViewAllSchema.Value))
                _StrippedSchemaList = schemaList;
            else
            {

                UserManger um = new UserManger();
                _StrippedSchemaList = new List<tblSchema>();
                if (IxbeDex.CurrentUser.User.UserSchemaViewMapping != null && IxbeDex.CurrentUser.User.UserSchemaViewMapping.Count > 0)
                {
                    foreach (var svm in IxbeDex.CurrentUser.User.UserSchemaViewMapping)
                    {
                        tblSchema v = schemaList.Where(e => e.pkId == svm.FkSchemaId).FirstOrDefault();
                        if (v != null)
                            _StrippedSchemaList.Add(v);
                    }
                }

                // A schema that is both mapped and owned is added twice. Because it is the same
                // object from schemaList, the Distinct at the end keeps one copy.
                foreach (var s in schemaList)
                    if (IxbeDex.CurrentUser.IsOwnerSchema(s.pkId))
                        _StrippedSchemaList.Add(s);
            }
            if (_StrippedSchemaList == null)
                _StrippedSchemaList = new List<tblSchema>();

        }
        // Each call returns a new distinct copy, so callers can change it without touching the
        // cache.
        return _StrippedSchemaList.Distinct().ToList();
    }   
}
