//------------------------------------------------------------------------------
// Control fields of ctrl_user_ctrlEditUserGroups2 (its markup: ctrlEditUserGroups2.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_user_ctrlEditUserGroups2 {
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.DropDownList ddlUserGroupUnionDeal;
    protected global::System.Web.UI.WebControls.Repeater repUsers;
    protected global::System.Web.UI.WebControls.TextBox tbAlias;
    protected global::System.Web.UI.WebControls.TextBox tbName;
}
