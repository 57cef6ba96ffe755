/*
 * Lists the company's employee groups, each with its active users, for choosing users. UserList
 * leaves out ids already in CurrentState.SelectedUsers unless the showSelectedUsers query value is
 * present. While the repeater binds, GetTitle must run for a group before GetUserList, because
 * GetUserList returns the list that GetTitle cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_inner_ctrlDropDrownUserGroupsAndUsers : System.Web.UI.UserControl
{
    public bool ShowSelectedUsers = false;

    List<tblEmployeeGroup> _userEmployeeGroup = null;
    List<tblUsers> _userListFromGroup = null;
    List<tblUsers> _userList = null;

    public List<tblEmployeeGroup> UserEmployeeGroup
    {
        get
        {
            if (_userEmployeeGroup == null)
                _userEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);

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
                _userList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "");
            }

            // Each get builds a new list, filtered against the selection as it stands at that
            // moment. The unfiltered company list is fetched only once.
            if (ShowSelectedUsers)
                return _userList.ToList();
            else
                return _userList.Where(l => !CurrentState.SelectedUsers.Contains(l.pkId)).ToList();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.IsAuthenticated)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["showSelectedUsers"]))
                ShowSelectedUsers = true;

            repGroups.DataSource = UserEmployeeGroup;
            repGroups.DataBind();
        }
    }

    public string GetTitle(string pkId, string name)
    {
        // Keeps only the group's active users. If none remain, the title is empty.
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive).ToList();

        return _userListFromGroup.Any() ? name : "";
    }

    public List<tblUsers> GetUserList(string pkId)
    {
        // Ignores pkId and returns the users cached by the latest GetTitle call.
        return _userListFromGroup;
    }
}
