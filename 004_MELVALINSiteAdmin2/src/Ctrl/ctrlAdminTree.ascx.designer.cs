#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlAdminTree
    {
        protected System.Web.UI.WebControls.Repeater repSites;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divEditPanel;
        protected MELVALIN.Site.Admin2.Ctrl.inner.page page1;
        protected MELVALIN.Site.Admin2.Ctrl.inner.menu menu1;
        protected MELVALIN.Site.Admin2.Ctrl.inner.settings settings1;
        protected MELVALIN.Site.Admin2.Ctrl.inner.update update1;
        protected MELVALIN.Site.Admin2.Ctrl.inner.text text1;
        protected MELVALIN.Site.Admin2.Ctrl.inner.Setup Setup1;
    }
}
#pragma warning restore 1591
