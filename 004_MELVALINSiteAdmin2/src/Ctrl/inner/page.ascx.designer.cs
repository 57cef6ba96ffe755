namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class page
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEdit;
        protected global::System.Web.UI.WebControls.TextBox tbAlias;
        protected global::System.Web.UI.WebControls.TextBox tbTitel;
        protected global::System.Web.UI.WebControls.TextBox tbAccessLevel;
        protected global::System.Web.UI.WebControls.TextBox tbMasterpage;
        protected global::System.Web.UI.WebControls.TextBox tbPageId;
        protected global::System.Web.UI.WebControls.DropDownList ddlControls;
        protected global::System.Web.UI.WebControls.DropDownList ddlContainer;
        protected global::System.Web.UI.WebControls.TextBox tbAccessLevelCtrl;
        protected global::System.Web.UI.WebControls.HiddenField tbCtrlId;
        protected global::System.Web.UI.WebControls.Button btnAddControl;
        protected global::System.Web.UI.WebControls.Repeater repCtrl;
        protected global::System.Web.UI.WebControls.Button tbAdd;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDelete;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divConfirm;
    }
}
