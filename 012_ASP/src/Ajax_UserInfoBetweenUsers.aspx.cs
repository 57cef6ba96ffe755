/*
 * Loads the user named by the uid query string for an authenticated request and data-binds the
 * page, so the markup can read UserInfo and UserInfoExtended.
 */
using System;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_UserInfoBetweenUsers : System.Web.UI.Page
{
    #region Members
    public tblUsers UserInfo;
    public tblUsersExtended UserInfoExtended;
    private UserManger um = new UserManger();
    string userId;
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Request.IsAuthenticated) return;

        userId = Request.QueryString["uid"];
        if (!String.IsNullOrEmpty(userId))
        {
            UserInfo = um.RetriveUser(userId, true);
            if (UserInfo != null)
            {
                // Falls back to an empty extended record so bound markup can read its fields even
                // when the user has none.
                UserInfoExtended = UserInfo.tblUsersExtended.FirstOrDefault() ?? new tblUsersExtended();
                DataBind();
            }
        }
    }
}
