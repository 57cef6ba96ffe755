/*
 * Admin editor for one site's menu tree. LoadCtrl parses CtrlData as menu id, site id and command,
 * and builds a SiteManager for that site. It then moves a menu, fills the edit form, or shows the
 * delete prompt. Update, delete and move all change siteManager.CurrentSite.Menus in memory and
 * end in SaveMenu. SaveMenu reorders the list, rebuilds query strings, saves through siteData and
 * redraws the parent tree. The handlers depend on siteManager, which only ParseInData sets, and on
 * siteData and _parent, which the host sets, so LoadCtrl must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MELVALIN.Site.Admin2.Class;

namespace MELVALIN.Site.Admin2.Ctrl.inner {
	public partial class menu : userCtrl {
		//vars
		private enum cmdType { add, edit };
		/// <summary>
		/// Page of the menu named in CtrlData, or "-1" when there is no such menu. This and SiteId
		/// stay "0" until ParseInData runs.
		/// </summary>
		public string PageId = "0";
		public string SiteId = "0";
		public int menuId = 0;
		
		/// <summary>
		/// Both panels are hidden on every load; ParseInData or btnDelete_Click reveals them
		/// afterwards.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e) {
			this.divConfirm.Visible = false;
			this.divDelete.Visible = false;
		}

		public void LoadCtrl() {
			ParseInData();
		}

		private void ParseInData() {
			// Expected form is "menuId,siteId,cmd". For add, the first value is the parent that
			// gets the new menu.
			string[] values = this.CtrlData.Split(new char[] { ',' });

			if (values.Length > 1) {
				int.TryParse(values[0], out menuId);
				this.siteId = values[1];
				this.cmd = values[2];

				this.siteManager = new MELVALIN.Site.SiteManager(siteId);
				this.ddlMenuPageId.Items.Clear();
				LoadDropDownPages(""); 

				divDelete.Visible = false;
				divEdit.Visible = false;

				// The case r only shows the prompt; the removal itself happens in btnDelete_Click.
				switch (values[2]) {
					case "mu":
						MoveUpOrDown(menuId, -1);
						break;
					case "md":
						MoveUpOrDown(menuId, 1);
						break;
					case "a":  //add
						divEdit.Visible = true;
						EditOrAddMenu(menuId, cmdType.add);
						break;
					case "e": //edit
						divEdit.Visible = true;
						EditOrAddMenu(menuId, cmdType.edit);
						break;
					case "r": //delete
						divDelete.Visible = true;
						break;
				}

				MELVALIN.Site.Structure.Menu m = this.siteManager.GetMenuFromId(menuId);
				if (m != null) PageId = m.PageId.ToString();
				else PageId = "-1";
				SiteId = siteId;
			}
		}

		private void LoadDropDownPages(string currentPageId) {
			ddlMenuPageId.Items.Clear();
			// Value "-1" makes tbMenuUpdate_Click create a new page.
			ddlMenuPageId.Items.Add(new ListItem("#New page", "-1"));
			if (this.siteManager.GetSiteStructure().Pages.Count > 0) {
				ListItem li;
				foreach (MELVALIN.Site.Structure.Page p in this.siteManager.GetSiteStructure().Pages) {
					li = new ListItem(p.Id + " - " + p.Alias, p.Id.ToString());
					ddlMenuPageId.Items.Add(li);
				}
			}
			if (currentPageId.Length > 0) {
				// Setting a value that is not in the list throws, so the default selection stays.
				try {
					ddlMenuPageId.SelectedValue = currentPageId;
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Next free menu id is the largest id plus one. For example, ids 1 and 4 give 5, and an
		/// empty list gives 1.
		/// </summary>
		private int getMaxId(){
			int max = 1;
			if (this.siteManager.CurrentSite.Menus.Count > 0) 
				max = this.siteManager.CurrentSite.Menus.Select(mId => mId.Id).Max() + 1;
			return max;
		}

		/// <summary>
		/// Next order slot under a parent. Siblings with orders 0, 1 and 2 give 3; no siblings give
		/// 0.
		/// </summary>
		private int getMaxPosition(int parentId) {
			int max = 0;
			if (this.siteManager.CurrentSite.Menus.Count > 0) {
				var qu = this.siteManager.CurrentSite.Menus.Where(m => m.ParentId == parentId).Select(m => m.Order);
				if (qu.Count() > 0) max = qu.Max() + 1;
			}
			return max;
		}

		private MELVALIN.Site.Structure.Menu GetMenuFromOrderAndParent(int order, MELVALIN.Site.Structure.Menu oldMenu) {
			return this.siteManager.CurrentSite.Menus.FirstOrDefault(m => (m.ParentId == oldMenu.ParentId && m.Order == order && m.Id != oldMenu.Id));
		}

		private MELVALIN.Site.Structure.Menu GetMenuFromId(int id) {
			return this.siteManager.CurrentSite.Menus.FirstOrDefault(m => m.Id == id);
		}

		private MELVALIN.Site.Structure.Menu getParentMenu(MELVALIN.Site.Structure.Menu menu) {
			return this.siteManager.CurrentSite.Menus.FirstOrDefault(m => m.Id == menu.ParentId);
		}

		/// <summary>
		/// Returns true when making parentId the parent of menuId would form a cycle. It walks up
		/// from the proposed parent and checks whether it reaches menuId. For example, if menu 9
		/// has parent 5, putting 5 under 9 returns true. The guard ends the walk after Count plus
		/// one steps, so a loop already in the data cannot spin forever.
		/// </summary>
		private bool isOwnDescendant(int menuId, int parentId) {
			if (parentId == menuId) return true;
			int guard = this.siteManager.CurrentSite.Menus.Count;
			MELVALIN.Site.Structure.Menu p = GetMenuFromId(parentId);
			while (p != null && guard-- >= 0) {
				if (p.Id == menuId) return true;
				p = getParentMenu(p);
			}
			return false;
		}

		/// <summary>
		/// Root menu 5 with ParentId 0 gives "__m0=0&amp;__m1=5&amp;__p=" plus its page id, at
		/// level 0. Its child 7 gives "__m0=0&amp;__m1=5&amp;__m2=7&amp;__p=..." at level 1.
		/// </summary>
		private string setQstring(MELVALIN.Site.Structure.Menu menu) {
			List<string> qItems = getQstring(menu);
			string q = string.Concat(qItems.ToArray());
			menu.Level = qItems.Count() - 2;
			return string.Format("{0}__p={1}",q, menu.PageId);
		}

		/// <summary>
		/// Recurses up to the topmost ancestor, which adds __m0 with its ParentId. Each level then
		/// appends __m{n}, where n is the number of entries so far.
		/// </summary>
		private List<string> getQstring(MELVALIN.Site.Structure.Menu menu) {
			List<string> qs = new List<string>();
			MELVALIN.Site.Structure.Menu parentMenu = getParentMenu(menu);
			if (parentMenu != null) qs.AddRange(getQstring(parentMenu));
			else qs.Add(string.Format("__m0={0}&", menu.ParentId));
			qs.Add(string.Format("__m{0}={1}&", qs.Count, menu.Id));
			return qs;
		}

		/// <summary>
		/// For edit, pId is the menu id. For add, or when the menu is missing, pId is the parent id
		/// and the form gets defaults: the next free id and the next order slot under that parent.
		/// </summary>
		private void EditOrAddMenu(int pId, cmdType cmd) {
			MELVALIN.Site.Structure.Menu m = null;
			if (cmd == cmdType.edit) m = GetMenuFromId(pId);
			if (m == null) { // add new
				m = new MELVALIN.Site.Structure.Menu();
				tbMenuParentId.Text = pId.ToString();
				tbMenuId.Text = getMaxId().ToString();
				tbMenuAlias.Text = "#new";
				tbMenuOrder.Text = getMaxPosition(pId).ToString();
				tbMenuUrl.Text = "";
				tbModule.Text = "";
				cbMenuIsActive.Checked = true;
				cbMenuIsDefault.Checked = true;
				ddlMenuPageId.SelectedIndex = -1;
				tbAccessLevel.Text = "0";
			}
			else { //edit
				tbMenuId.Text = m.Id.ToString();
				tbMenuAlias.Text = m.LinkName.ToString();
				tbMenuOrder.Text = m.Order.ToString();
				tbMenuParentId.Text = m.ParentId.ToString();
				if (m.ModuleId != null) tbModule.Text = m.ModuleId;
				else tbModule.Text = "";
				tbMenuUrl.Text = m.Url.ToString();
				cbMenuIsActive.Checked = m.IsActive;
				cbMenuIsDefault.Checked = m.IsDefault;
				tbAccessLevel.Text = m.AccessLevel.ToString();
				// A page id that is not in the drop-down throws, and the selection is then
				// cleared.
				try {
					ddlMenuPageId.SelectedValue = m.PageId.ToString();
				}
				catch (Exception) {
					ddlMenuPageId.SelectedIndex = -1;
				}
			}
		}

		/// <summary>
		/// The list is sorted by parent, then order. Every query string is recomputed because each
		/// one depends on the menu's ancestors.
		/// </summary>
		private void SaveMenu() {
			var sorted = this.siteManager.CurrentSite.Menus.OrderBy(li => li.ParentId).ThenBy(li => li.Order).ToList();
			List<MELVALIN.Site.Structure.Menu> menus = new List<MELVALIN.Site.Structure.Menu>();
			foreach (MELVALIN.Site.Structure.Menu m in sorted) {
				m.Qstring = setQstring(m);
				menus.Add(m);
			}
			this.siteManager.CurrentSite.Menus = menus;
			this.siteData.SaveItems();
			this.siteData.LoadItems();
			this._parent.RenderSites();
		}

		/// <summary>
		/// Applies the form to the menu with the entered id, creating and adding that menu if none
		/// exists. It stops on a non-numeric id or on a parent that would make the menu its own
		/// ancestor.
		/// </summary>
		protected void tbMenuUpdate_Click(object sender, EventArgs e) {
			string pageId = ddlMenuPageId.SelectedValue;
			string alias = tbMenuAlias.Text;
			int accessLevel = 0;
			int.TryParse(tbAccessLevel.Text, out accessLevel);
			int iMenuId = -1;
			if (!int.TryParse(tbMenuId.Text, out iMenuId)) return;
			int parentId = Convert.ToInt32(tbMenuParentId.Text);
			if (isOwnDescendant(iMenuId, parentId)) return;
			MELVALIN.Site.Structure.Menu m = GetMenuFromId(iMenuId);
			if (m == null) {
				m = new MELVALIN.Site.Structure.Menu();
				m.Id = iMenuId;
				this.siteManager.CurrentSite.Menus.Add(m);
			}

			// A new page named after the alias is added with the largest page id plus one, or 1
			// for an empty site.
			if (pageId == "-1") { // new
				int pId = 1;
				if (this.siteManager.GetSiteStructure().Pages.Count > 0) pId = this.siteManager.GetSiteStructure().Pages.Select(page => page.Id).Max() + 1;
				MELVALIN.Site.Structure.Page lastPage = new MELVALIN.Site.Structure.Page(alias, pId);
				this.siteManager.GetSiteStructure().Pages.Add(lastPage);
				pageId = pId.ToString();
			}
			
			m.ModuleId = this.tbModule.Text;
			m.LinkName = alias;
			m.Order = Convert.ToInt32(tbMenuOrder.Text);
			m.ParentId = parentId;
			m.Url = tbMenuUrl.Text;
			m.PageId = Convert.ToInt32(pageId);
			m.IsDefault = cbMenuIsDefault.Checked;
			m.IsActive = cbMenuIsActive.Checked;
			m.AccessLevel = accessLevel;

			SaveMenu();

			// Rebuilding the list shows a newly created page and keeps it selected.
			LoadDropDownPages(m.PageId.ToString());
		}

		/// <summary>
		/// Only hides this control; nothing in memory is reverted or saved.
		/// </summary>
		protected void btnCancel_Click(object sender, EventArgs e) {
			this.Visible = false;
		}
		
		private void RemoveMenu(int id) {
			RemoveMenuChilds(id);
			SaveMenu();
		}

		private void RemoveMenuItem(int id) {
			this.siteManager.CurrentSite.Menus.RemoveAll(obj => obj.Id == id);
		}

		/// <summary>
		/// Removes the item, then recurses into each child, so every descendant is removed too.
		/// </summary>
		private void RemoveMenuChilds(int id) {
			RemoveMenuItem(id);
			List<MELVALIN.Site.Structure.Menu> lichildsIds = this.siteManager.CurrentSite.Menus.Where(li => (li.ParentId == id)).ToList();
			foreach (MELVALIN.Site.Structure.Menu li in lichildsIds) {
				int childId = li.Id;
				RemoveMenuChilds(childId);
			}
		}

		protected void btnDelete_Click(object sender, EventArgs e) {
			this.RemoveMenu(this.menuId);
			divDelete.Visible = false;
			divConfirm.Visible = true;
		}

		/// <summary>
		/// pos is -1 for up and 1 for down, and the new order must lie between 0 and the last
		/// sibling slot. For example, with siblings 0 to 2, moving order 2 down gives 3, which
		/// equals getMaxPosition, so nothing happens. Otherwise the sibling at the target order
		/// takes the old order, which swaps the two.
		/// </summary>
		private void MoveUpOrDown(int id, int pos) {
			int newOrder = -1;
			int oldOrder = -1;
			int toMax = -1;
			int toMin = -1; //limits

			MELVALIN.Site.Structure.Menu m = GetMenuFromId(id);
			if (m == null) return;
			oldOrder = m.Order;

			newOrder = oldOrder + pos;
			toMax = this.getMaxPosition(m.ParentId);
			if (newOrder >= toMax) return; //no move

			if (newOrder <= toMin) return; //no move

			//change orders
			m.Order = newOrder;
			MELVALIN.Site.Structure.Menu oldMenu = GetMenuFromOrderAndParent(newOrder, m);
			if (oldMenu != null) oldMenu.Order = oldOrder;
			SaveMenu();
		}
	}
}
