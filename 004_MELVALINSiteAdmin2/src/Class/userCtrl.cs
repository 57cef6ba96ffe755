/*
 * Base user control for the admin editors. It only stores per-request state that a host control
 * sets before use: a comma-separated command string, the XML site data manager, a SiteManager, the
 * owning admin tree, the site id and the command letter.
 */
using System.Web;
using System.Web.UI;
using MELVALIN.Site.Admin2;
using MELVALIN.Site.Admin2.Ctrl;
using MELVALIN.Site.Structure;
using MELVALIN.Data.XML;

namespace MELVALIN.Site.Admin2.Class {
	public class userCtrl : System.Web.UI.UserControl {
		#region ::: properties :::
		/// <summary>
		/// Raw input for derived editors, split on commas by their ParseInData; null until
		/// assigned.
		/// </summary>
		private string _ctrlData;
		public string CtrlData {
			get { return _ctrlData; }
			set { this._ctrlData = value; }
		}

		private XmlDataManager<MELVALIN.Site.Structure.Site> _siteData;
		public XmlDataManager<MELVALIN.Site.Structure.Site> siteData {
			get { return _siteData; }
			set { this._siteData = value; }
		}

		private SiteManager _siteManager;
		public SiteManager siteManager {
			get { return _siteManager; }
			set { this._siteManager = value; }
		}

		private ctrlAdminTree _parentCtrl;
		public ctrlAdminTree _parent {
			get { return _parentCtrl; }
			set { this._parentCtrl = value; }
		}

		private string _siteId;
		public string siteId {
			get { return _siteId; }
			set { this._siteId = value; }
		}

		private string _cmd;
		public string cmd {
			get {return _cmd;}
			set {this._cmd = value;}
		}
		#endregion
	}
}
