/*
 * Page method that stores the given user id as the current staff id in CurrentState. It returns
 * the id prefixed with "Uid: ". Page_Load is empty.
 */
#region Using Directives

using System;
using System.Web.Services;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

#endregion

public partial class Ajax_tidrapport_setStaffId : System.Web.UI.Page
{

    [WebMethod]
    public static string SetCurrentUser(string userId)
    {
        // Stored as given, with no check, so null or empty values are kept too.
        CurrentState.CurrentStaffId = userId;

        return "Uid: " + userId;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
