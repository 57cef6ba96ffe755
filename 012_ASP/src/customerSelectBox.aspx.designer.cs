//------------------------------------------------------------------------------
// Control fields of Ajax_invoiceInfo_customerSelectBox (the markup at ~/Ajax/invoiceInfo/customerSelectBox.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_invoiceInfo_customerSelectBox
{
    protected global::System.Web.UI.WebControls.Repeater repCustomers;
}
