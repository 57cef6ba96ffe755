/*
 * Builds a staff listing: on load it gathers the company's users outside internal employee groups
 * and all of the company's employee groups. It hands the users to a user combo box and binds the
 * name-sorted groups to two repeaters. GetTitle stores a group's active users in a shared field
 * that GetUserList returns, so GetTitle must run for a group before GetUserList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class Ajax_taxi_StatisticsStaff : System.Web.UI.Page
{

    UserManger um = new UserManger();
    List<tblEmployeeGroup> UserEmployeeGroup = new List<tblEmployeeGroup>();
    List<tblUsers> _userListFromGroup;
    List<tblUsers> UserList = new List<tblUsers>();
   
    /// <summary>
    /// Nullable backing field for ShowTaxiInfo, which reads an unset value as false.
    /// </summary>
    private bool? _ShowTaxiInfo = null;   





    protected void Page_Load(object sender, EventArgs e)
    {

        ShowTaxiInfo = true;
        phEmpGroupFilter.Visible = false;


        // The group filter appears only at level 400 or higher; a null level makes the comparison
        // false, so the filter stays hidden.
        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel >= 400 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null)
            phEmpGroupFilter.Visible = true;

        // Users whose employee group is flagged internal are dropped here, so no helper below ever
        // sees them.
        UserList = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.tblEmployeeGroup.isInternal == false).ToList();
        UserEmployeeGroup = Ixnerix.BusinessLogic.SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        CtrlUserComboBox1.UserList = UserList;
        CtrlUserComboBox1.ShowTaxiInfo = true;
        CtrlUserComboBox1.Width = "213";

        repGroups.DataSource = UserEmployeeGroup.OrderBy(c => c.name);
        repGroups.DataBind();

        repGroups2.DataSource = UserEmployeeGroup.OrderBy(c => c.name);
        repGroups2.DataBind();




    }

    public String GetTitle(String pkId, String name)
    {
        // Keeps only that group's active users; for example, two active and one inactive member
        // give a list of two.
        _userListFromGroup = UserList.Where(u => u.FkEmployeeGroup == pkId && u.IsActive == true).ToList();

        // A group with no active users gets an empty string instead of a header.
        if (_userListFromGroup.Count() > 0)
            return "<div class=\"ui-widget-header\" style=\"padding: 1px 0px 1px 5px;border:1px solid #AAA;margin:0px -3px;\"><b>" + name + "</b></div>";
        else
            return "";
    }

    public Boolean ShowTaxiInfo
    {
        get
        {
            if (_ShowTaxiInfo == null)
                _ShowTaxiInfo = false;
            return _ShowTaxiInfo.Value;
        }
        set { _ShowTaxiInfo = value; }
    }

    public string GetUserGroup(string pkId)
    {
        List<tblUsers> listFromGroup = new List<tblUsers>();

        // Matches the one user by id, and only if that user has a non-empty group key.
        listFromGroup = UserList.Where(u => u.pkId == pkId && u.FkEmployeeGroup != null && u.FkEmployeeGroup != "").ToList();
        if (listFromGroup.Count != 0)
        {
            // print groupId
            return listFromGroup.FirstOrDefault().FkEmployeeGroup.ToString();
        }
        return "";
    }
    /// <summary>
    /// Skriv ut namnet på användaren och var personen är.
    /// </summary>
    /// <param name="user"></param>
    /// <returns></returns>
    public String GetUserInfo(tblUsers user)
    {
        var strReturn = "";

        strReturn = user.FullName;
        // With taxi info on, a user with taxi number 12, city "Town" and area "North" becomes
        // "FullName [12] Town (North)"; empty or null parts are skipped.
        if (ShowTaxiInfo == true)
        {
            if (user.TaxiNumber != "" && user.TaxiNumber != null)
                strReturn += " [" + user.TaxiNumber + "]";

            if (user.City != "" && user.City != null)
                strReturn += " " + user.City;

            if (user.Area != "" && user.Area != null)
                strReturn += " (" + user.Area + ")";
        }


        return strReturn;
    }

    /// <summary>
    /// Ignores pkId and returns the list left by the most recent GetTitle call.
    /// </summary>
    public List<tblUsers> GetUserList(String pkId)
    {
        // pkId i detta fall innehåller vilken grupp vi vill visa.
        return _userListFromGroup;
    }
    
    public Boolean IsAdmin()
    {
        // Uses the same level-400 threshold as the filter check in Page_Load.
        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel >= 400 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel != null)
            return true;
        else
            return false;

    }  

    
}
