#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlMenu
    {
        protected System.Web.UI.WebControls.DropDownList ddlSite;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divMenus;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divAddMenu;
        protected System.Web.UI.WebControls.TextBox tbMenuId;
        protected System.Web.UI.WebControls.TextBox tbMenuOrder;
        protected System.Web.UI.WebControls.TextBox tbMenuParentId;
        protected System.Web.UI.WebControls.TextBox tbMenuAlias;
        protected System.Web.UI.WebControls.TextBox tbMenuUrl;
        protected System.Web.UI.WebControls.DropDownList ddlMenuPageId;
        protected System.Web.UI.WebControls.CheckBox cbMenuIsActive;
        protected System.Web.UI.WebControls.CheckBox cbMenuIsDefault;
        protected System.Web.UI.WebControls.Button tbMenuUpdate;
        protected System.Web.UI.WebControls.Button btnCancel;
    }
}
#pragma warning restore 1591
