namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEdit;
        protected global::System.Web.UI.WebControls.TextBox tbMenuId;
        protected global::System.Web.UI.WebControls.TextBox tbMenuOrder;
        protected global::System.Web.UI.WebControls.TextBox tbMenuParentId;
        protected global::System.Web.UI.WebControls.TextBox tbMenuAlias;
        protected global::System.Web.UI.WebControls.TextBox tbMenuUrl;
        protected global::System.Web.UI.WebControls.TextBox tbAccessLevel;
        protected global::System.Web.UI.WebControls.TextBox tbModule;
        protected global::System.Web.UI.WebControls.DropDownList ddlMenuPageId;
        protected global::System.Web.UI.WebControls.CheckBox cbMenuIsActive;
        protected global::System.Web.UI.WebControls.CheckBox cbMenuIsDefault;
        protected global::System.Web.UI.WebControls.Button tbMenuUpdate;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDelete;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divConfirm;
    }
}
