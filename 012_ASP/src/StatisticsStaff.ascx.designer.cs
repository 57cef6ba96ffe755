//------------------------------------------------------------------------------
// Control fields of Ajax_taxi_StatisticsStaff (the markup at ~/Ajax/taxi/StatisticsStaff.aspx).
//------------------------------------------------------------------------------

public partial class Ajax_taxi_StatisticsStaff
{
    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox1;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmpGroupFilter;
    protected global::System.Web.UI.WebControls.Repeater repGroups;
    protected global::System.Web.UI.WebControls.Repeater repGroups2;
}
