//------------------------------------------------------------------------------
// Control fields of ctrl_templates_CtrlTemplateCrudList (the markup at ~/ctrl/templates/CtrlTemplateCrudList.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_templates_CtrlTemplateCrudList
{
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNewInfo;
    protected global::System.Web.UI.WebControls.HiddenField hfId;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Literal litDisableBtnAdd;
    protected global::System.Web.UI.WebControls.Literal litDisableBtnAdd2;
    protected global::System.Web.UI.WebControls.Literal litDisableBtnChangeName;
    protected global::System.Web.UI.WebControls.Literal litDisableBtnDelete;
    protected global::System.Web.UI.WebControls.PlaceHolder phErrorMsg;
    protected global::System.Web.UI.WebControls.PlaceHolder phMain;
    protected global::System.Web.UI.WebControls.DropDownList repCrudItems;
    protected global::System.Web.UI.WebControls.TextBox tbNewItem;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnChangeName;
}
