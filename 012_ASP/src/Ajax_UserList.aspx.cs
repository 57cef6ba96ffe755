/*
 * Supplies the company's users and employee groups to a user-list control and a user combo box for
 * authenticated requests. UserList reads the users once, leaving out members of internal groups,
 * and hides users already in CurrentState.SelectedUsers unless the "showSelectedUsers" query value
 * is present. For each group the markup calls GetTitle and then GetUserList, and the two calls
 * share _userListFromGroup.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_UserList : System.Web.UI.Page {
    protected void Page_Load(object sender, EventArgs e) {
        Response.Cache.SetNoStore();
        if (Request.IsAuthenticated) {
            // Any non-empty value turns this on, and it has to be set before UserList is first
            // read below, because the getter filters on it.
            if (!String.IsNullOrEmpty(Request.QueryString["showSelectedUsers"]))
                showSelectedUsers = true;
            ctrlUserList1.UserEmployeeGroup = UserEmployeeGroup;
            ctrlUserList1.UserList = UserList;
            CtrlUserComboBox1.UserList = UserList;
        }
    }

    protected override void OnLoad(EventArgs e) {
        // Setting the expiry before base.OnLoad means it is already in place when the Load event
        // runs Page_Load.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-1));
        base.OnLoad(e);
    }

    private bool showSelectedUsers;
    private List<tblEmployeeGroup> _userEmployeeGroup;
    public List<tblEmployeeGroup> UserEmployeeGroup {
        get {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = 
                    (from e in SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId)
                    orderby e.name
                    select e)
                    .ToList<tblEmployeeGroup>();
            return _userEmployeeGroup;
        }
    }

    private List<tblUsers> _userListFromGroup;

    private List<tblUsers> _userList;
    public List<tblUsers> UserList {
        get {
            if (_userList == null) {
                UserManger um = new UserManger();
                _userList = 
                    (from l in um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
                    where !l.tblEmployeeGroup.isInternal
                    select l).ToList<tblUsers>();
            }
            // Each read returns a new list filtered from the cached users, so changes to the
            // selected users show up without a new database call.
            if (showSelectedUsers)
                return (from l in _userList select l).ToList<tblUsers>();
            else
                return (from l in _userList where !CurrentState.SelectedUsers.Contains(l.pkId) select l).ToList<tblUsers>();
        }
    }

    public string GetTitle(string pkId, string name) {
        // Stores the group's active users for the GetUserList call that follows, and returns the
        // bold group name only when there is at least one such user.
        _userListFromGroup = (from u in UserList where u.FkEmployeeGroup == pkId && u.IsActive select u).ToList<tblUsers>();
        if (_userListFromGroup.Count() > 0)
            return "<b>" + name + "</b>";
        return "";
    }

    /// <summary>
    /// The argument is not used; the result is whatever the latest GetTitle call stored, so
    /// GetTitle must be called first for the same group.
    /// </summary>
    public List<tblUsers> GetUserList(string pkId) { return _userListFromGroup; }
}
