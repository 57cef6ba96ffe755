//------------------------------------------------------------------------------
// Control fields of Ajax_V2_EventAdjustCustomer (the markup at ~/Ajax/V2/EventAdjustCustomer.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_V2_EventAdjustCustomer
{
    protected global::System.Web.UI.WebControls.PlaceHolder phEventExist;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoEvent;
    protected global::System.Web.UI.WebControls.PlaceHolder phOptionRemove;
}
