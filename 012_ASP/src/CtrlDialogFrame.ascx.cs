/*
 * A user control that frames dialog content. It turns off response caching and view state and
 * instantiates an optional ContentTemplate into the phContent placeholder during init. Anonymous
 * requests are redirected to UserNotLoggedIn.aspx unless RedirectIfNotAuthenticated is set to
 * false. The markup gets the client-side close script from GetCloseMethode, whose result depends
 * on RefreshPageOnClose.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

[ParseChildren(true)]
public partial class ctrl_templates_CtrlDialogFrame : System.Web.UI.UserControl
{
    public string DialogTitle = "";
    private bool refreshPageOnClose = false;
    private bool _RedirectIfNotAuthenticated = true;

    protected override void OnLoad(System.EventArgs e)
    {
        // No-store is set before base.OnLoad, which raises Page_Load, so even a response that ends
        // in the login redirect is not cached.
        Response.Cache.SetNoStore();
        this.EnableViewState = false;
        base.OnLoad(e);
    }

    /// <summary>
    /// Returns inline JavaScript for the close handler. With RefreshPageOnClose set, the page
    /// reloads, and "return false" cancels the element's default action. Otherwise Dialog.close
    /// receives the clicked element.
    /// </summary>
    public string GetCloseMethode()
    {
        if (RefreshPageOnClose)
            return "window.location.reload();return false;";
        return "Dialog.close(this);";
    }

    public bool RefreshPageOnClose
    {
        get { return this.refreshPageOnClose; }
        set { this.refreshPageOnClose = value; }
    }
    public bool RedirectIfNotAuthenticated
    {
        get { return this._RedirectIfNotAuthenticated; }
        set { this._RedirectIfNotAuthenticated = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Request.IsAuthenticated && RedirectIfNotAuthenticated)
        {
            Response.Cache.SetNoStore();
            this.EnableViewState = false;
            // Passing true ends the response here, so the rest of the page lifecycle does not run
            // for anonymous users.
            Response.Redirect("UserNotLoggedIn.aspx", true);
        }
    }

    [PersistenceMode(PersistenceMode.InnerProperty)]
	[TemplateContainer(typeof(TemplateControl))]
	[TemplateInstance(TemplateInstance.Single)]
	public ITemplate ContentTemplate
	{
		get { return content; }
		set { content = value; }
	}

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		// The template is built in OnInit, before view state and postback data are loaded, so its
		// child controls keep their state across postbacks.
		if (content != null) content.InstantiateIn(phContent);
	}

    #region properties

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    private ITemplate content;

    #endregion
}
