//------------------------------------------------------------------------------
// Control fields of ctrl_customer_CtrlCustomers (its markup: CtrlCustomers.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_customer_CtrlCustomers {
    protected global::ctrl_customer_ctrlCustomerComboBox CtrlCustomerComboBox1;
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::System.Web.UI.WebControls.CheckBox cbActive;
    protected global::System.Web.UI.WebControls.CheckBox cbShowAll;
    protected global::System.Web.UI.WebControls.TextBox tbAddress;
    protected global::System.Web.UI.WebControls.TextBox tbCity;
    protected global::System.Web.UI.WebControls.TextBox tbCommentAdmin;
    protected global::System.Web.UI.WebControls.TextBox tbCommentEveryone;
    protected global::System.Web.UI.WebControls.TextBox tbCustomerName;
    protected global::System.Web.UI.WebControls.TextBox tbCustomerNr;
    protected global::System.Web.UI.WebControls.TextBox tbEmail;
    protected global::System.Web.UI.WebControls.TextBox tbTele;
    protected global::System.Web.UI.WebControls.TextBox tbZipCode;
    protected global::ctrl_customer_ctrlCustomerBigList ucctrlCustomerBigList;
}
