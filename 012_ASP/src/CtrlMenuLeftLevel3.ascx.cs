/*
 * Fills the repeater with the level-3 menu supplied by the hosting page. The page must be a
 * MELVALIN.Site.Page, or the cast throws an InvalidCastException.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.Common;

public partial class ctrl_CtrlMenuLeftLevel3 : System.Web.UI.UserControl
{
    protected Repeater repMenu;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first load leaves postbacks to restore the repeater's items from
        // view state instead of fetching the menu again.
        if (!IsPostBack)
        {
            repMenu.DataSource = ((MELVALIN.Site.Page)(this.Page)).GetMenuFromLevel(3);
            repMenu.DataBind();
        }
    }

   

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
