//------------------------------------------------------------------------------
// Control fields of ctrl_templates_CtrlTemplateCrudList2 (the markup at ~/ctrl/templates/CtrlTemplateCrudList2.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_templates_CtrlTemplateCrudList2
{
    protected global::System.Web.UI.WebControls.PlaceHolder phBottom;
    protected global::System.Web.UI.WebControls.PlaceHolder phFilterBottom;
    protected global::System.Web.UI.WebControls.PlaceHolder phFilterTop;
    protected global::System.Web.UI.WebControls.PlaceHolder phFilterTopAutoCombo;
    protected global::System.Web.UI.WebControls.PlaceHolder phMain;
    protected global::System.Web.UI.WebControls.Repeater repCrudItems;
    protected global::System.Web.UI.WebControls.Repeater repCrudSelectItems;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnAdd2;
    protected global::System.Web.UI.WebControls.Button btnDeleteDialog;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNewInfo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNoRightsWarning;
    protected global::System.Web.UI.WebControls.HiddenField hfId;
    protected global::System.Web.UI.WebControls.Button btnDelete;
}
