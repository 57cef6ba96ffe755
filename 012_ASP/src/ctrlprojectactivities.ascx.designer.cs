//------------------------------------------------------------------------------
// Control fields of ctrl_customer_CtrlProjectActivities (the markup at ~/ctrl/customer/CtrlProjectActivities.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_customer_CtrlProjectActivities
{
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.CheckBox cbShowAll;
    protected global::System.Web.UI.WebControls.HiddenField hfProject;
    protected global::System.Web.UI.WebControls.Repeater repProjects;
    protected global::System.Web.UI.WebControls.Repeater repProjects2;
    protected global::System.Web.UI.WebControls.TextBox tbActivityCode;
    protected global::System.Web.UI.WebControls.TextBox tbActivityName;
    protected global::System.Web.UI.WebControls.TextBox tbDescription;
    protected global::System.Web.UI.WebControls.TextBox tbRate;
}
