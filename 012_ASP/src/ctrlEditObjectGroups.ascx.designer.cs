//------------------------------------------------------------------------------
// Control fields of ctrl_object_ctrlEditObjectGroups (its markup: ctrlEditObjectGroups.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_object_ctrlEditObjectGroups {
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.Repeater repUsers;
    protected global::System.Web.UI.WebControls.TextBox tbDescription;
    protected global::System.Web.UI.WebControls.TextBox tbName;
}
