//------------------------------------------------------------------------------
// Control fields of ctrl_customer_ctrlCustomerBigList (its markup: ctrlCustomerBigList.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_customer_ctrlCustomerBigList {
    protected global::System.Web.UI.WebControls.Repeater repCustomerList;
}
