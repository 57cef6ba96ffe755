/*
 * Switches between five editor panels (site, menu, page, settings, update). Each link button's
 * handler shows exactly one panel and hides the other four. Page_Load changes no panel, so what
 * shows depends only on which handler last ran.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class AdminPanel : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void lBtnSite_Click(object sender, EventArgs e)
        {
            // Every handler sets all five Visible flags rather than only the ones that change, so
            // the result never depends on which panel was showing before the click.
            pnlUpdate.Visible = false;
            pnlSettings.Visible = false;
            pnlMenu.Visible = false;
            pnlPage.Visible = false;
            pnlSite.Visible = true;
        }

        protected void lBtnMenu_Click(object sender, EventArgs e)
        {
            pnlUpdate.Visible = false;
            pnlSettings.Visible = false;
            pnlMenu.Visible = true;
            pnlPage.Visible = false;
            pnlSite.Visible = false;
        }


        protected void lBtnPage_Click(object sender, EventArgs e)
        {
            pnlUpdate.Visible = false;
            pnlSettings.Visible = false;
            pnlMenu.Visible = false;
            pnlPage.Visible = true;
            pnlSite.Visible = false;
        }

        protected void lBtnSettings_Click(object sender, EventArgs e)
        {
            pnlUpdate.Visible = false;
            pnlSettings.Visible = true;
            pnlMenu.Visible = false;
            pnlPage.Visible = false;
            pnlSite.Visible = false;
        }
        protected void lBtnUpdate_Click(object sender, EventArgs e)
        {
            pnlUpdate.Visible = true;
            pnlSettings.Visible = false;
            pnlMenu.Visible = false;
            pnlPage.Visible = false;
            pnlSite.Visible = false;
        }
    }
}
#pragma warning restore 1591
