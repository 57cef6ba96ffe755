namespace MELVALIN.Site.Admin2.Ctrl.inner {
	public partial class update {
		protected global::System.Web.UI.WebControls.FileUpload ulGui;
		protected global::System.Web.UI.WebControls.FileUpload ulDll;
		protected global::System.Web.UI.WebControls.Button btnUpload;
	}
}
