//------------------------------------------------------------------------------
// Control fields of ctrl_CtrlMenuTop (the markup at ~/ctrl/CtrlMenuTop.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_CtrlMenuTop
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainMenuNavigator;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl menuLabel;
    protected global::System.Web.UI.WebControls.PlaceHolder phUserMenu;
    protected global::System.Web.UI.WebControls.Repeater repMenu;
    protected global::System.Web.UI.WebControls.Repeater repSelect;
}
