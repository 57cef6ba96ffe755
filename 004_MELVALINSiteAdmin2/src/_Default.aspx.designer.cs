namespace MELVALIN.Site.Admin2
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::MELVALIN.Site.Admin2.Ctrl.ctrlAdminTree ctrlAdminTree1;
        protected global::MELVALIN.Site.Admin2.Ctrl.ctrlLogin ctrlLogin1;
    }
}
