//------------------------------------------------------------------------------
// Control fields of ctrl_customer_ctrlCustomerComboBox (its markup: ctrlCustomerComboBox.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_customer_ctrlCustomerComboBox {
    protected global::System.Web.UI.WebControls.Repeater repCustomer;
}
