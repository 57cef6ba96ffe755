#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class AdminPanel
    {
        protected System.Web.UI.WebControls.LinkButton lBtnSettings;
        protected System.Web.UI.WebControls.LinkButton lBtnSite;
        protected System.Web.UI.WebControls.LinkButton lBtnMenu;
        protected System.Web.UI.WebControls.LinkButton lBtnPage;
        protected System.Web.UI.WebControls.LinkButton lBtnUpdate;
        protected System.Web.UI.WebControls.Panel pnlSettings;
        protected ctrlSettings ctrlSettings;
        protected System.Web.UI.WebControls.Panel pnlSite;
        protected ctrlSite ctrlSite1;
        protected System.Web.UI.WebControls.Panel pnlMenu;
        protected ctrlMenu ctrlMenu1;
        protected System.Web.UI.WebControls.Panel pnlPage;
        protected ctrlPage ctrlPage;
        protected System.Web.UI.WebControls.Panel pnlUpdate;
        protected ctrlUpdate ctrlUpdate1;
    }
}
#pragma warning restore 1591
