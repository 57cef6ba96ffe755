/*
 * Lists a company's users who have an overtime record, and the overtime for one chosen user. Every
 * load binds the user repeater. A postback also shows the date area. A postback event whose
 * argument has exactly two colon-separated parts binds the event repeater to the overtime list.
 * That list is built once per control instance from the company's users, keeping only those whose
 * overtime lookup is not null. Users at level 100 see only their own entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_reports_ctrlOvertimeReport : System.Web.UI.UserControl, IPostBackEventHandler {
    public int TotalColSpan = 7;
    public string DdlOrderByIndex = "0";
    public string CurrentSortGroup;

    private readonly SchemaManager sm = SchemaManager.Instance;
    private readonly UserManger um = new UserManger();
    private List<tblUsers> _currentUserList;
    CompanyUserList _currentList;

    List<CompanyUserList> _overtimeUserList;

    protected void Page_Load(object sender, EventArgs e) {
        // Binding runs before the postback check, so the user repeater is filled on the first load
        // and on every postback.
        repCurrentUserList.DataSource = CurrentUserList;
        repCurrentUserList.DataBind();

        if (!Page.IsPostBack) {
            phEmptyList.Visible = true;
            return;
        }

        phEmptyList.Visible = false;
        phHasDate.Visible = true;
    }

    public string IsAdmin() {
        // Levels below 500 get a hiding style; every other level gets "border".
        return IxbeDex.CurrentUser.User.UserLevel < 500 ? @"display:none;" : "border";
    }

    public string IsDisabled() {
        return IxbeDex.CurrentUser.User.UserLevel == 100 ? "disabled" : "enabled";
    }

    public string IsUser() {
        // Only level 100 users get their own pkId back; all other levels get an empty string.
        return IxbeDex.CurrentUser.User.UserLevel == 100 ? IxbeDex.CurrentUser.User.pkId : string.Empty;
    }

    public void RaisePostBackEvent(string eventArgument) {
        if (string.IsNullOrEmpty(eventArgument))
            return;

        var args = eventArgument.Split(':');
        // "a:b" loads data, while "a" or "a:b:c" is ignored.
        if (args.Length != 2)
            return;

        LoadData();
    }

    void LoadData() {
        List<CompanyUserList> overtimeUserList = OvertimeUserList;

        // Only the first company list is checked: if it exists but has no users, the repeater is
        // left unbound and keeps its previous state.
        CompanyUserList selectedUserCompanyList = overtimeUserList.FirstOrDefault();
        if (selectedUserCompanyList != null &&
            !selectedUserCompanyList.Users.Any())
            return;

        repEventList.DataSource = overtimeUserList;
        repEventList.DataBind();
    }

    Ixnerix.DataAccessLayer.RetriveOvertimeByUserId_Result RetrieveOvertimeForUser(string userId) {
        return um.RetrieveOvertimeByUserId(userId, 0);
    }

    List<CompanyUserList> ListUsers() {
        var cul = new List<CompanyUserList> { GetUsers() };
        return cul;
    }

    CompanyUserList GetUsers() {
        List<tblUsers> overtimeUsers = um.GetUserAllListFromCompanyId(IxbeDex.CurrentCompany.GetCompany().pkId, "komptid");

        // This makes one overtime query per user, and a null result marks that user for removal.
        // ToList materializes the matches first, so the removal loop doesn't change the list while
        // it is being enumerated.
        List<tblUsers> usersToRemove = overtimeUsers.Select(user => new {
            user,
            userHasOvertime = RetrieveOvertimeForUser(user.pkId)
        }).Where(a => (a.userHasOvertime == null)).Select(a => a.user).ToList();

        foreach (var removeUser in usersToRemove)
            overtimeUsers.Remove(removeUser);

        var cul = new CompanyUserList {
            CompanyId = IxbeDex.CurrentCompany.GetCompany().pkId,
            Users = overtimeUsers
        };
        return cul;
    }

    public List<tblUsers> CurrentUserList {
        get {
            // The cache is rebuilt when it is null or empty, so an empty result queries again on
            // every access. It calls GetUsers directly rather than reading OvertimeUserList, which
            // repeats the per-user overtime queries.
            if (_currentUserList == null || !_currentUserList.Any()) {
                _currentUserList =
                    GetUsers().Users.OrderBy(e => e.LastName)
                        .Select(users => users)
                        .Distinct()
                        .ToList();

                // Level 100 users are cut down to their own record after the cache is filled.
                if (IxbeDex.CurrentUser.User.UserLevel == 100)
                    _currentUserList.RemoveAll(
                        e => e.pkId != IxbeDex.CurrentUser.User.pkId);
            }
            return _currentUserList;
        }
    }

    public CompanyUserList CurrentList {
        get {
            if (_currentList == null)
                _currentList = OvertimeUserList.FirstOrDefault();
            return _currentList;
        }
        set { _currentList = value; }
    }

    public List<tblUsers> GetUsersForCurrentList() {
        List<tblUsers> currentUsers = CurrentList.
            Users.Distinct().
            OrderBy(e => e.LastName).
            Select(users => users).
            ToList();

        // An empty hidden field or "-1" keeps every user; any other value keeps only the user
        // whose pkId matches it.
        if (!string.IsNullOrWhiteSpace(hfLoadUser.Value) && hfLoadUser.Value != "-1")
            currentUsers.RemoveAll(e => e.pkId != hfLoadUser.Value);

        return currentUsers;
    }

    public Dictionary<string, string> GetGroupListBySortOrder() {
        var d = new Dictionary<string, string> {
            {"Flextid", "Default"}
        };
        return d;
    }

    public string SetCurrentSortGroup(string groupId) {
        CurrentSortGroup = groupId;
        // This drops the column span from its default of 7 to 1 and returns an empty string.
        TotalColSpan = 1;
        return "";
    }

    public string SetCurrentList(CompanyUserList list) {
        CurrentList = list;
        return "";
    }

    public List<CompanyUserList> OvertimeUserList {
        get {
            if (_overtimeUserList == null)
                _overtimeUserList = ListUsers();
            return _overtimeUserList;
        }
    }

    public List<UserWithOvertime> ListUsersAndOvertimes(string userId) {
        try {
            var currentUsers = new List<UserWithOvertime>();
            var UserOvertime = new UserWithOvertime();
            var userList = OvertimeUserList.Where(e => e.CompanyId == IxbeDex.CurrentCompany.GetCompany().pkId).Select(e => e.Users).FirstOrDefault();
            if (userList != null)
                UserOvertime.Users = userList.SingleOrDefault(e => e.pkId == userId);

            if (UserOvertime.Users == null) return currentUsers;

            var saldooverallresult = um.RetrieveOvertimeByUserId(UserOvertime.Users.pkId, 0);
            if (saldooverallresult != null)
                UserOvertime.Overtime = saldooverallresult;
            else
                UserOvertime.Overtime = new RetriveOvertimeByUserId_Result { saldo = 0 };

            currentUsers.Add(UserOvertime);
            return currentUsers;
        } catch (Exception ex) {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), GetType().FullName, ex);
        }
        return new List<UserWithOvertime>();
    }

    /// <summary>
    /// Pairs one user record with its overtime lookup result.
    /// </summary>
    public class UserWithOvertime {
        public tblUsers Users { get; set; }
        public RetriveOvertimeByUserId_Result Overtime { get; set; }
    }

    /// <summary>
    /// Groups a company id with the users kept for it.
    /// </summary>
    public class CompanyUserList {
        public String CompanyId { get; set; }
        public List<tblUsers> Users { get; set; }
    }
}
