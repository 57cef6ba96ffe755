/*
 * Edits the same control-path and container lists as ctrlSettings, as an inner control that uses
 * siteData and _parent from its base class userCtrl. Page_Load does nothing, so the host must call
 * LoadCtrl to fill the two text boxes from siteData[0]. Each save parses its text box into a list,
 * replaces the list on siteData[0], writes the file and then calls _parent.RenderSites.
 */
using System;
using System.Text;
using System.Collections.Generic;
using MELVALIN.Site.Structure;
using MELVALIN.Site.Admin2.Class;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class settings : userCtrl
    {
        protected void Page_Load(object sender, EventArgs e) { }

        /// <summary>
        /// Must be called for the text boxes to show stored values, since Page_Load does not fill
        /// them.
        /// </summary>
        public void LoadCtrl()
        {
            loadUsercontrols();
            loadContainers();
        }
        private void loadContainers()
        {
            MELVALIN.Site.Structure.Site site = siteData[0];
            StringBuilder sb = new StringBuilder();
            foreach (string container in site.Container)
            {
                sb.AppendLine(container);
            }
            tbContainers.Text = sb.ToString();
        }
        private void loadUsercontrols()
        {
            MELVALIN.Site.Structure.Site site = siteData[0];
            StringBuilder sb = new StringBuilder();
            foreach (string control in site.UserControls)
            {
                sb.AppendLine(control);
            }
            tbCtrls.Text = sb.ToString();
        }
        /// <summary>
        /// Replaces the control box with every .ascx path under the application root, rewritten to
        /// ~/ form with forward slashes; nothing is saved until btnSaveCtrl_Click.
        /// </summary>
        protected void btnScan_Click(object sender, EventArgs e)
        {
            string baseUri = Server.MapPath("~/");
            string[] files = System.IO.Directory.GetFiles(baseUri, "*.ascx", System.IO.SearchOption.AllDirectories);
            StringBuilder sb = new StringBuilder();
            if (files != null)
            {
                foreach (string file in files)
                {
                    sb.AppendFormat("{0}{1}", file.Replace(baseUri, "~/").Replace("\\", "/"), System.Environment.NewLine);
                }
            }
            tbCtrls.Text = sb.ToString();
        }
        protected void btnSaveCtrl_Click(object sender, EventArgs e)
        {
            MELVALIN.Site.Structure.Site site = siteData[0];

            // Splitting on both CR and LF leaves empty entries between the pairs; trimmed blanks
            // are skipped, and the list replaces the old one wholesale.
            string[] controls = tbCtrls.Text.Trim().Split(System.Environment.NewLine.ToCharArray());
            List<string> lines = new List<string>();
            for (int i = 0; i < controls.Length; i++)
            {
                string line = controls[i].Trim();
                if (line != "")
                    lines.Add(line);
            }
            site.UserControls = lines;
            siteData.SaveItems();
            // RenderSites runs after SaveItems, so whatever it reads from siteData already holds
            // the new list.
            _parent.RenderSites();
        }
        protected void btnSaveContainer_Click(object sender, EventArgs e)
        {
            MELVALIN.Site.Structure.Site site = siteData[0];

            // Parsed like the control list; the result replaces siteData[0].Container.
            string[] controls = tbContainers.Text.Trim().Split(System.Environment.NewLine.ToCharArray());
            List<string> lines = new List<string>();
            for (int i = 0; i < controls.Length; i++)
            {
                string line = controls[i].Trim();
                if (line != "")
                    lines.Add(line);
            }
            site.Container = lines;
            siteData.SaveItems();
            _parent.RenderSites();
        }
    }
}
