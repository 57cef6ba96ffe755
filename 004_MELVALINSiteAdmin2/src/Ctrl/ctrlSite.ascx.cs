/*
 * Manages the sites stored in ~/site.config: a GridView shows every item, a drop-down lists their
 * keys, and a text box adds a site by alias. The grid's edit, cancel, update and delete events
 * change the edit row and rebind, and update also echoes the edited key into the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site.Structure;
using MELVALIN.Data.XML;

namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlSite : System.Web.UI.UserControl
    {
        XmlDataManager<MELVALIN.Site.Structure.Site> siteManager = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            string file = Server.MapPath("~/site.config");
            siteManager = new XmlDataManager<MELVALIN.Site.Structure.Site>(file);
            if (!IsPostBack)
            {
                LoadDropDown();
                LoadSites();
            }
        }
        private void LoadDropDown()
        {
            ddlSite.Items.Clear();
            if (siteManager.Items.Length > 0)
            {
                for (int i = 0; i < siteManager.Items.Length; i++)
                {
                    ddlSite.Items.Add(new ListItem(siteManager.Items[i].Key));
                }
            }
        }
        private void LoadSites()
        {
            gwSite.DataSource = siteManager.Items;
            gwSite.DataBind();
        }
        /// <summary>
        /// Gets or creates the item for the alias, sets its Alias and saves; only the drop-down is
        /// refreshed here, not the grid.
        /// </summary>
        protected void btnAddNewSite_Click(object sender, EventArgs e)
        {
            string siteAlias = tbNewSite.Text;
            if (!string.IsNullOrEmpty(siteAlias))
            {
                MELVALIN.Site.Structure.Site site = siteManager.CreateNewItemOrGetExisting(siteAlias, false);
                site.Alias = siteAlias;
                siteManager.SaveItems();
            }
            LoadDropDown();
        }
        /// <summary>
        /// The grid is bound from code, so each change of EditIndex needs LoadSites to rebind
        /// before it shows.
        /// </summary>
        protected void gwSite_RowEditing(object sender, GridViewEditEventArgs e)
        {
            gwSite.EditIndex = e.NewEditIndex;
            LoadSites();
        }
        protected void gwSite_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // -1 puts no row in edit mode.
            gwSite.EditIndex = -1;
            LoadSites();
        }
        protected void gwSite_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            GridView gridView = (GridView)sender;
            GridViewRow row = gridView.Rows[e.RowIndex];
            // tbKey is looked up in the row being edited, and the key is HTML-encoded before it is
            // written to the response.
            string key = ((TextBox)row.FindControl("tbKey")).Text;
            Response.Write("key=" + HttpUtility.HtmlEncode(key));

            gwSite.EditIndex = -1;
            LoadSites();
        }
        protected void gwSite_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            gwSite.EditIndex = -1;
            LoadSites();
        }
    }
}
