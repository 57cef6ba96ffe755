/*
 * Shows profile details for the user given by the "uid" query value, but only to authenticated
 * requests. The user and their first extended record are loaded into public fields, and the page
 * is data-bound only when the user exists. GetUserGroup and GetUserAccess turn stored ids and
 * levels into display text for the markup.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_UserInfo : System.Web.UI.Page {
    UserManger um = new UserManger();

    public tblUsers UserInfo;
    public tblUsersExtended UserInfoExtended;
    private string userId;

    protected void Page_Load(object sender, EventArgs e) {
        if (!Request.IsAuthenticated)
            return;

        userId = Request.QueryString["uid"];

        if (!String.IsNullOrEmpty(userId)) {
            UserInfo = um.RetriveUser(userId, true);
            if (UserInfo != null) {
                UserInfoExtended = UserInfo.tblUsersExtended.FirstOrDefault();
                // An empty extended record takes the place of a missing one, so bindings to its
                // fields get an object rather than null.
                if (UserInfoExtended == null)
                    UserInfoExtended = new tblUsersExtended();

                DataBind();
            }
        }
    }

    public string GetUserGroup() {
        if (UserInfo != null) {
            List<tblEmployeeGroup> gd = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            // The group name is looked up among the current company's groups, and an empty string
            // is returned when no group matches.
            tblEmployeeGroup group = gd.FirstOrDefault(x => x.pkId == UserInfo.FkEmployeeGroup);
            if (group != null)
                return group.name;
        }
        return "";
    }

    /// <summary>
    /// The numeric level is cast to the UserLevelName enum, so a value that has no enum member
    /// comes out as its number.
    /// </summary>
    public string GetUserAccess(int userLevel) { return ((GlobalEnums.UserLevelName)userLevel).ToString(); }
}
