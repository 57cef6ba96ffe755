//------------------------------------------------------------------------------
// Control fields of ctrl_comptence_ctrlCompetence (its markup: ctrlCompetence.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_comptence_ctrlCompetence {
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::ctrl_user_ctrlUserSelectList ctrlUserSelectList;
    protected global::System.Web.UI.WebControls.TextBox tbAlias;
    protected global::System.Web.UI.WebControls.TextBox tbName;
}
