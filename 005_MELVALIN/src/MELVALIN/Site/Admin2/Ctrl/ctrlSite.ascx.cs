/*
 * Fills a dropdown and a grid with the themes table and lets the user add an entry or switch grid
 * rows into and out of edit mode. On init, unauthenticated profiles stop early; otherwise
 * JClassTest runs its tests and a ParamChecker is created. On the first request only, that checker
 * matches the route before loadSite binds the data. The add-button handler uses the checker
 * created in OnInit, and every handler that changes something calls loadSite again.
 */
using MELVALIN.Site.Admin2.Data;
using MELVALIN.Site.Admin2.Data.Test;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlSite : System.Web.UI.UserControl
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Unauthenticated requests return before the tests, the ParamChecker and the data
            // binding run, so nothing is bound for them.
            if (!Profile.IsAuthenticated)
                return;

            JClassTest.RunAllTests(User.Identity.Name);


            _pc = new ParamChecker(LogSource.CtrlSite);

            // Binding happens only on the first request; after a postback, the handlers below call
            // loadSite themselves when they change something.
            if (!IsPostBack)
            {
                _pc.MatchRoute(
                    _pc.AddConv(
                        Convert.RouteData.Route.ctrlSite.Conv,
                        Convert.RouteData.Field.counter1,
                        delegate()
                        {
                        }
                )); 
                
                loadSite();
            }

            jLog.Verbose("I.ctrlSite.Exit", "ClassName", "ctrlAuthor");
        }



        void loadSite()
        {
            // The dropdown and the grid share one themes table; the dropdown takes Id as its value
            // and Alias as its text.
            DataTable dt_theme = Util.GeneralTables.GetThemes();
            this.ddlSite.DataSource = dt_theme;
            this.ddlSite.DataValueField = "Id";
            this.ddlSite.DataTextField = "Alias";
            this.ddlSite.DataBind();
            
            this.gwSite.DataSource = dt_theme;
            this.gwSite.DataBind();
        }

        protected void btnAddNewSite_Click(object sender, EventArgs e)
        {
            // EditSite is called with id 0 and the textbox text inside the ParamChecker click
            // event, and then loadSite rebinds so the new entry shows in both controls.
            _pc.AddClickEvent(
                Convert.MenuRoute.SiteSite.AddSite.Conv,
                Convert.MenuRoute.SiteSite.AddSite.Field.menu_counter1,
                delegate()
                {
                    (Cntx as MasterSite).Helper.EditSite(0, tbNewSite.Text);
                    loadSite();
                }
            );

        }

        protected void gwSite_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // change the edit index on the grid view
            gwSite.EditIndex = e.NewEditIndex;
            // reload the grid from database
            loadSite();
        }

        protected void gwSite_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // change the edit index on the grid view
            gwSite.EditIndex = -1;
            // reload the grid from database
            loadSite();
        }

        protected void gwSite_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

        }

        protected void gwSite_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }
    }
}
