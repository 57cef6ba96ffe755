//------------------------------------------------------------------------------
// Control fields of ctrl_templates_CtrlTemplateLeftAndMain (the markup at ~/ctrl/templates/CtrlTemplateLeftAndMain.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_templates_CtrlTemplateLeftAndMain
{
    protected global::System.Web.UI.WebControls.PlaceHolder phButtons;
    protected global::System.Web.UI.WebControls.PlaceHolder phLeft;
    protected global::System.Web.UI.WebControls.PlaceHolder phMain;
}
