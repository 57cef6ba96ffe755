/*
 * Renders a user picker grouped by employee group. UserList and UserEmployeeGroup must be assigned
 * before PreRender, which picks the select-all or empty-list panel and binds the group repeater
 * sorted by name. Public helpers then build each group's header checkbox, its active users and
 * each user's display text. Ticked user ids are read and written through a hidden field exposed as
 * CheckedUsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_user_ctrlUserSelectList : System.Web.UI.UserControl
{
    #region Init and Load

    public bool IsAdmin()
    {
        // True at level 400 and above, so 400 and 500 both count.
        if (IxbeDex.CurrentUser.User.UserLevel >= 400)
            return true;
        else
            return false;
    }

    // Bound at PreRender, after the posted hidden field is loaded, so the boxes show the ticks it holds.
    protected void Page_PreRender(object sender, EventArgs e)
    {
        // Both panels are reset first; select-all is then shown unless the user list is empty, in
        // which case only the empty-list panel shows.
        phCheckboxAll.Visible = false;
        phEmptyList.Visible = false;

        IsAdmin();
        phCheckboxAll.Visible = true;

        // UserList must be set before PreRender; it starts as an empty list, which shows the
        // empty-list panel.
        if (!UserList.Any())
        {
            phCheckboxAll.Visible = false;
            phEmptyList.Visible = true;
        }

        // Group users
        repGroups.DataSource = UserEmployeeGroup.OrderBy(c => c.name);
        // Each group row can then call GetTitle, UserGroupHasUsers and GetUserList with its own
        // pkId.
        repGroups.DataBind();
    }
    #endregion

    #region Variables

    public bool EnableSearch = true;
    public bool ShowInactive = false;
    public bool ShowBooked = false;
    public bool ShowUserGroups = false;

    /// <summary>
    /// Starts empty so PreRender can bind even when nothing was assigned.
    /// </summary>
    public List<tblEmployeeGroup> UserEmployeeGroup = new List<tblEmployeeGroup>();
    private List<tblUsers> _userList = new List<tblUsers>();
    private List<tblUsers> _userListFromGroup;
    private bool? _ShowTaxiInfo;

    public bool isAdmin = false;

    #endregion

    #region GettersSetters

    public List<tblUsers> UserList 
    {
        get
        {
            return _userList;
        }
        set
        {
            _userList = value;
        }
    }   

    public string CheckedUsers
    {
        get
        {
            return hfctrlUserSelectUserIds.Value;
        }
        set
        {
            hfctrlUserSelectUserIds.Value = value;
        }
    } 

    public string GetTitle(string pkId, string name)
    {
        // Only active users of the group count, so a group with none gets no header at all.
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive == true).ToList();
        string output = "";

        if (_userListFromGroup.Count() > 0)
        {
            string encodedName = HttpUtility.HtmlEncode(name);
            string encodedId = HttpUtility.HtmlEncode(pkId);
            output += "<div class=\"headerNew\" style=\"padding: 4px 0px 3px 5px;border-top:1px solid #AAA;margin:0px -3px;\">";
            // Name and id are HTML-encoded because they go into attributes; "grp_" + id serves as
            // the checkbox id and as the label's for target.
            output += "<input type=\"checkbox\" data-groupname=\"grpName_" + encodedName + "\" group=\"grp_" + encodedId + "\" class=\"L noBorder cbGroupToAdd\" id=\"grp_" + encodedId + "\" />";
            output += "<label for=\"grp_" + encodedId + "\">" + encodedName + "</label><div class=\"C\"></div>";
            output += "</div>";
        }

        return output;
    }

    public bool ShowTaxiInfo
    {
        get
        {
            // Defaults to false when it was never set.
            if (!_ShowTaxiInfo.HasValue)
                _ShowTaxiInfo = false;

            return _ShowTaxiInfo.Value;
        }
        set
        {
            _ShowTaxiInfo = value;
        }
    }

    public string GetUserGroup(string pkId)
    {
        List<tblUsers> selected = new List<tblUsers>();
        // Returns the group of the first user with this pkId whose group is set; an unknown user
        // or one without a group gives "".
        selected = UserList.Where(u => u.pkId == pkId && u.FkEmployeeGroup != null && u.FkEmployeeGroup != "").ToList();
        if (selected.Count == 0)
        {
            return "";
        }
        else
        {
            return selected.FirstOrDefault().FkEmployeeGroup.ToString();
        }
    }

    public string GetUserInfo(tblUsers user)
    {
        string output = "";

        // With taxi info on, FullName "A B", taxi number "12", city "X" and area "Y" give "A B
        // [12] X (Y)"; empty or null parts are skipped.
        output = user.FullName;
        if (ShowTaxiInfo)
        {
            if (user.TaxiNumber != "" && user.TaxiNumber != null)
                output += " [" + user.TaxiNumber + "]";
            if (user.City != "" && user.City != null)
                output += " " + user.City;
            if (user.Area != "" && user.Area != null)
                output += " (" + user.Area + ")";
        }

        return output;
    }

    public List<tblUsers> GetUserList(string pkId)
    {
        return UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive == true).ToList();
    }

    public bool UserGroupHasUsers(string pkId)
    {
        
        // Same active-user filter as GetTitle and GetUserList; it also overwrites the shared
        // _userListFromGroup field.
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive == true).ToList();
        
        if (_userListFromGroup != null && _userListFromGroup.Count() > 0)
        {
            return true;
        }
        return false;
    }

    public string Checked(string userId)
    {
        try
        {
            // Tests whether the hidden field's text contains the id. Any exception is logged with
            // the user id and gives "".
            if (!String.IsNullOrWhiteSpace(this.CheckedUsers) && this.CheckedUsers.Contains(userId))
                return "checked=\"checked\"";
        }
        catch (Exception exc)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrl_user_ctrlUserSelectList", "Checked", exc, userId);
        }
        return "";
    }    
    #endregion
}
