namespace MELVALIN.Site.Admin2
{
    public partial class test
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected MELVALIN.Site.Admin2.Ctrl.ctrlAdminTree ctrlAdminTree1;
    }
}
