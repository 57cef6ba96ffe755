/*
 * Editor for one site text item. CtrlData carries the text id, site id and command, and only
 * command e loads the item into the form. Saving writes key, alias and text through a TextManager
 * for that site, then redraws the parent tree.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MELVALIN.Site.Admin2.Class;

namespace MELVALIN.Site.Admin2.Ctrl.inner {
	public partial class text : userCtrl {
		public string textId;

		protected void Page_Load(object sender, EventArgs e) {
		}

		public void LoadCtrl() {
			ParseInData();
		}

		private void ParseInData() {
			string[] values = this.CtrlData.Split(new char[] { ',' });

			if (values.Length > 2) {
				this.textId = values[0];
				this.siteId = values[1];
				this.cmd = values[2];
				
				switch(cmd) {
					case "a":
						break;
					case "e":
						LoadData();
						break;
					case "r":
						break;
				}
			}
		}

		private void LoadData() {
			string siteid = this.siteId;
			TextManager tm = new TextManager(siteid);
			TextManager.TextItem ti = tm.GetItem(this.textId);
			if (ti != null) {
				tbAlias.Text = ti.Alias;
				tbKey.Text = ti.Key;
				tbText.Text = ti.Text;
			}
		}

		protected void btnSave_Click(object sender, EventArgs e) {
			string key = tbKey.Text;
			// The key identifies the item that Set writes, so an empty key saves nothing. The text
			// id from CtrlData plays no part in saving.
			if (string.IsNullOrEmpty(key)) return;
			string siteid = this.siteId;
			TextManager tm = new TextManager(siteid);
			tm.Set(key, tbAlias.Text, tbText.Text);
			this._parent.RenderSites();
		}
	}
}
