/*
 * Admin control for the pages of a site and the user controls placed on each page, all stored in
 * ~/site.config through XmlDataManager. The site chosen in ddlSite drives page and control
 * lookups: pages are listed in repPages and the open page's controls in repCtrl. Edit and delete
 * commands arrive as postback arguments through RaisePostBackEvent, which fills either the page
 * editor (tbAlias, tbTitel, tbPageId) or the control editor (ddlControls, ddlContainer, hidden
 * tbCtrlId). tbPageId and tbCtrlId carry the ids being edited from one postback to the next, and
 * the click handlers use them to decide between updating an entry and adding a new one. Each
 * change is written with SaveItems before the affected list is rebound.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site.Structure;
using MELVALIN.Data.XML;

namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlPage : System.Web.UI.UserControl, System.Web.UI.IPostBackEventHandler
    {
        /// <summary>
        /// Rebuilt from site.config on every request in Page_Load; every handler reads and saves
        /// through this one instance.
        /// </summary>
        XmlDataManager<MELVALIN.Site.Structure.Site> siteData = null;
        /// <summary>
        /// Created on the first IsInUse call for the selected site and reused by later calls on the
        /// same control instance.
        /// </summary>
        SiteManager siteManager = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The file is read on postbacks too, because fields do not survive between requests
            // and the event handlers, which run after Page_Load, need siteData.
            string file = Server.MapPath("~/site.config");
            siteData = new XmlDataManager<MELVALIN.Site.Structure.Site>(file);
            // LoadDropDown must run before LoadPages, which reads ddlSite.SelectedItem.
            if (!IsPostBack)
            {
                LoadDropDown();
                LoadPages();

                LoadCtrols();
                LoadContainer();
            }
        }
        /// <summary>
        /// Offers the containers of siteData[0], whatever site is selected; Add appends, so a
        /// second call would list each entry twice.
        /// </summary>
        private void LoadContainer()
        {
            MELVALIN.Site.Structure.Site site = siteData[0];
            foreach (string container in site.Container)
            {
                ddlContainer.Items.Add(container);
            }
        }
        private void LoadCtrols()
        {
            MELVALIN.Site.Structure.Site site = siteData[0];
            foreach(string container in site.UserControls)
            {
                ddlControls.Items.Add(container);
            }
        }
        private void LoadDropDown()
        {
            ddlSite.Items.Clear();
            if (siteData.Items.Length > 0)
            {
                for (int i = 0; i < siteData.Items.Length; i++)
                {
                    ddlSite.Items.Add(new ListItem(siteData.Items[i].Key));
                }
            }
        }
        private void LoadPages()
        {
            // With no sites there is nothing selected, so the page list stays unbound; otherwise
            // the editor is hidden and the selected site's pages are bound.
            if (ddlSite.Items != null && ddlSite.Items.Count > 0)
            {
                divAddPage.Visible = false;

                MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
                repPages.DataSource = site.Pages;
                repPages.DataBind();
            }
        }
        /// <summary>
        /// Saves the page editor: if tbPageId holds the id of an existing page of the selected
        /// site, its alias and title are updated, otherwise a new page is added. An empty alias
        /// saves nothing, but the editor is hidden either way.
        /// </summary>
        protected void tbAdd_Click(object sender, EventArgs e)
        {
            string alias = tbAlias.Text;
            string titel = tbTitel.Text;
            MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
            MELVALIN.Site.Structure.Page page = null;
            int pId = -1;
            if (int.TryParse(tbPageId.Text, out pId))
                page = site.Pages.FirstOrDefault(p => p.Id == pId);
            if (site != null && alias.Length > 0)
            {
                if (page == null)
                {
                    // New ids are one past the highest id, or 1 for an empty list; with page ids 2
                    // and 7 the new page gets 8, so gaps below the highest id are not refilled.
                    int index = 1;
                    if (site.Pages.Count > 0)
                        index = site.Pages.Select(mId => mId.Id).Max() + 1;

                    page = new MELVALIN.Site.Structure.Page(alias, index);
                    page.Titel = titel;
                    site.Pages.Add(page);
                }
                else
                {
                    page.Alias = alias;
                    page.Titel = titel;
                }

                siteData.SaveItems();

                LoadPages();
            }
            divAddPage.Visible = false;
        }
        /// <summary>
        /// With add, EditOrAddPage skips the page lookup and clears the form.
        /// </summary>
        enum cmdType { add, edit}
        protected void ddlSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadPages();
        }
        /// <summary>
        /// Handles postback arguments of the form command:id, for example deletePage:3 calls
        /// DeletePage("3"). An argument without exactly one colon, or with an unknown command, is
        /// ignored.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            if (string.IsNullOrEmpty(eventArgument))
                return;
            string[] split = eventArgument.Split(new char[] { ':' });
            if (split.Length != 2) return;

            switch (split[0])
            {
                // editPage also shows the editor, which tbAdd_Click and btnCancel_Click hide
                // again.
                case "editPage": EditOrAddPage(split[1], cmdType.edit); 
                                divAddPage.Visible = true; break;
                case "deletePage": DeletePage(split[1]); break;
                case "editCtrl": LoadCtrlData(split[1]); break;
                case "deleteCtrl": DeleteControl(split[1]); break;
            }
        }
        
        /// <summary>
        /// Loads a control into the control editor; the page comes from tbPageId, so a page must
        /// have been opened with editPage first. The page's controls are rebound even when the id
        /// matches no control.
        /// </summary>
        private void LoadCtrlData(string id)
        {
            MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
            MELVALIN.Site.Structure.Page page;
            MELVALIN.Site.Structure.Control ctrl;
            int _ctrlId = -1;
            int _pageId = -1;
            if (int.TryParse(id, out _ctrlId) && int.TryParse(tbPageId.Text, out _pageId))
            {
                page = site.Pages.FirstOrDefault(obj => obj.Id == _pageId);

                if (page == null) return;
                ctrl = page.Controls.FirstOrDefault(obj1 => obj1.Id == _ctrlId);
                if (ctrl != null)
                {
                    // Setting SelectedValue to a value missing from the list throws, so a stored
                    // path or container that is no longer offered leaves the list with no
                    // selection.
                    try
                    {
                        ddlControls.SelectedValue = ctrl.Path;
                    }
                    catch (Exception)
                    {
                        ddlControls.SelectedIndex = -1;
                    }
                    try
                    {
                        ddlContainer.SelectedValue = ctrl.Container;
                    }
                    catch (Exception)
                    {
                        ddlContainer.SelectedIndex = -1;
                    }
                    
                    // Keeping the id here makes the next btnAddControl_Click update this control
                    // instead of adding one.
                    tbCtrlId.Value = ctrl.Id.ToString();
                }

                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }
        private void DeletePage(string id)
        {
            MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
            int _id = -1;
            if (int.TryParse(id, out _id))
            {
                // RemoveAll drops every page with that id, and the file is saved even when none
                // matched.
                site.Pages.RemoveAll(obj => obj.Id == _id);
                siteData.SaveItems();
                LoadPages();
            }
        }
        private void DeleteControl(string id)
        {
            MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
            MELVALIN.Site.Structure.Page page;
            int _ctrlId = -1;
            int _pageId = -1;
            if (int.TryParse(id, out _ctrlId) && int.TryParse(tbPageId.Text, out _pageId))
            {
                page = site.Pages.FirstOrDefault(obj => obj.Id == _pageId);
                if (page == null) return;
                page.Controls.RemoveAll(obj => obj.Id == _ctrlId);
                siteData.SaveItems();
                // Clearing the id returns the control editor to add mode.
                tbCtrlId.Value = "";
                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }
        /// <summary>
        /// Fills the page editor for the given id. A non-numeric id changes nothing; an id with no
        /// page clears the fields and sets tbPageId to 0, which tbAdd_Click treats as a new page
        /// unless some page has id 0. tbCtrlId is cleared so a control chosen on another page is
        /// not carried over.
        /// </summary>
        private void EditOrAddPage(string _id, cmdType cmd)
        {
            int pId = -1;
            if (!int.TryParse(_id, out pId)) return;

            MELVALIN.Site.Structure.Page page = null;
            MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
            tbCtrlId.Value = "";
            if (cmd == cmdType.edit)
                page = site.Pages.FirstOrDefault(s => s.Id == pId);
            if (page == null)
            {
                tbAlias.Text = "";
                tbTitel.Text = "";
                tbPageId.Text = "0";
            }
            else
            {
                tbAlias.Text = page.Alias;
                tbTitel.Text = page.Titel;
                tbPageId.Text = page.Id.ToString();
                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            divAddPage.Visible = false;
        }

        /// <summary>
        /// Returns an image tag when SiteManager finds a menu for the page id, otherwise an empty
        /// string.
        /// </summary>
        public string IsInUse(int id)
        {
            if(siteManager == null)
                siteManager = new SiteManager(ddlSite.SelectedItem.Text);

            MELVALIN.Site.Structure.Menu menu = siteManager.GetMenuFromPageId(id);
            if (menu != null)
                return " <img src=\"png.ashx?f=ico.yes\" alt='In use' />";
            return "";
        }
        /// <summary>
        /// Adds a control to the page in tbPageId, or updates the control whose id is in tbCtrlId;
        /// both a control path and a container must be chosen.
        /// </summary>
        protected void btnAddControl_Click(object sender, EventArgs e)
        {
            int pId = -1;
            if(int.TryParse(tbPageId.Text, out pId))
            {
                MELVALIN.Site.Structure.Site site = siteData[ddlSite.SelectedItem.Text];
                MELVALIN.Site.Structure.Page page = site.Pages.FirstOrDefault(s => s.Id == pId);
                if (page == null) return;

                string PathCtrl = ddlControls.SelectedItem.Text;
                string container = ddlContainer.SelectedItem.Text;

                if (PathCtrl.Length > 0 && container.Length > 0)
                {
                    if (tbCtrlId.Value.Length > 0)
                    {
                        //edit
                        MELVALIN.Site.Structure.Control ctrl = null;
                        int _ctrlId = -1;
                        if (int.TryParse(tbCtrlId.Value, out _ctrlId))
                        {
                            ctrl = page.Controls.FirstOrDefault(obj => obj.Id == _ctrlId);
                            ctrl.Path = PathCtrl;
                            ctrl.Container = container;
                        }  
                    }
                    else
                    {
                        //add
                        int i = 1;
                        if (page.Controls.Count > 0)
                            i = page.Controls.Select(mId => mId.Id).Max() + 1;

                        page.Controls.Add(new MELVALIN.Site.Structure.Control(i, PathCtrl, container, 0));
                    }

                    siteData.SaveItems();
                    // Clearing the id and both selections leaves the editor ready for a new
                    // control.
                    tbCtrlId.Value = "";
                    ddlControls.SelectedIndex = -1;
                    ddlContainer.SelectedIndex = -1;

                    repCtrl.DataSource = page.Controls;
                    repCtrl.DataBind();
                }
            }
        }
    }
}
