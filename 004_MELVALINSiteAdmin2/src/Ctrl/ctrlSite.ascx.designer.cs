namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlSite
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlSite;
        protected global::System.Web.UI.WebControls.TextBox tbNewSite;
        protected global::System.Web.UI.WebControls.Button btnAddNewSite;
        protected global::System.Web.UI.WebControls.GridView gwSite;
    }
}
