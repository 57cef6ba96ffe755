namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class Setup
    {
        protected global::System.Web.UI.WebControls.TextBox tbDb;
        protected global::System.Web.UI.WebControls.Button btnCreateUserTbl;
        protected global::System.Web.UI.WebControls.Label lblStatus;
    }
}
