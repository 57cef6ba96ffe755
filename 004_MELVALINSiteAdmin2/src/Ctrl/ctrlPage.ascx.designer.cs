namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlPage
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlSite;
        protected global::System.Web.UI.WebControls.Repeater repPages;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divAddPage;
        protected global::System.Web.UI.WebControls.TextBox tbAlias;
        protected global::System.Web.UI.WebControls.TextBox tbTitel;
        protected global::System.Web.UI.WebControls.TextBox tbPageId;
        protected global::System.Web.UI.WebControls.DropDownList ddlControls;
        protected global::System.Web.UI.WebControls.DropDownList ddlContainer;
        protected global::System.Web.UI.WebControls.HiddenField tbCtrlId;
        protected global::System.Web.UI.WebControls.Button btnAddControl;
        protected global::System.Web.UI.WebControls.Repeater repCtrl;
        protected global::System.Web.UI.WebControls.Button tbAdd;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
