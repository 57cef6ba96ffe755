/*
 * Fills a user-selection control from the "uid" and "sys" query values and exposes the requested
 * user id. When both values are present the control receives one built-in system user with that
 * id; otherwise it receives the company's active users outside internal employee groups together
 * with all of the company's employee groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventUserRepeater : System.Web.UI.Page
{
    public string singleUserId = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        string userId = Request.QueryString["uid"];
        string systemId = Request.QueryString["sys"];

        // "-1" only leaves singleUserId empty; it does not change which branch runs below.
        if (!string.IsNullOrEmpty(userId) && userId != "-1")
        {
            singleUserId = userId;
        }

        if (!(string.IsNullOrEmpty(systemId)) && (!string.IsNullOrEmpty(userId)))
        {
            LoadSystemUsers(userId);
        }
        else
        {
            LoadUsers();
        }
    }

    private void LoadUsers()
    {
        UserManger userManager = new UserManger();
        // Keeps only active users whose employee group is not internal.
        List<tblUsers> userList = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => u.IsActive && !u.tblEmployeeGroup.isInternal).ToList();
        // ToList never returns null, so the controls are set even when no user qualifies.
        if (userList != null)
        {
            ucctrlUserSelectList.UserList = userList;
            ucctrlUserSelectList.UserEmployeeGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        }
    }

    /// <summary>
    /// Builds a single user with the requested id in a group named "System" with pkId "undefined",
    /// user level 100 and active for one more year; the same group instance is the only entry in
    /// the group list.
    /// </summary>
    private void LoadSystemUsers(string userId)
    {
        List<tblUsers> userList = new List<tblUsers>();
        List<tblEmployeeGroup> employeeGroupList = new List<tblEmployeeGroup>();

        tblEmployeeGroup employeeGroup = new tblEmployeeGroup { name = "System", pkId = "undefined" };
        userList.Add(new tblUsers { FirstName = "Dynamiskt", LastName = "Behov", pkId = userId, tblEmployeeGroup = employeeGroup, UserLevel = 100, ActiveToDate = DateTime.Now.AddYears(1) });
        employeeGroupList.Add(employeeGroup);
        ucctrlUserSelectList.UserList = userList;
        ucctrlUserSelectList.UserEmployeeGroup = employeeGroupList;
    }
}
