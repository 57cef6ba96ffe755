/*
 * Edits the site-wide lists of user-control paths and container names kept on siteManager[0] in
 * ~/site.config, one entry per line in two text boxes. The boxes are filled from the file on the
 * first request only. The scan button replaces the control box with every .ascx file found under
 * the application root, and each save button parses its box back into a list and writes the file.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using MELVALIN.Site.Structure;
using MELVALIN.Data.XML;

namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlSettings : System.Web.UI.UserControl
    {
        XmlDataManager<MELVALIN.Site.Structure.Site> siteManager = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            string file = Server.MapPath("~/site.config");
            siteManager = new XmlDataManager<MELVALIN.Site.Structure.Site>(file);
            if (!IsPostBack)
            {
                loadUsercontrols();
                loadContainers();
            }
        }
        private void loadContainers()
        {
            MELVALIN.Site.Structure.Site site = siteManager[0];
            StringBuilder sb = new StringBuilder();
            foreach (string container in site.Container)
            {
                sb.AppendLine(container);
            }
            tbContainers.Text = sb.ToString();
        }
        private void loadUsercontrols()
        {
            MELVALIN.Site.Structure.Site site = siteManager[0];
            StringBuilder sb = new StringBuilder();
            foreach (string control in site.UserControls)
            {
                sb.AppendLine(control);
            }
            tbCtrls.Text = sb.ToString();
        }
        /// <summary>
        /// The scan result is only shown; it is stored once btnSaveCtrl_Click runs. With baseUri
        /// C:\web\ a file C:\web\Ctrl\a.ascx becomes ~/Ctrl/a.ascx.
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
            MELVALIN.Site.Structure.Site site = siteManager[0];

            // Splitting on each character of Environment.NewLine turns a CR LF pair into an empty
            // entry; trimming and skipping blanks removes those along with empty lines. The new
            // list replaces the old one, so lines deleted from the box are dropped from the file.
            string[] controls = tbCtrls.Text.Trim().Split(System.Environment.NewLine.ToCharArray());
            List<string> lines = new List<string>();
            for (int i = 0; i < controls.Length; i++)
            {
                string line = controls[i].Trim();
                if(line != "")
                    lines.Add(line);
            }
            site.UserControls = lines;
            siteManager.SaveItems();
        }
        protected void btnSaveContainer_Click(object sender, EventArgs e)
        {
            MELVALIN.Site.Structure.Site site = siteManager[0];

            // Parsed the same way as the control list; the result replaces the container list.
            string[] controls = tbContainers.Text.Trim().Split(System.Environment.NewLine.ToCharArray());
            List<string> lines = new List<string>();
            for (int i = 0; i < controls.Length; i++)
            {
                string line = controls[i].Trim();
                if (line != "")
                    lines.Add(line);
            }
            site.Container = lines;
            siteManager.SaveItems();
        }
    }
}
