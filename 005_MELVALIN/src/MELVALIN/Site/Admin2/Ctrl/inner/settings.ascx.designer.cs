namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class settings
    {
        protected global::System.Web.UI.WebControls.TextBox tbCtrls;
        protected global::System.Web.UI.WebControls.Button btnScan;
        protected global::System.Web.UI.WebControls.Button btnSaveCtrl;
        protected global::System.Web.UI.WebControls.TextBox tbContainers;
        protected global::System.Web.UI.WebControls.Button btnSaveContainer;
    }
}
