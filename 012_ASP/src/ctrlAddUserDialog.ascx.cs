/*
 * Lets the user pick users from the current user's company and passes the picks to the host page.
 * Picked ids are kept in CurrentState.SelectedUsers. Postbacks of the form command:value add ids
 * to that list, rebind the repeater, and raise AddUser with the matching tblUsers rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_inner_ctrlAddUserDialog : System.Web.UI.UserControl, IPostBackEventHandler
{
    #region Delegates
    public delegate void AddUserHandler(List<tblUsers> userList);
    public event AddUserHandler AddUser;
    #endregion

    public List<tblUsers> selectedUserList;


    List<tblUsers> _userList = null;
    public List<tblUsers> SelectedUserList
    {
        get
        {
            // Recomputed on every get: the rows of UserList whose pkId is in the selection, kept
            // in UserList order.
            selectedUserList = UserList.Where(u => CurrentState.SelectedUsers.Contains(u.pkId)).ToList();
            return selectedUserList;
        }
    }

    public List<tblUsers> UserList
    {
        get
        {
            // Loaded once per control instance from the current user's company, unless a caller
            // has already assigned a list through the setter.
            if (_userList == null)
                _userList = UserManager.Instance.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId);

            return _userList;
        }
        set { _userList = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Returns a CSS display value. With remove false it gives "block" only when the id is not
    /// selected; with remove true it gives "block" only when the id is selected.
    /// </summary>
    public string IsUserSelected(string pkId, bool remove)
    {
        if (!CurrentState.SelectedUsers.Contains(pkId))
        {
            if (!remove)
                return "block";
            else
                return "none";
        }
        else
        {
            if (!remove)
                return "none";
            else
                return "block";
        }
    }

    public void LoadAvailableUsers()
    {
        repUsers.DataSource = UserList;
        repUsers.DataBind();
    }

    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        string[] arguments = eventArgument.Split(':');
        // The argument must split into exactly two parts, such as "addUser:42". For addUsers the
        // second part is not read, because the ids come from the hidden field.
        if (arguments.Length != 2)
            return;

        switch (arguments[0])
        {
            case "addUser":
                if (!CurrentState.SelectedUsers.Contains(arguments[1]))
                    CurrentState.SelectedUsers.Add(arguments[1]);

                // Assigns the list back to itself so that the CurrentState setter runs after the
                // in-place Add.
                CurrentState.SelectedUsers = CurrentState.SelectedUsers;
                LoadAvailableUsers();
                AddUsersEvent();
                break;

            case "addUsers":
                AddUsers();
                CurrentState.SelectedUsers = CurrentState.SelectedUsers;
                LoadAvailableUsers();
                AddUsersEvent();
                break;
        }
    }

    private void AddUsersEvent()
    {
        if (AddUser == null)
            return;

        selectedUserList = UserList.Where(u => CurrentState.SelectedUsers.Contains(u.pkId)).ToList();
        AddUser(SelectedUserList);
    }

    private void AddUsers()
    {
        string users = hbUsersToAdd.Value;
        if (string.IsNullOrEmpty(users))
            return;

        // Holds comma-separated ids. Empty entries and ids that are already selected are skipped,
        // so "5,,7,5" adds 5 and 7 once each.
        var userArray = users.Split(',');
        foreach (var user in userArray)
        {
            if (user.Length > 0 && !CurrentState.SelectedUsers.Contains(user))
                CurrentState.SelectedUsers.Add(user);
        }
    }
}
