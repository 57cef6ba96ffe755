//------------------------------------------------------------------------------
// Control fields of ctrl_reports_ctrlAttestTimes (its markup: ctrlAttestTimes.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_reports_ctrlAttestTimes {
    protected global::System.Web.UI.WebControls.HiddenField hfStationAttest;
    protected global::System.Web.UI.WebControls.HiddenField hfUserAttest;
    protected global::System.Web.UI.WebControls.PlaceHolder phAttestTimes;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmptyList;
    protected global::System.Web.UI.WebControls.PlaceHolder phNoAccessAttestTimes;
    protected global::System.Web.UI.WebControls.RadioButton rbOrderByPersGroup;
    protected global::System.Web.UI.WebControls.RadioButton rbOrderBySchema;
    protected global::System.Web.UI.WebControls.RadioButton rbOrderByStation;
    protected global::System.Web.UI.WebControls.RadioButton rbShowAttested;
    protected global::System.Web.UI.WebControls.Repeater repEmployeeGroup;
    protected global::System.Web.UI.WebControls.Repeater repFilterGroups;
    protected global::System.Web.UI.WebControls.Repeater repGroups;
    protected global::System.Web.UI.WebControls.Repeater repStationGroup;
    protected global::System.Web.UI.WebControls.TextBox tbDateEnd;
    protected global::System.Web.UI.WebControls.TextBox tbDateStart;
}
