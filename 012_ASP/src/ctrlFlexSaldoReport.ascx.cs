    /*
     * Builds a flex-time balance report for the current company: it collects the company's users
     * who have a flex-time record and binds repeaters over them, and it exposes public helpers
     * that return display strings for each user and each history row. Data comes from UserManger,
     * SchemaManager and CompanyManager lookups and passes into lazily cached properties
     * (FlexUserList, CurrentList, CurrentUserList, UserList, FilteredUserListByAccess,
     * SchemaOwnerList). Each of these is built on its first read and reused for the rest of the
     * request. Page_Load chooses which placeholders show and binds the user repeater only when the
     * current user owns at least one schema. LoadData binds the event repeater, and it runs after
     * the order-by dropdown changes or after a postback argument that contains exactly one colon.
     * The history helpers take a flex-time id, a row index and a user id, and every call reads the
     * history again.
     */
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;

    using MELVALIN.Serialize;

    using DataAccessLayer = Ixnerix.DataAccessLayer;
    using Ixnerix.BusinessLogic;
    using Ixnerix.Common;

    public partial class ctrl_reports_ctrlFlexSaldoReport : System.Web.UI.UserControl {
      /// <summary>
      /// Column span used by the report layout; it starts at 7, and SetCurrentSortGroup drops it to
      /// 1 once a sort group is entered.
      /// </summary>
      public int totalColSpan = 7;


      /// <summary>
      /// Holds the order-by dropdown's selected value as a string and is updated only in
      /// ddlOrderBy_SelectedIndexChanged; "0" matches the dropdown value that GetTitleIcon maps to
      /// the group icon.
      /// </summary>
      public string ddlOrderByIndex = "0";

      /// <summary>
      /// Evaluated once when the control is constructed, so it reflects the company that is current
      /// at that moment, formatted with the invariant culture.
      /// </summary>
      public string SelectedUnionDeal = IxbeDex.CurrentCompany.GetCompany().fkUnionDealId.ToString(System.Globalization.CultureInfo.InvariantCulture);

      /// <summary>
      /// Ready-made inline-styled HTML, so it must be written to the page without encoding.
      /// </summary>
      public string WarningMessage = "<span style = 'color: red' > Varning: Schemat kommer ladda om.</span>";

      /// <summary>
      /// Start of the reporting period that GetUserEmploymentRate uses to count business days;
      /// Page_Load sets it on first load and the dropdown handler sets it from the text box.
      /// </summary>
      public DateTime dateStart;

      /// <summary>
      /// Inclusive end of the reporting period and the partner of dateStart.
      /// </summary>
      public DateTime dateEnd;

      /// <summary>
      /// Typed view of the request's profile; the cast assumes the site's profile is a
      /// DefaultProfile.
      /// </summary>
      protected System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile) this.Context.Profile;

      /// <summary>
      /// Typed view of the running application object, cast to the site's global application class.
      /// </summary>
      protected ASP.global_asax ApplicationInstance => (ASP.global_asax) this.Context.ApplicationInstance;

      /// <summary>
      /// The sm.
      /// </summary>
      private readonly SchemaManager sm = SchemaManager.Instance;

      /// <summary>
      /// The um.
      /// </summary>
      private readonly UserManger um = new UserManger();

      /// <summary>
      /// Runs on every request, before any control event handler, and prepares the placeholders and
      /// the date text boxes.
      /// </summary>
      protected void Page_Load(object sender, EventArgs e) {

        // With no owned schemas, the "no schema" placeholder replaces the report; otherwise the
        // user repeater is bound, which reads CurrentUserList and so triggers the first load of
        // FlexUserList.
        if (SchemaOwnerList == null || SchemaOwnerList.Count < 1) {
          this.phNoSchemaExist.Visible = true;
          this.phSchemasExist.Visible = false;
        } else {
          this.repCurrentUserList.DataSource = this.CurrentUserList;
          this.repCurrentUserList.DataBind();
        }

        // On first load the period is the current month: the first day, then one month forward
        // minus one day, which lands on the 28th, 29th, 30th or 31st as the month requires.
        if (!this.Page.IsPostBack) {
          this.phEmptyList.Visible = true;
          this.dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
          this.dateEnd = this.dateStart.AddMonths(1).AddDays(-1);


        } else {
          this.phEmptyList.Visible = false;
          this.phHasDates.Visible = true;
        }

        // Writes the period back into the text boxes in ISO yyyy-MM-dd form so that
        // DateTime.TryParse in the dropdown handler can read it again.
        this.tbDateStart.Text = this.dateStart.ToString("yyyy-MM-dd");
        this.tbDateEnd.Text = this.dateEnd.ToString("yyyy-MM-dd");
      }

      /// <summary>
      /// Handles postbacks raised against this control, which implements IPostBackEventHandler. An
      /// argument such as "x:y" reloads the data; a null or empty argument, "x" or "x:y:z" does
      /// nothing. The two parts are not read any further.
      /// </summary>
      public void RaisePostBackEvent(string eventArgument) {
        if (string.IsNullOrEmpty(eventArgument)) {
          return;
        }

        string[] s = eventArgument.Split(':');
        if (s.Length != 2) {
          return;
        }

        this.LoadData();
      }

      /// <summary>
      /// Remembers the chosen ordering and re-reads the period from the text boxes. If either box
      /// fails to parse, both dates fall back to the current month, so a half-valid range is never
      /// kept.
      /// </summary>
      protected void ddlOrderBy_SelectedIndexChanged(object sender, EventArgs e) {

        this.ddlOrderByIndex = this.ddlOrderBy.SelectedValue;
        if (!DateTime.TryParse(this.tbDateStart.Text, out this.dateStart) || !DateTime.TryParse(this.tbDateEnd.Text, out this.dateEnd)) {
          this.dateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
          this.dateEnd = this.dateStart.AddMonths(1).AddDays(-1);
        }

        this.LoadData();

      }

      /// <summary>
      /// The load data.
      /// </summary>
      private void LoadData() {

        // Skips binding when the single flex list exists but holds no users, which leaves the
        // repeater with whatever it already showed.
        var userList = this.FlexUserList;
        if (userList.FirstOrDefault() != null && !userList.FirstOrDefault().Users.Any()) {
          return;
        }

        this.repEventList.DataSource = userList;
        this.repEventList.DataBind();
      }

      /// <summary>
      /// The get user bank hours.
      /// </summary>
      /// <param name="user">
      /// The user.
      /// </param>
      /// <returns>
      /// The <see cref="string"/>.
      /// </returns>
      public string GetUserBankHours(DataAccessLayer.tblUsers user) {
        // Looks the user up again in UserList, which excludes internal groups. A user outside that
        // list, or one without an extended row, shows "0". Otherwise the stored time bank in
        // minutes is formatted by GlobalFunctions.
        var userDetails = this.UserList.FirstOrDefault(e => e.pkId == user.pkId);
        if (userDetails != null) {
          var userExtended = userDetails.tblUsersExtended.FirstOrDefault();
          if (userExtended != null) {
            int timeBank = userExtended.timeBank;
            return GlobalFunctions.ConvertMinutesToDisplayHoursAndMinutes(timeBank);
          }
        }
        return "0";
      }

      /// <summary>
      /// Same lookup as GetUserBankHours, but it returns the date the time bank was last updated,
      /// in the server culture's short date form, or "0".
      /// </summary>
      public string GetUserBankHoursDate(DataAccessLayer.tblUsers user) {
        var userDetails = this.UserList.FirstOrDefault(e => e.pkId == user.pkId);
        if (userDetails != null) {
          var userExtended = userDetails.tblUsersExtended.FirstOrDefault();
          if (userExtended != null)
            return userExtended.timeBankLastUpdate.ToShortDateString();
        }
        return "0";
      }

      public string GetUserEmploymentRate(DataAccessLayer.tblUsers user) {
        // Converts minutes per day to hours rounded to two decimals and multiplies by the business
        // days in the period. For example, 480 minutes gives 8.00, and over 21 business days gives
        // 168.00, printed as "168"; 450 minutes over 20 days prints "150".
        int userRate = (int)user.workMinutesPerDay;

        decimal rate = Math.Round((decimal)userRate / (decimal)60, 2);

        int businessDays = DateHelper.GetBusinessDays(this.dateStart, this.dateEnd);

        return (rate * businessDays).ToString("0.##");
      }

      /// <summary>
      /// The get schema and station.
      /// </summary>
      /// <param name="evt">
      /// The evt.
      /// </param>
      /// <returns>
      /// The <see cref="string"/>.
      /// </returns>
      public string GetSchemaAndStation(DataAccessLayer.tblEvent evt) {
        // Concatenates the station name, then " / " plus the schema name, then the account text,
        // with no separator before the account part. A station "A" with schema "B" gives "A / B".
        // Missing parts contribute empty strings.
        StringBuilder sb = new StringBuilder();
        string schemaName = string.Empty;
        string stationName = string.Empty;
        string accountId = string.Empty;
        if (evt.tblSchema != null) {
          schemaName = " / " + evt.tblSchema.name;
          if (evt.tblSchema.tblStation != null) {
            stationName = evt.tblSchema.tblStation.name;
          }
        }

        if (evt.tblEventType != null && !string.IsNullOrEmpty(evt.tblEventType.AccountableId)) {
          accountId = "Kund / Alt. Kostnadsställe: " + evt.tblEventType.AccountableId;
        }

        sb.Append(stationName).Append(schemaName).Append(accountId);
        return sb.ToString();
      }

      /// <summary>
      /// Maps the order-by value to a sprite suffix. Values "0", "1", "3", "4" and "5" have their
      /// own icons, and any other value, including "2", gets the week-calendar icon. The result is
      /// raw HTML.
      /// </summary>
      public string GetTitleIcon() {
        string icon;
        if (this.ddlOrderBy.SelectedValue == "0") {
          icon = "group";
        } else if (this.ddlOrderBy.SelectedValue == "1") {
          icon = "coins";
        } else if (this.ddlOrderBy.SelectedValue == "3") {
          icon = "reseller_account";
        } else if (this.ddlOrderBy.SelectedValue == "4") {
          icon = "reseller_account_template";
        } else if (this.ddlOrderBy.SelectedValue == "5") {
          icon = "reseller_programm";
        } else {
          icon = "calendar_view_week";
        }

        return "<i class='L sprite-big sprite-big-" + icon + "' style='margin-right:10px'></i>";
      }

      #region Logic for the new layout

      /// <summary>
      /// Plain id/name pair built by GetEmployeeGroupsFromUserList.
      /// </summary>
      public class EmployeeGroup {
        public string pkId {
          get;
          set;
        }

        public string Name {
          get;
          set;
        }
      }

      /// <summary>
      /// Treats two users as equal when their employee groups share a pkId, so Distinct with this
      /// comparer keeps the first user of each group. A null group id hashes to 0.
      /// </summary>
      public class GroupIdComparer : IEqualityComparer<DataAccessLayer.tblUsers> {
        public bool Equals(DataAccessLayer.tblUsers a, DataAccessLayer.tblUsers b) {
          return a.tblEmployeeGroup.pkId == b.tblEmployeeGroup.pkId;
        }

        public int GetHashCode(DataAccessLayer.tblUsers obj) {
          if (obj.tblEmployeeGroup.pkId != null) {
            return obj.tblEmployeeGroup.pkId.GetHashCode();
          }

          return 0;
        }

      }

      /// <summary>
      /// Pairs one user with the flex-time record shown for them; ListUsersAndFlexTimes fills both
      /// parts.
      /// </summary>
      public class UserWithFlexTime {

        public DataAccessLayer.tblUsers Users {
          get;
          set;
        }

        public DataAccessLayer.tblFlexTime FlexTime {
          get;
          set;
        }
      }

      /// <summary>
      /// Groups a company id with that company's flex-time users; FlexAndUser sets CompanyId and
      /// Users.
      /// </summary>
      public class FlexAndUserList {
        public string CompanyId {
          get;
          set;
        }

        public List<DataAccessLayer.tblUsers> Users {
          get;
          set;
        }

        public List<DataAccessLayer.tblFlexTime> FlexTimes {
          get;
          set;
        }


      }

      private FlexAndUserList _currentList;

      /// <summary>
      /// Defaults to the first, and only, entry of FlexUserList. SetCurrentList can replace it, but
      /// CurrentUserList and UserIdList keep whatever they cached from the earlier value.
      /// </summary>
      public FlexAndUserList CurrentList {
        get {
          if (this._currentList == null) {
            this._currentList = this.FlexUserList.FirstOrDefault();
          }
          return this._currentList;
        }
        set { this._currentList = value; }
      }

      /// <summary>
      /// Serialises UserIdList to JSON with the MELVALIN serializer.
      /// </summary>
      public string CreateUserIdList() {
        return JSON.SerializeJson(this.UserIdList);
      }

      private List<DataAccessLayer.tblUsers> _currentUserList;

      public List<DataAccessLayer.tblUsers> CurrentUserList {
        get {
          if (this._currentUserList == null) {
            // Ordered by last name; Distinct uses the entity type's default equality. The result
            // is cached after the first read.
            this._currentUserList = this.CurrentList.Users.OrderBy(e => e.LastName).Select(users => users).Distinct().ToList();
          }

          return this._currentUserList;
        }
      }

      private List<string> _userIdList;

      public List<string> UserIdList {
        get {
          if (this._userIdList == null) {
            FlexAndUserList fau = this.CurrentList;
            // Distinct ids of CurrentList's users, cached on first read, so later changes to
            // CurrentList do not change it unless the setter is used.
            this._userIdList = fau.Users.Select(user => user.pkId).Distinct().ToList();
          }
          return this._userIdList;
        }
        set { this._userIdList = value; }
      }

      /// <summary>
      /// The argument is not read; each call returns the same one-entry map, so anything bound to
      /// it renders a single group.
      /// </summary>
      public Dictionary<string, string> GetGroupListBySortOrder(FlexAndUserList list) {
        return new Dictionary<string, string> {
          {
            "Flextid", "Default"
          }
        };
      }

      public string CurrentSortGroup;

      /// <summary>
      /// Counter advanced by SetCurrentUser, one step per call.
      /// </summary>
      public int GetCurrentUser = 0;

      public List<DataAccessLayer.tblUsers> GetUsersForCurrentList(string theKey) {
        // Keeps users with UserLevel above 0, ordered by last name. When hfLoadUser holds an id
        // other than "-1", only that user remains; a blank value or "-1" keeps them all.
        var userlist = this.CurrentList.Users.Distinct().OrderBy(e => e.LastName).Select(users => users).Where(u => u.UserLevel > 0).ToList();
        if (!string.IsNullOrWhiteSpace(this.hfLoadUser.Value) && this.hfLoadUser.Value != "-1") {
          userlist.RemoveAll(e => e.pkId != this.hfLoadUser.Value);
        }

        return userlist;
      }

      /// <summary>
      /// Returns an empty string so that writing its result into the page adds nothing while the
      /// counter advances.
      /// </summary>
      public string SetCurrentUser() {
        ++this.GetCurrentUser;
        return "";
      }

      /// <summary>
      /// Swaps the list that the CurrentList-based helpers read; it returns an empty string for the
      /// same reason as SetCurrentUser.
      /// </summary>
      public string SetCurrentList(FlexAndUserList list) {
        this.CurrentList = list;
        return "";
      }

      /// <summary>
      /// Records the group and narrows totalColSpan to 1; it has no reset back to 7.
      /// </summary>
      public string SetCurrentSortGroup(string groupId) {
        this.CurrentSortGroup = groupId;
        this.totalColSpan = 1;
        return "";
      }

      private List<DataAccessLayer.tblEmployeeGroup> _employeeGroupList;

      public List<DataAccessLayer.tblEmployeeGroup> EmployeeGroupList {
        get {
          if (this._employeeGroupList == null) {
            // Distinct employee groups of UserList ordered by name, cached on first read.
            this._employeeGroupList = this.UserList.Select(e => e.tblEmployeeGroup).Distinct().OrderBy(e => e.name).ToList();
          }

          return this._employeeGroupList;
        }
      }

      public List<DataAccessLayer.tblUsers> GetUsersByGroupId(string groupId) {
        // Draws from the access-filtered list, so a boss only gets users in groups they
        // administer.
        return this.FilteredUserListByAccess.Where(c => c.tblEmployeeGroup.pkId == groupId).ToList();
      }

      public List<EmployeeGroup> GetEmployeeGroupsFromUserList() {
        // One entry per distinct group id, in the order the groups first appear in UserList (not
        // sorted).
        List<DataAccessLayer.tblUsers> userlist = this.UserList.Distinct(new GroupIdComparer()).ToList();

        List<EmployeeGroup> employeeGroup = new List<EmployeeGroup>();
        foreach (DataAccessLayer.tblUsers u in userlist) {
          employeeGroup.Add(new EmployeeGroup {
            pkId = u.tblEmployeeGroup.pkId,
            Name = u.tblEmployeeGroup.name
          });
        }

        return employeeGroup;
      }

      /// <summary>
      /// Non-boss users get the full UserList. For a boss, each user is paired with each group the
      /// boss administers, and only active users whose group matches a pair are kept. For example,
      /// if the boss administers G1, an active G1 user stays, while an inactive G1 user and any G2
      /// user are dropped.
      /// </summary>
      public List<DataAccessLayer.tblUsers> GetFilteredUserListByAccess() {

        List<DataAccessLayer.tblUsers> userlist = this.UserList;

        if (IxbeDex.CurrentUser.User.UserLevel == (int)GlobalEnums.UserLevel.boss) {
          var currBoosUser = userlist.FirstOrDefault(u => u.pkId == IxbeDex.CurrentUser.User.pkId);
          userlist = userlist.SelectMany(u => currBoosUser.tblEmployeeGroupUserAdmins, (u, e) => new {
            u, e
          })
                              .Where(a => a.u.FkEmployeeGroup == a.e.FkEmployeeGroupId && a.u.IsActive)
                              .Select(a => a.u).ToList();
        }
        return userlist;
      }

      private List<DataAccessLayer.tblUsers> _filteredUserListByAccess;

      public List<DataAccessLayer.tblUsers> FilteredUserListByAccess {
        get {
          // Built once per request; a null result becomes an empty list so callers can always
          // enumerate it. The setter replaces the cache.
          if (this._filteredUserListByAccess == null) {
            this._filteredUserListByAccess = this.GetFilteredUserListByAccess();
            if (this._filteredUserListByAccess == null) {
              this._filteredUserListByAccess = new List<DataAccessLayer.tblUsers>();
            }
          }
          return this._filteredUserListByAccess;
        }

        set { this._filteredUserListByAccess = value; }
      }

      private List<DataAccessLayer.tblUsers> _userList;

      public List<DataAccessLayer.tblUsers> UserList {
        get {
          // Uses its own UserManger instance rather than the um field; users whose employee group
          // is internal are excluded.
          if (this._userList == null) {
            UserManger um = new UserManger();
            this._userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(e => !e.tblEmployeeGroup.isInternal).ToList();
          }
          return this._userList;
        }
      }

      private List<FlexAndUserList> _flexUserList;

      public List<FlexAndUserList> FlexUserList {
        get {
          if (this._flexUserList == null) {
            // Always a single-element list, because ListFlexAndUser wraps one FlexAndUser result.
            this._flexUserList = this.ListFlexAndUser();
          }
          return this._flexUserList;
        }
      }

      private List<FlexAndUserList> ListFlexAndUser() {
        List<FlexAndUserList> flexUserList = new List<FlexAndUserList> {
          this.FlexAndUser()
        };
        return flexUserList;
      }

      private FlexAndUserList FlexAndUser() {

        // Loads every company user for the "flextid" selection and then drops those for whom
        // GetFlexTimeByUserId returns null. This makes one lookup per user.
        List<DataAccessLayer.tblUsers> userItemList = this.um.GetUserAllListFromCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId, "flextid");
        List<DataAccessLayer.tblUsers> toBeRemoved = new List<DataAccessLayer.tblUsers>();

        foreach (DataAccessLayer.tblUsers item in userItemList) {
          DataAccessLayer.tblFlexTime flexTime = this.um.GetFlexTimeByUserId(item.pkId);
          if (flexTime == null) {
            toBeRemoved.Add(item);
          }
        }

        // Removal happens in a second pass because removing items from userItemList while
        // enumerating it in the first loop would throw an InvalidOperationException.
        foreach (DataAccessLayer.tblUsers item in toBeRemoved) {
          userItemList.Remove(item);
        }

        FlexAndUserList flexUserList2 = new FlexAndUserList {
          CompanyId = IxbeDex.CurrentCompany.GetCompany().pkId,
          Users = userItemList
        };
        return flexUserList2;
      }

      /// <summary>
      /// The get owner list from event list.
      /// </summary>
      /// <returns>
      /// The ids of the schemas owned by the current user.
      /// </returns>
      private List<string> GetOwnerListFromEventList() {
        // Keeps the ids of the company's schemas that the current user owns; when the schema
        // lookup returns null, the result is an empty list.
        List<string> schemaIdList = new List<string>();
        List<DataAccessLayer.tblSchema> schemaList = this.sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
        if (schemaList != null) {
          schemaIdList.AddRange(schemaList.Where(sch => IxbeDex.CurrentUser.IsOwnerSchema(sch.pkId)).Select(sch => sch.pkId));
        }
        return schemaIdList;
      }

      private List<string> _schemaOwnerList;

      public List<string> SchemaOwnerList {
        get {
          // Cached per request; Page_Load reads it to decide between the report and the "no
          // schema" placeholder.
          if (this._schemaOwnerList == null) {
            this._schemaOwnerList = this.GetOwnerListFromEventList();
          }
          return this._schemaOwnerList;
        }
      }

      /// <summary>
      /// Returns the user's flex-time pkId. Any exception, including a NullReferenceException when
      /// no record exists, is logged and yields -1.
      /// </summary>
      public int FlexTimeId(string userId) {
        try {
          return this.um.GetFlexTimeByUserId(userId).pkId;
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return -1;
        }
      }

      /// <summary>
      /// Returns at most one element. If the user is not in the current company's flex list, the
      /// result is empty. SingleOrDefault throws on duplicate ids, and that exception is logged and
      /// yields an empty list.
      /// </summary>
      public List<UserWithFlexTime> ListUsersAndFlexTimes(string userId) {
        try {

          List<UserWithFlexTime> allUsers = new List<UserWithFlexTime>();
          UserWithFlexTime userAndFlexTime = new UserWithFlexTime();
          List<DataAccessLayer.tblUsers> users = this.FlexUserList.Where(e => e.CompanyId == IxbeDex.CurrentCompany.GetCompany().pkId).Select(e => e.Users).FirstOrDefault();
          userAndFlexTime.Users = users.SingleOrDefault(e => e.pkId == userId);
          if (userAndFlexTime.Users == null) {
            return allUsers;
          }

          DataAccessLayer.tblFlexTime flexTime = this.um.GetFlexTimeByUserId(userAndFlexTime.Users.pkId);
          // The real record is used only when both the lookup and the user's own tblFlexTime
          // navigation are non-null; otherwise a blank record with flexSaldo 0 stands in.
          if (flexTime != null && userAndFlexTime.Users.tblFlexTime != null) {
            userAndFlexTime.FlexTime = flexTime;
          } else {
            userAndFlexTime.FlexTime = new DataAccessLayer.tblFlexTime {
              flexSaldo = 0
            };
          }

          allUsers.Add(userAndFlexTime);
          return allUsers;
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return new List<UserWithFlexTime>();
        }
      }

      /// <summary>
      /// Caps the history at its first 400 items. A null result becomes an empty list, but an
      /// exception is logged and yields null, so callers check for both.
      /// </summary>
      public List<DataAccessLayer.tblFlexTimeHistory> FlexTimeHistoryList(int flexTimeId, string userId) {
        try {
          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.um.ListFlexTimeHistoryByFlexId(flexTimeId, userId);
          if (historyItems != null) {
            return historyItems.Take(400).ToList();
          } else {
            return new List<DataAccessLayer.tblFlexTimeHistory>();
          }
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return null;
        }
      }

      /// <summary>
      /// Has no try block, so index must lie within the first 400 history items or the indexer
      /// throws to the caller. It returns the event's original start date in short form, or "" when
      /// the event, its type or that date is missing.
      /// </summary>
      public string EventDate(int flexTimeId, int index, string userId) {
        List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.FlexTimeHistoryList(flexTimeId, userId);

        if (historyItems != null && historyItems.Any()) {
          string eventId = historyItems[index].fkEventId;
          DataAccessLayer.tblEvent evt = SchemaManager.Instance.RetriveEvent(eventId);
          if (evt != null && evt.tblEventType != null) {
            if (evt.originalDateStart != null) {
              return evt.originalDateStart.Value.ToShortDateString();
            }
          }
        }

        return "";
      }

      /// <summary>
      /// A history row with no event id is a manual balance entry and is labelled with the user's
      /// first name. A row whose event no longer exists, or an empty history, gives the red
      /// "borttaget" markup. Any exception gives the "saknas" markup.
      /// </summary>
      public string EventType(int flexTimeId, int index, string userId) {
        try {
          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.FlexTimeHistoryList(flexTimeId, userId);

          if (historyItems != null && historyItems.Any()) {
            string eventId = historyItems[index].fkEventId;
            if (string.IsNullOrWhiteSpace(eventId)) {
              DataAccessLayer.tblUsers curUser = this.um.RetriveUser(userId, true);
              return string.Format("{0}'s flexaldo", curUser.FirstName);
            }
            DataAccessLayer.tblEvent evt = SchemaManager.Instance.RetriveEvent(eventId);
            if (evt == null) {
              return "<b style='color: #ff0000;'>Pass borttaget!</b>";
            }

            string eventType = "<b>";
            eventType += "Pass: ";
            // When the type has a name, DisplayDateLableAndName is preferred over the bare Name. A
            // type without a name falls back to DisplayDateLable. The event's start date is then
            // added in parentheses.
            if (!string.IsNullOrEmpty(evt.tblEventType.Name)) {
              if (!string.IsNullOrWhiteSpace(evt.tblEventType.DisplayDateLableAndName)) {
                eventType += evt.tblEventType.DisplayDateLableAndName;
              } else {
                eventType += evt.tblEventType.Name;
              }
            } else {
              eventType += evt.tblEventType.DisplayDateLable;
            }

            eventType += " (";
            eventType += evt.dateStart.ToShortDateString();
            eventType += ")</b>";
            return eventType;
          } else {
            return "<b style='color: #ff0000;'>Pass borttaget!</b>";
          }
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return "<b style='color: #ff0000;'>Pass saknas!</b>";
        }
      }

      public string EventTypeColour(int flexTimeId, int index, string userId) {
        try {
          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.FlexTimeHistoryList(flexTimeId, userId);

          if (historyItems != null && historyItems.Any()) {
            string eventId = historyItems[index].fkEventId;
            DataAccessLayer.tblEvent evt = SchemaManager.Instance.RetriveEvent(eventId);
            if (evt != null) {
              // The type's Color is stored without '#', so the prefix is added before it goes into
              // the inline background style.
              string colour = "#" + evt.tblEventType.Color;

              return "<div class=\"divEventBackground\" style=\"background-color:" + colour + ";\" ></div>";
            }
          }
          return "";
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(Ixnerix.BusinessLogic.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return "";
        }
      }

      /// <summary>
      /// Returns the raw history row at index, or null when the history is empty or unavailable; an
      /// out-of-range index is caught, logged and also yields null.
      /// </summary>
      public DataAccessLayer.tblFlexTimeHistory FlexTimeHistory(int flexTimeId, int index, string userId) {

        try {

          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.FlexTimeHistoryList(flexTimeId, userId);

          if (historyItems != null && historyItems.Any()) {
            return historyItems[index];
          }
          return null;
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return null;
        }
      }

      /// <summary>
      /// Resolves the row's createdBy id to a user, giving the person who made that change, or
      /// null.
      /// </summary>
      public DataAccessLayer.tblUsers FlexSaldoChanger(int flexTimeId, int index, string userId) {

        try {
          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.FlexTimeHistoryList(flexTimeId, userId);
          if (historyItems != null && historyItems.Any()) {
            DataAccessLayer.tblUsers user = this.um.RetriveUser(historyItems[index].createdBy, true);
            if (user != null) {
              return user;
            }
          }
          return null;
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return null;
        }
      }

      /// <summary>
      /// Sums flexSaldo over the full history, not the 400-item cap, for entries created strictly
      /// before date. With +30 earlier and -15 at date, this gives "30" while FlexSaldoAfterChange
      /// gives "15". A null history throws inside the try and yields "".
      /// </summary>
      public string FlexSaldoBeforeChange(int flexTimeId, string userId, DateTime date) {
        try {
          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.um.ListFlexTimeHistoryByFlexId(flexTimeId, userId);
          List<DataAccessLayer.tblFlexTimeHistory> filterItems = historyItems.Where(f => f.createdDate < date).ToList();
          int sum = filterItems.Sum(e => e.flexSaldo);
          return sum.ToString();
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return "";
        }
      }

      public string FlexSaldoAfterChange(int flexTimeId, string userId, DateTime date) {
        try {
          List<DataAccessLayer.tblFlexTimeHistory> historyItems = this.um.ListFlexTimeHistoryByFlexId(flexTimeId, userId);
          // Uses <= so that the entry stamped exactly at date is included, which is the only
          // difference from FlexSaldoBeforeChange.
          List<DataAccessLayer.tblFlexTimeHistory> filterItems = historyItems.Where(f => f.createdDate <= date).ToList();
          int sum = filterItems.Sum(f => f.flexSaldo);
          return sum.ToString();
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return "";
        }
      }

      /// <summary>
      /// Returns the row CSS class when the stored balance lies outside the company's
      /// MinSaldo..MaxSaldo settings. The limits themselves are allowed: with limits -600 and 600,
      /// a balance of 600 gives "" and 601 gives the class. Both settings need integer values,
      /// otherwise "" is returned.
      /// </summary>
      public string FlexSaldoOutsideEdgeValue(string userId) {
        try {

          DataAccessLayer.tblCompanySettingsMapping limitMappingTop = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.MaxSaldo);
          DataAccessLayer.tblCompanySettingsMapping limitMappingBottom = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(IxbeDex.CurrentCompany.GetCompany().pkId, (int)Constants.CompanySettings.MinSaldo);
          DataAccessLayer.tblFlexTime flexSaldo = this.um.GetFlexTimeByUserId(userId);

          if (limitMappingTop != null && limitMappingBottom != null && flexSaldo != null) {
            if (limitMappingTop.val_int != null && limitMappingBottom.val_int != null) {
              if (flexSaldo.flexSaldo < limitMappingBottom.val_int.Value || flexSaldo.flexSaldo > limitMappingTop.val_int.Value) {
                return "trFlexSaldoBeyondEdge";
              }
            }
          }

          return "";
        } catch (Exception ex) {
          DataAccessLayer.DBErrorLog.Log(DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex);
          return "";
        }
      }

      public string OddOrEven(int number) {
        if ((number & 1) != 0) {
          return "even";
        } else {
          return "odd";
        }
      }
      #endregion

    }
