/*
 * Handles access level and sign-out for this page. OnPreInit copies the signed-in user's level
 * into CurrentAccessLevel before the base page runs. A signout query key clears state, signs the
 * user out and redirects to "?".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.BusinessLogic;
using System.Web.Services;
using System.Web.Services.Protocols;

public partial class _Taxi : MELVALIN.Site.Page
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divMain;
    #region Event Handlers
    protected override void OnPreInit(EventArgs e)
    {
        // Anonymous requests leave CurrentAccessLevel unchanged and go straight to base.OnPreInit.
        if (Request.IsAuthenticated)
            CurrentAccessLevel = IxbeDex.CurrentUser.User.UserLevel.Value;
        base.OnPreInit(e);
    }
    
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["signout"] != null)
        {
            CurrentState.ClearState();
            UserManger userMgr = new UserManger();
            userMgr.SignOutUser();
            Response.Redirect("?");
        }
    }
    #endregion

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

}
