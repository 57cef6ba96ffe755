/*
 * Upload handler that writes two posted files into the application's bin folder, and acts only
 * when both upload fields carry a file.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace MELVALIN.Site.Admin2.Ctrl {
	public partial class ctrlUpdate : System.Web.UI.UserControl {
		protected void Page_Load(object sender, EventArgs e) {
		}

		protected void btnUpload_Click(object sender, EventArgs e) {
			if (ulGui.HasFile && ulDll.HasFile) {
				string path = Server.MapPath("~/bin");
				// Path.GetFileName keeps only the name part of the client-supplied file name, so
				// the file is written directly into bin.
				this.ulGui.SaveAs(Path.Combine(path, Path.GetFileName(ulGui.FileName)));
				this.ulDll.SaveAs(Path.Combine(path, Path.GetFileName(ulDll.FileName)));
			}
		}
	}
}
