//------------------------------------------------------------------------------
// Control fields of ctrl_tidrapport_ctrlTimeOverview (the markup at ~/ctrl/tidrapport/ctrlTimeOverview.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_tidrapport_ctrlTimeOverview
{
    protected global::System.Web.UI.WebControls.PlaceHolder phControls;
    protected global::System.Web.UI.WebControls.Repeater repEmployeeGroup;
    protected global::System.Web.UI.WebControls.Repeater repStaffList;
}
