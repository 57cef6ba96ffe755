//------------------------------------------------------------------------------
// Control fields of ctrl_templates_CtrlTemplateMain (the markup at ~/ctrl/templates/CtrlTemplateMain.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_templates_CtrlTemplateMain
{
    protected global::System.Web.UI.WebControls.PlaceHolder phButtons;
    protected global::System.Web.UI.WebControls.PlaceHolder phMain;
}
