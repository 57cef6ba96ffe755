/*
 * Loads the current user's company users, keeps only active ones whose employee group is not
 * internal, and on each load binds one repeater row per distinct employee group. UserList is
 * fetched lazily and cached, and EmployeeGroupList is derived from it. GetUsersByGroupId and
 * GetUserInfoById read the cached _userList field directly, so UserList must be read first.
 * Page_Load does that through EmployeeGroupList, unless that list was assigned from outside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;

public class ctrl_user_ctrlUserComboBox : System.Web.UI.UserControl
{
    private List<EmployeeGroup> _employeeGroupList = null;
    private List<tblUsers> _userList = null;
    private bool _ShowTaxiInfo = false;
    private string _Width = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        repEmployeeGroup.DataSource = EmployeeGroupList;
        repEmployeeGroup.DataBind();
    }

    public List<EmployeeGroup> EmployeeGroupList
    {
        get
        {
            if (_employeeGroupList == null)
                _employeeGroupList = GetEmployeeGroupsFromUserList();
            return _employeeGroupList;
        }
        set { _employeeGroupList = value; }
    }

    public List<tblUsers> UserList
    {
        get {
            if (_userList == null)
                _userList = UserManager.Instance.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u=>(u.tblEmployeeGroup.isInternal == false && u.IsActive == true)).ToList();
            return _userList; }
        set { _userList = value; }
    }

    public class EmployeeGroup
    {
        public string pkId
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
    }

    public class GroupIdComparer : IEqualityComparer<tblUsers>
    {
        public bool Equals(tblUsers a, tblUsers b)
        {
            // Two users count as equal when their employee groups share a pkId, even if the users
            // differ.
            return a.tblEmployeeGroup.pkId == b.tblEmployeeGroup.pkId;
        }

        //important!!
        public int GetHashCode(tblUsers obj)
        {
            // The hash must agree with Equals, or Distinct would keep several users of one group.
            // A null pkId hashes to 0.
            return (obj.tblEmployeeGroup.pkId != null ? obj.tblEmployeeGroup.pkId.GetHashCode() : 0);
        }
    }

    public List<EmployeeGroup> GetEmployeeGroupsFromUserList()
    {
        // Distinct keeps the first user met in each group, so that user's group supplies the name.
        // Three users in groups A, A and B give two entries.
        List<tblUsers> tempTblUsers = UserList.Distinct(new GroupIdComparer()).ToList();

        List<EmployeeGroup> list = new List<EmployeeGroup>();

        foreach (tblUsers user in tempTblUsers)
        {
            list.Add(new EmployeeGroup() { pkId = user.tblEmployeeGroup.pkId, Name = user.tblEmployeeGroup.name });
        }
        return list;
    }

    public List<tblUsers> GetUsersByGroupId(string groupId)
    {
        // Uses the field, not the property, so nothing is loaded here.
        return _userList.Where(c=>c.tblEmployeeGroup.pkId == groupId).ToList();
    }

    public bool ShowTaxiInfo
    {
        get
        {
            return _ShowTaxiInfo;
        }
        set
        {
            _ShowTaxiInfo = value;
        }
    }

    public string Width
    {
        get
        {
            // An unset or null width falls back to "180".
            if (_Width == null)
                _Width = "180";
            return _Width;
        }
        set
        {
            _Width = value;
        }
    }

    public string GetWidth()
    {
        return Width;
    }


    public string GetUserInfoById(string pkId)
    {
        string FullName = "";

        tblUsers u = _userList.Where(c => c.pkId == pkId).FirstOrDefault();

        FullName = u.FullName;

        // For example, with a TaxiNumber of "12", City "X" and Area "Y", the result is "Name [12]
        // X (Y)". Each empty part is skipped.
        if (ShowTaxiInfo) {
            if (!string.IsNullOrEmpty(u.TaxiNumber))
                FullName += " [" + u.TaxiNumber + "]";
            if (!string.IsNullOrEmpty(u.City))
                FullName += " " + u.City;
            if (!string.IsNullOrEmpty(u.Area))
                FullName += " (" + u.Area + ")";
        }
        return FullName;
    }

    protected System.Web.UI.WebControls.Repeater repEmployeeGroup;
}
