/*
 * Supplies this company's users to a select-list control and a combo box. Page_Load picks the
 * source. For a UserLevel 400 user with employee-group mappings, it uses the users of those
 * groups; otherwise it uses active users outside internal groups. Markup can then call GetTitle
 * and GetUserList for each group. GetTitle filters the lazily cached UserList and stores the
 * result in _userListFromGroup, which GetUserList returns, so GetTitle must run first for each
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.Common;

public partial class Ajax_V2_UserList : System.Web.UI.Page
{
    private bool showSelectedUsers = false;
    private List<tblEmployeeGroup> _userEmployeeGroup;
    private List<tblUsers> _userListFromGroup;
    private List<tblUsers> _userList;
    protected ctrl_user_ctrlUserComboBox CtrlUserComboBox1;
    protected ctrl_user_ctrlUserSelectList ctrlUserList1;

    protected override void OnLoad(EventArgs e)
    {
        // Runs before base.OnLoad, so the expiry is already set when the Load event reaches
        // Page_Load.
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-1));
        base.OnLoad(e);
    }

    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).ToList();
            return _userEmployeeGroup;
        }
    }

    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                UserManger um = new UserManger();

                _userList =
                    um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(
                        e => !e.tblEmployeeGroup.isInternal && e.IsActive).ToList();
            }

            // The unfiltered list is cached once per request and each call returns a new copy.
            // Without showSelectedUsers, users whose pkId is in CurrentState.SelectedUsers are
            // dropped.
            if (showSelectedUsers)
                return _userList.ToList();

            return _userList.Where(l => !CurrentState.SelectedUsers.Contains(l.pkId)).ToList();
        }
    }
	
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        if (Request.IsAuthenticated)
        {
            // Any non-empty value turns this on, including "false" or "0".
            if (!string.IsNullOrEmpty(Request.QueryString["showSelectedUsers"]))
                showSelectedUsers = true;

            UserManger um = new UserManger();
            UserManger icme = new UserManger();
            tblUsers cuser = um.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);
            List<tblUsers> usersInGroup = new List<tblUsers>();
            if (cuser.UserLevel == 400 && SchemaManager.Instance.GetEmployeeGroupIdByUser(cuser.pkId) != null && SchemaManager.Instance.GetEmployeeGroupIdByUser(cuser.pkId).Any())
            {
                List<tblEmployeeGroupSchemaViewMapping> grpList = SchemaManager.Instance.GetEmployeeGroupIdByUser(cuser.pkId);
                foreach (var userGroup in grpList)
                {
                    // Users are appended per mapping, so a group mapped twice adds its users
                    // twice.
                    usersInGroup.AddRange(um.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId).FindAll(s => s.FkEmployeeGroup == userGroup.fkEmployeeGroupId));
                }

                // Both controls share this one list instance, while the else branch queries
                // separately for each control.
                ctrlUserList1.UserList = usersInGroup;
                this.CtrlUserComboBox1.UserList = usersInGroup;
            }
            else
            {
                ctrlUserList1.UserList = icme.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal).ToList();
                this.CtrlUserComboBox1.UserList = icme.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal).ToList();
            }

            ctrlUserList1.UserEmployeeGroup = UserEmployeeGroup;
            this.CtrlUserComboBox1.Width = "300";
        }
    }

    public string GetTitle(string pkId, string name)
    {
        // Example: if a group's only active users are all in SelectedUsers, the filtered list is
        // empty and the title is an empty string.
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive).ToList();
        if (_userListFromGroup.Count > 0)
            return "<b>" + name + "</b>";
        return "";
    }

    public List<tblUsers> GetUserList(string pkId)
    {
        // Ignores pkId and returns whatever the latest GetTitle call stored, which is null if
        // GetTitle has not run.
        return _userListFromGroup;
    }
}
