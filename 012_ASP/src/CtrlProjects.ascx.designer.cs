//------------------------------------------------------------------------------
// Control fields of ctrl_customer_CtrlProjects (the markup at ~/ctrl/customer/CtrlProjects.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_customer_CtrlProjects
{
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.HiddenField hfCustomer;
    protected global::System.Web.UI.WebControls.TextBox tbProjectName;
    protected global::System.Web.UI.WebControls.TextBox tbRate;
    protected global::System.Web.UI.WebControls.CheckBox cbActive;
    protected global::System.Web.UI.WebControls.CheckBox cbShowAll;
    protected global::System.Web.UI.WebControls.Repeater repCustomers;
    protected global::System.Web.UI.WebControls.Repeater repCustomers2;
    protected global::System.Web.UI.WebControls.TextBox tbDescription;
    protected global::System.Web.UI.WebControls.TextBox tbProjectNr;
}
