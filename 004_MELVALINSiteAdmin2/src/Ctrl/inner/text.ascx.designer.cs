namespace MELVALIN.Site.Admin2.Ctrl.inner {
	public partial class text {
		protected global::System.Web.UI.WebControls.TextBox tbKey;
		protected global::System.Web.UI.WebControls.TextBox tbAlias;
		protected global::System.Web.UI.WebControls.TextBox tbText;
		protected global::System.Web.UI.WebControls.Button btnSave;
	}
}
