namespace MELVALIN.Site.Admin2.Ctrl {
	public partial class ctrlUpdate {
		protected global::System.Web.UI.WebControls.FileUpload ulGui;
		protected global::System.Web.UI.WebControls.FileUpload ulDll;
		protected global::System.Web.UI.WebControls.Button btnUpload;
	}
}
