/*
 * Edits one page of a site's structure: its alias, title, master page, access level and the
 * controls placed in containers. LoadCtrl parses CtrlData into pageId, siteId and a command,
 * builds a SiteManager, fills the control and container lists from siteData[0], and then shows the
 * edit or delete panel. Button handlers and postback events change the pages of
 * siteManager.CurrentSite in memory and write them with siteData.SaveItems. Page changes also call
 * _parent.RenderSites. Row actions in the control list arrive as "editCtrl:id" or "deleteCtrl:id"
 * postback arguments.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using MELVALIN.Site;
using MELVALIN.Site.Structure;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class page : Class.userCtrl, IPostBackEventHandler
    {
        /// <summary>
        /// Chooses whether editOrAddPage looks up the page or starts with blank fields.
        /// </summary>
        private enum cmdType { add, edit };
        /// <summary>
        /// Id of the page being edited, taken from CtrlData; when no page has this id, saving
        /// creates a new page.
        /// </summary>
        public int pageId = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both panels start hidden on every request; only the "r" command in parseInData shows
            // the delete panel.
            divConfirm.Visible = false;
            divDelete.Visible = false;
        }

        public void LoadCtrl()
        {
            parseInData();
        }

        /// <summary>
        /// CtrlData is "pageId,siteId,cmd", for example "7,main,e". A two-part value loads the
        /// lists but runs no command.
        /// </summary>
        private void parseInData()
        {
            // A non-numeric first part leaves pageId at 0, because TryParse writes 0 on failure.
            string[] tmp = CtrlData.Split(new char[] { ',' });

            if (tmp.Length > 1)
            {
                int.TryParse(tmp[0], out pageId);
                siteId = tmp[1];

                cmd = tmp.Length > 2 ? tmp[2] : "";
                siteManager = new SiteManager(siteId);
                // Cleared before refilling so repeated loads don't duplicate the entries.
                ddlContainer.Items.Clear();
                ddlControls.Items.Clear();
                loadCtrols();
                loadContainer();

                // Any other command, including an empty third part, changes no panel.
                switch (cmd)
                {
                    case "a": divEdit.Visible = true; editOrAddPage(pageId, cmdType.add); break;
                    case "e": editOrAddPage(pageId, cmdType.edit);
                        divEdit.Visible = true;
                        break;

                    case "r":
                        divEdit.Visible = false;
                        divDelete.Visible = true;
                        break;
                }
            }
        }

        private void editOrAddPage(int id, cmdType cmd)
        {
            Structure.Page page = null;
            Structure.Site site = siteManager.CurrentSite;

            // In add mode page stays null, so the fields are reset to empty text with id and
            // access level 0.
            if (cmd == cmdType.edit)
                page = site.Pages.FirstOrDefault(s => s.Id == pageId);

            if (page == null)
            {
                tbMasterpage.Text = "";
                tbAlias.Text = "";
                tbTitel.Text = "";
                tbPageId.Text = "0";
                tbAccessLevel.Text = "0";
            }
            else
            {

                tbMasterpage.Text = page.MasterPage;
                tbAlias.Text = page.Alias;
                tbTitel.Text = page.Titel;
                tbPageId.Text = page.Id.ToString();
                tbAccessLevel.Text = page.AccessLevel.ToString();
                // Only an existing page binds its controls to the repeater.
                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }

        private void loadContainer()
        {
            // The lists come from the first entry of siteData, not from siteManager.CurrentSite.
            Structure.Site site = siteData[0];

            foreach (string control in site.Container)
            {
                ddlContainer.Items.Add(control);
            }
        }

        private void loadCtrols()
        {
            Structure.Site site = siteData[0];

            foreach (string control in site.UserControls)
            {
                ddlControls.Items.Add(control);
            }
        }

        protected void tbAdd_Click(object sender, EventArgs e)
        {
            string alias = tbAlias.Text;
            string titel = tbTitel.Text;
            string masterpage = tbMasterpage.Text;
            int accessLevel = 0;
            // A non-numeric access level is stored as 0.
            int.TryParse(tbAccessLevel.Text, out accessLevel);

            Structure.Site currentSite = siteManager.CurrentSite;

            Structure.Page page = null;
            page = currentSite.Pages.FirstOrDefault(p => p.Id == pageId);
            // An empty alias saves nothing.
            if (currentSite != null && alias.Length > 0)
            {
                if (page == null)
                {
                    // New ids are one above the highest existing id, or 1 for a site with no
                    // pages: ids 1, 3 and 4 give 5.
                    int lastid = 1;

                    if (currentSite.Pages.Count > 0)
                        lastid = currentSite.Pages.Select(mId => mId.Id).Max() + 1;

                    page = new Structure.Page(alias, lastid);

                    page.Titel = titel;
                    page.AccessLevel = accessLevel;
                    page.MasterPage = masterpage;

                    currentSite.Pages.Add(page);
                }
                else
                {
                    page.Alias = alias;
                    page.Titel = titel;
                    page.AccessLevel = accessLevel;
                    page.MasterPage = masterpage;
                }
                

                // Writes the site data, then calls _parent.RenderSites so the new or changed page
                // is shown there.
                siteData.SaveItems();
                _parent.RenderSites();
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides the whole control; no data is written.
            this.Visible = false;
        }

        protected void btnAddControl_Click(object sender, EventArgs e)
        {
            Structure.Site site = siteManager.CurrentSite;
            Structure.Page page = site.Pages.FirstOrDefault(s => s.Id == pageId);
            // Controls can be added only to a page that already exists, so a new page must be
            // saved first.
            if (page == null)
                return;

            string ctrlName = ddlControls.SelectedItem.Text;
            string containerName = ddlContainer.SelectedItem.Text;
            int accesLevel = 0;
            int.TryParse(tbAccessLevelCtrl.Text, out accesLevel);

            if (ctrlName.Length > 0 && containerName.Length > 0)
            {
                // A filled hidden id, set by LoadCtrlData, means the selection updates that
                // control instead of adding one.
                if (tbCtrlId.Value.Length > 0)
                {
                    int _ctrlId = -1;

                    if (int.TryParse(tbCtrlId.Value, out _ctrlId))
                    {
                        Structure.Control ctrl = page.Controls.FirstOrDefault(obj => obj.Id == _ctrlId);
                        ctrl.Path = ctrlName;
                        ctrl.Container = containerName;
                        ctrl.AccessLevel = accesLevel;
                    }
                }
                else
                {
                    // Control ids are numbered per page by the same rule as page ids: the highest
                    // plus one, or 1 for a page with no controls.
                    int lastctlId = 1;

                    if (page.Controls.Count > 0)
                        lastctlId = page.Controls.Select(mId => mId.Id).Max() + 1;

                    page.Controls.Add(new Structure.Control(lastctlId, ctrlName, containerName, accesLevel));
                }

                // After saving and reloading, the hidden id and both selections are cleared so the
                // next click adds a new control.
                siteData.SaveItems();
                siteData.LoadItems();
                tbCtrlId.Value = "";
                ddlControls.SelectedIndex = -1;
                ddlContainer.SelectedIndex = -1;

                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Structure.Site site = siteManager.CurrentSite;
            // Removes every page carrying this id, then saves, reloads and hides all panels.
            site.Pages.RemoveAll(obj => obj.Id == pageId);
            siteData.SaveItems();
            siteData.LoadItems();
            _parent.RenderSites();
            divConfirm.Visible = false;
            divDelete.Visible = false;
            divEdit.Visible = false;
        }

        private void DeleteControl(string id)
        {
            Structure.Site site = siteManager.CurrentSite;
            int _ctrlId = -1;

            if (int.TryParse(id, out _ctrlId))
            {
                Structure.Page page = site.Pages.FirstOrDefault(obj => obj.Id == pageId);
                // The hidden id is cleared too, so a control picked for editing before it was
                // deleted is not updated by the next add.
                page.Controls.RemoveAll(obj => obj.Id == _ctrlId);
                siteData.SaveItems();
                tbCtrlId.Value = "";
                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }

        private void LoadCtrlData(string id)
        {
            Structure.Site site = siteManager.CurrentSite;
            int _ctrlId = -1;

            if (int.TryParse(id, out _ctrlId))
            {
                Structure.Page page = site.Pages.FirstOrDefault(obj => obj.Id == pageId);
                Structure.Control ctrl = page.Controls.FirstOrDefault(obj1 => obj1.Id == _ctrlId);

                if (ctrl != null)
                {
                    // Setting SelectedValue to a value missing from the list throws, so each list
                    // falls back to no selection.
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
                    // Storing the id switches btnAddControl from adding to updating this control.
                    tbCtrlId.Value = ctrl.Id.ToString();
                }

                repCtrl.DataSource = page.Controls;
                repCtrl.DataBind();
            }
        }

        #region IPostBackEventHandler Members

        public void RaisePostBackEvent(string eventArgument)
        {
            if (string.IsNullOrEmpty(eventArgument))
                return;

            // Arguments take the form "command:id", e.g. "deleteCtrl:3"; a value without exactly
            // one colon, or with an unknown command, is ignored.
            string[] arg = eventArgument.Split(new char[] { ':' });
            if (arg.Length != 2)
                return;

            switch (arg[0])
            {
                case "editCtrl":
                    LoadCtrlData(arg[1]);
                    break;

                case "deleteCtrl":
                    DeleteControl(arg[1]);
                    break;
            }
        }

        #endregion
    }
}
